/*
 * Describes one navigable form by its ID, display name, location, parent form ID and rank, and
 * defines FormList, a plain list of forms. The data-layer menu builder fills one FormList per main
 * menu entry from submenu rows.
 */
using System;
using System.Collections.Generic;

namespace Security.BusinessObjects
{
    public class Form
    {
        #region Data Members

        private Int16 _formID;

        /// <summary>
        /// Name and location start as empty strings rather than null.
        /// </summary>
        private string _formName = "";
        private string _formLocation = "";
        private Int16 _parentFormID;
        private Int16 _formRank;

        #endregion

        #region Constructors

        public Form()
        {

        }

        /// <summary>
        /// Sets only the name, location and ID; ParentFormID and FormRank stay 0, as in the submenu
        /// entries built from query rows.
        /// </summary>
        public Form(string formName, string formLocation, Int16 formId)
        {
            _formName = formName;
            _formLocation = formLocation;
            _formID = formId;
        }

        #endregion


        #region Properties

        public Int16 FormID
        {
            get { return _formID; }
            set { _formID = value; }
        }

        public string FormName
        {
            get { return _formName; }
            set { _formName = value; }
        }

        public string FormLocation
        {
            get { return _formLocation; }
            set { _formLocation = value; }
        }

        public Int16 ParentFormID
        {
            get { return _parentFormID; }
            set { _parentFormID = value; }
        }

        public Int16 FormRank
        {
            get { return _formRank; }
            set { _formRank = value; }
        }

        #endregion

    }

    public class FormList : List<Form>
    {
        public FormList()
        {

        }
    }
}
