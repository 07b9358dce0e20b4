/*
 * Forwards a navigator request and all its filters to DLNavigator.GetNavigatorDetails and returns
 * the result typed only as object, so callers must cast it to whatever type the data layer
 * produced.
 */
using System;


using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLNavigator
    {
        DLNavigator oDLObj = new DLNavigator();

        public object GetNavigatorDetails(string BtnType, string FDate, string TDate, int SessionID, string DocIds, int CentreID,string PType,bool DrAmtWithoutDis)
        {
            try
            {
                return oDLObj.GetNavigatorDetails(BtnType, FDate, TDate, SessionID, DocIds, CentreID, PType, DrAmtWithoutDis);
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
