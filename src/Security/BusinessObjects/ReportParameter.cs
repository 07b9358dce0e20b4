/*
 * Describes report parameters. Each ReportParameter ties a ParameterType to a default value, a
 * selected value and a database mapping field, and says whether the parameter is shown and under
 * what name. ReportParameterList holds them and can be indexed by ParameterType to get the first
 * match.
 */
using System;
using System.Collections.Generic;
using Daltara.Common;

namespace Security.BusinessObjects
{
    public class ReportParameter
    {
        #region Constructors

        public ReportParameter()
        {
        }

        /// <summary>
        /// Starts SelectedValue equal to the default, so an untouched parameter reports its default
        /// value.
        /// </summary>
        public ReportParameter(ParameterType param, string defaultValue, string databaseMappingField, bool displayParam)
        {
            _parameter = param;
            _defaultValue = defaultValue;
            _selectedValue = defaultValue;
            _displayParameter = displayParam;
            _databaseMappingField = databaseMappingField;
        }
        #endregion

        #region Data Members

        private ParameterType _parameter;
        private string _defaultValue = "";
        /// <summary>
        /// SelectedValue is the value actually chosen and differs from DefaultValue only after it
        /// is assigned on its own.
        /// </summary>
        private string _selectedValue = "";
        private string _databaseMappingField = "";
        private bool _displayParameter = false;
        private string _displayParameterName = "";

        #endregion

        #region Properties

        public ParameterType Parameter
        {
            get { return _parameter; }
            set { _parameter = value; }
        }

        public string DefaultValue
        {
            get { return _defaultValue; }
            // Setting the default also overwrites the selected value. Set DefaultValue first and
            // SelectedValue afterwards, or the selection is lost.
            set { _defaultValue = value; _selectedValue = value; }
        }

        public string SelectedValue
        {
            get { return _selectedValue; }
            set { _selectedValue = value; }
        }

        public string DatabaseMappingField
        {
            get { return _databaseMappingField; }
            set { _databaseMappingField = value; }
        }

        public bool DisplayParameter
        {
            get { return _displayParameter; }
            set { _displayParameter = value; }
        }

        public String DisplayParameterName
        {
            get { return _displayParameterName; }
            set { _displayParameterName = value; }
        }
        #endregion
    }

    public class ReportParameterList : List<ReportParameter>
    {
        #region Constructors

        public ReportParameterList()
        {
        }
        #endregion

        #region Indexers

        /// <summary>
        /// Allows us to get a reference to the report parameter using the Parameter type.
        /// </summary>
        public ReportParameter this[ParameterType parameter]
        {
            get
            {
                // List.Find returns the first parameter with that type, or null when none matches.
                // With duplicate types, only the first one is returned.
                return this.Find(delegate(ReportParameter p) { return p.Parameter == parameter; });
            }
        }
        #endregion
    }
}
