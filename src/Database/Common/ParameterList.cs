/*
 * Describes stored-procedure parameters as name, value and direction objects, which default to an
 * empty name and Input. ParameterList collects them and is passed to the ExecuteQuery helpers.
 * SQLParameterList is a separate list of ADO.NET SqlParameter objects.
 */
using System.Collections.Generic;
using System.Data;


namespace Database.Common
{
    public class SQLParameter
    {
        private string _parameterName = "";

        private object _parameterValue;

        private ParameterDirection _direction = ParameterDirection.Input;

        public SQLParameter() { }

        public SQLParameter(string parameterName, object parameterValue)
        {
            _parameterName = parameterName;
            _parameterValue = parameterValue;
        }

        public string ParameterName
        {
            get { return _parameterName; }
            set { _parameterName = value; }
        }

        public object ParameterValue
        {
            get { return _parameterValue; }
            set { _parameterValue = value; }
        }

        public ParameterDirection ParameterDirection
        {
            get { return _direction; }
            set { _direction = value; }
        }

    }

    public class ParameterList : List<SQLParameter>
    {
        public ParameterList()
        {

        }

        public SQLParameter GetParameterByName(string parameterName)
        {
            // Find does an exact, case-sensitive match and returns the first parameter with that
            // name, or null when none matches. For example, "@field" does not find "@Field".
            return this.Find(p => p.ParameterName == parameterName);
        }

    }

    public class SQLParameterList : List<System.Data.SqlClient.SqlParameter>
    {
        public SQLParameterList() { }
    }
}
