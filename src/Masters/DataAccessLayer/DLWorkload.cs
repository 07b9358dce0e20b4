/*
 * Fetches a booking list for a date range, narrowed by an extra text value, as a DataTable, and
 * marks a booking as validated by a given user through a stored procedure. The dates arrive as
 * strings and are parsed with invariant culture before any database call.
 */
using System;
using System.Data;
using Database.Common;
using Database.DatabaseHelper;
using System.Globalization;

namespace Masters.DataAccessLayer
{
    public class DLWorkload
    {
        public DataTable GetObjectList(string FromDate, string ToDate, string whr)
        {
            string StoreProcedure = "";
            DataTable TheDataTable;
            ParameterList TheParameterList = new ParameterList();
            try
            {
                StoreProcedure = "[usp_MASTERS_GetBookingList]";
                // Both dates must be day, month and four-digit year separated by slashes, with
                // two-digit day and month; any other shape throws FormatException before the
                // procedure runs.
                TheParameterList.Add(new SQLParameter("@FromDate", DateTime.ParseExact(FromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                TheParameterList.Add(new SQLParameter("@ToDate", DateTime.ParseExact(ToDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                // whr is sent as a parameter value, not joined into the command text; what the
                // procedure does with it is decided there.
                TheParameterList.Add(new SQLParameter("@whr", whr));
                TheDataTable = ExecuteQuery.ExecuteDataTable(StoreProcedure, TheParameterList);
                return TheDataTable;
            }
            catch (Exception exp)
            {
                throw;
            }
        }


        public string ValidateBooking(int BookingID, int ValidateById)
        {
            ParameterList TheParameterList = new ParameterList();
            string StoreProcedure = "";
            try
            {
                StoreProcedure = "usp_TRANSACTIONS_ValidateBooking";
                TheParameterList.Add(new SQLParameter("@BookingID", BookingID));
                TheParameterList.Add(new SQLParameter("@ValidateById", ValidateById));

                ExecuteQuery.ExecuteNonQuery(StoreProcedure, TheParameterList);
                // The fixed message is returned only when ExecuteNonQuery does not throw; any
                // failure reaches the caller as an exception instead.
                return "Validated Successfully!!";
            }

            catch (Exception exp)
            {
                throw;
            }
        }
    }
}
