/*
 * Tests and their linked items go through one DLTest. It lists and fetches tests with an IsProfile
 * selector, looks up items by test code, checks whether a code or an item link already exists,
 * saves and deletes tests and changes test-item links. SaveData updates only for a positive TestID
 * and otherwise adds. The existence checks return ints from the data layer, and nothing here calls
 * them before a save. Catches rethrow unchanged.
 */
using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System;
using System.Data.SqlClient;

namespace Masters.BusinessLogic
{
    public class BLTest
    {
        DLTest oDLObj = new DLTest();

        /// <summary>
        /// IsProfile is required and All defaults to 0, and both go to the data layer in that
        /// order.
        /// </summary>
        public BOTestList GetObjectList(int IsProfile,int All = 0)
        {
            try
            {
                return oDLObj.GetObjectList(IsProfile,All);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOTest GetObject(int TestID,int IsProfile)
        {
            try
            {
                return oDLObj.GetObject(TestID, IsProfile);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOTestItemList GetTestItemByTestCode(string TestCode)
        {
            try
            {
                return oDLObj.GetTestItemByTestCode(TestCode);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// The TestID is sent along with the code, and the int result is returned as it is.
        /// </summary>
        public int CheckTestCodeExist(int TestID, string TestCode)
        {

            try
            {
                return oDLObj.CheckTestCodeExist(TestID,TestCode);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOTest oBOTest)
        {
            try
            {
                // TestID 9 updates, while 0 or -2 both go to Add.
                if (oBOTest.TestID > 0)
                    return oDLObj.Update(oBOTest);
                else
                    return oDLObj.Add(oBOTest);
          
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Delete(int TestID,int LoginID)
        {
            try
            {
                oDLObj.Delete(TestID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Work is a string forwarded with the test and item ids, and the data layer decides what
        /// it selects.
        /// </summary>
        public void UpdateTestItem(int TestID, int ItemID, int LoginID, string Work)
        {
            try
            {
                oDLObj.UpdateTestItem(TestID, ItemID, LoginID, Work);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Returns the data layer's int for the test and item pair.
        /// </summary>
        public int CheckTestItemExist(int TestID, int ItemID)
        {

            try
            {
                return oDLObj.CheckTestItemExist(TestID, ItemID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
