/*
 * One node in a report tree. It holds a report's ID and name plus SubReportsList, a list of child
 * AvailableReports that starts empty so children can be added without a null check. ReportID
 * starts at -1 and ReportName at an empty string until assigned.
 */
using System.Collections.Generic;

namespace Security.BusinessObjects
{
    public class AvailableReports
    {
        #region Constructors

        public AvailableReports()
        {
        }

        #endregion

        #region Data Members

        private int _reportID = -1;
        private string _reportName = "";
        private int _parentReportID = -1;

        #endregion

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
        private List<AvailableReports> _subReportsList = new List<AvailableReports>();
        public List<AvailableReports> SubReportsList
        {
            get { return _subReportsList; }
            set { _subReportsList = value; }
        }
        #endregion
    }
}
