/*
 * Holds what a caller needs to run one report for one user: its ID, name and location, the SQL
 * text or procedure to run (IsProcedure says which), the view, print and export permissions, and
 * the parameter list. The data layer fills it from the first two result sets of one stored
 * procedure.
 */
using System;
using Daltara.Common;

namespace Security.BusinessObjects
{
    public class ReportInfo
    {
        #region Properties

        public int ReportID
        {
            get { return _reportID; }
            set { _reportID = value; }
        }

        public string ReportName
        {
            get { return _reportName; }
            set { _reportName = value; }
        }

        public string ReportLocation
        {
            get { return _reportLocation; }
            set { _reportLocation = value; }
        }

        public string ReportSQL
        {
            get { return _ReportSQL; }
            set { _ReportSQL = value; }
        }

        public Boolean IsProcedure
        {
            get { return _IsProcedure; }
            set { _IsProcedure = value; }
        }


        public bool CanViewReport
        {
            get { return _canViewReport; }
            set { _canViewReport = value; }
        }

        public bool CanPrintReport
        {
            get { return _canPrintReport; }
            set { _canPrintReport = value; }
        }

        public bool CanExportReport
        {
            get { return _canExportReport; }
            set { _canExportReport = value; }
        }

        /// <summary>
        /// Backed by a list created together with the object, so the loader can call Add on it at
        /// once.
        /// </summary>
        public ReportParameterList ReportParameterList
        {
            get { return _listReportParameters; }
            set { _listReportParameters = value; }
        }
        #endregion

        #region Data Members

        Boolean _IsProcedure;
        private bool _canViewReport;
        private bool _canPrintReport;
        private bool _canExportReport;

        /// <summary>
        /// These stay -1 and empty strings until loaded. The data layer sets ReportID from the
        /// requested ID, not from a column.
        /// </summary>
        private int _reportID = -1;
        private string _reportName = "";
        private string _reportLocation = "";
        private string _ReportSQL = "";

        private ReportParameterList _listReportParameters = new ReportParameterList();
        #endregion
    }
}
