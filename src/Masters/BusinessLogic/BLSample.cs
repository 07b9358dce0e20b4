/*
 * Sample records are listed, fetched, deleted and saved through one DLSample. SaveData adds when
 * SampleId is 0 and updates otherwise, and Delete returns the data layer's bool. Catches rethrow
 * the original exception.
 */
using System;
using Masters.DataAccessLayer;
using Masters.BusinessObjects;

namespace Masters.BusinessLogic
{
    public class BLSample
    {
        DLSample oDLSample = new DLSample();

        /// <summary>
        /// All defaults to 0 when omitted and goes to the data layer unchanged.
        /// </summary>
        public BOSampleList GetObjectList(int All = 0)
        {
            try
            {
                return oDLSample.GetObjectList(All);
            }
            catch (Exception)
            {
                throw;
            }

        }

        public BOSample GetObject(int SampleID)
        {
            try
            {
                return oDLSample.GetObject(SampleID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Delete(int SampleID, int LoginID)
        {
            try
            {
                return oDLSample.Delete(SampleID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        } // eof Delete

        public int SaveData(BOSample oBOSample)
        {
            try
            {
                // SampleId 0 inserts, and any other id, positive or negative, updates.
                if (oBOSample.SampleId == 0)
                    return oDLSample.Add(oBOSample);
                else
                    return oDLSample.Update(oBOSample);
            }
            catch (Exception)
            {
                throw;
            }
        } //eof SaveData

    }
}
