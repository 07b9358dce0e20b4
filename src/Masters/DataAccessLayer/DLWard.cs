/*
 * Loads wards together with their rooms and per-ward charges, and saves them as a batch of
 * stored-procedure calls. Single reads map a DataTableReader or a three-table DataSet onto BOWard,
 * BORoom and BOWardCharges objects. Add and Update build a TransactionQueryList that goes to one
 * ExecuteNonQuery call. In Add, each room and charge query is linked to the ward insert through
 * key mappings, so the children get the ward ID that insert produces. The remaining methods update
 * or delete single rooms, list rooms, check a room and list room status, and every method rethrows
 * any exception to its caller.
 */
using System;
using System.Data;
using Database.Common;
using Database.DatabaseHelper;
using Masters.BusinessObjects;
using System.Collections.Generic;

namespace Masters.DataAccessLayer
{
    public class DLWard
    {
        /// <summary>
        /// Runs the ward list procedure with no parameters and returns one BOWard per row. The room
        /// and charge lists are not filled here.
        /// </summary>
        public List<BOWard> GetObjectList()
        {
            string StoreProcedure = "";
            DataTableReader TheResult;
            List<BOWard> TheList = new List<BOWard>();
            BOWard TheBOWard = null;
            try
            {
                StoreProcedure = "usp_MASTERS_GetWardList";
                TheResult = ExecuteQuery.ExecuteReader(StoreProcedure);
                while (TheResult.Read())
                {
                    TheBOWard = new BOWard();
                    // ID, Charges and the three flags are converted straight from the column
                    // object, so a DBNull in any of them throws; bit columns convert directly to
                    // bool.
                    TheBOWard.WardID = Convert.ToInt32(TheResult["WardID"]);
                    TheBOWard.WardName = TheResult["WardName"].ToString();
                    TheBOWard.Charges = Convert.ToDouble(TheResult["Charges"]);
                    // CheckoutTime is kept as the column's text, with no time parsing.
                    TheBOWard.CheckoutTime = TheResult["CheckoutTime"].ToString();
                    TheBOWard.HourBasis = Convert.ToBoolean(TheResult["HourBasis"]);
                    TheBOWard.ICURoom = Convert.ToBoolean(TheResult["ICURoom"]);
                    TheBOWard.IsLock = Convert.ToBoolean(TheResult["IsLock"]);
                    TheBOWard.IsDeleted = Convert.ToBoolean(TheResult["IsDeleted"]);
                    TheList.Add(TheBOWard);
                }
                return TheList;
            }
            catch (Exception exp)
            {
                throw;
            }
        }

        /// <summary>
        /// The procedure must return three result sets: the ward row in Tables[0], its rooms in
        /// Tables[1] and its charges in Tables[2]. Only the first ward row is used.
        /// </summary>
        public BOWard GetObject(int WardId)
        {
            string StoreProcedure = "";
            DataSet TheResult;
            // Starting with a new BOWard means an unknown ID returns an object with default values
            // instead of null, unlike the vendor lookup.
            BOWard TheBOWard = new BOWard();
            ParameterList TheParameterList = new ParameterList();
            try
            {
                StoreProcedure = "usp_MASTERS_GetWardById";
                TheParameterList.Add(new SQLParameter("@WardId", WardId));
                TheResult = ExecuteQuery.ExecuteDataSet(StoreProcedure, TheParameterList);
                // Tables[1] and Tables[2] are read only when a ward row exists. They are then
                // indexed directly, so the procedure must return them even if they are empty.
                if (TheResult.Tables[0].Rows.Count > 0)
                {
                    TheBOWard = new BOWard();
                    TheBOWard.WardID = Convert.ToInt32(TheResult.Tables[0].Rows[0]["WardID"]);
                    TheBOWard.WardName = TheResult.Tables[0].Rows[0]["WardName"].ToString();
                    TheBOWard.Charges = Convert.ToDouble(TheResult.Tables[0].Rows[0]["Charges"]);
                    TheBOWard.CheckoutTime = TheResult.Tables[0].Rows[0]["CheckoutTime"].ToString();
                    TheBOWard.HourBasis = Convert.ToBoolean(TheResult.Tables[0].Rows[0]["HourBasis"]);
                    TheBOWard.ICURoom = Convert.ToBoolean(TheResult.Tables[0].Rows[0]["ICURoom"]);
                    TheBOWard.IsLock = Convert.ToBoolean(TheResult.Tables[0].Rows[0]["IsLock"]);
                    TheBOWard.IsDeleted = Convert.ToBoolean(TheResult.Tables[0].Rows[0]["IsDeleted"]);

                    // The lists are created only inside this branch, so a ward with no rooms gets
                    // an empty list, while an unknown ward keeps whatever BOWard's constructor
                    // gives.
                    TheBOWard.WardRoomList = new List<BORoom>();
                    for (int i = 0; i < TheResult.Tables[1].Rows.Count; i++)
                    {
                        BORoom TheBORoom = new BORoom();
                        TheBORoom.RoomId = Convert.ToInt32(TheResult.Tables[1].Rows[i]["RoomId"]);
                        TheBORoom.WardID = Convert.ToInt32(TheResult.Tables[1].Rows[i]["WardID"]);
                        TheBORoom.RoomNo = TheResult.Tables[1].Rows[i]["RoomNo"].ToString();
                        TheBORoom.Rate = Convert.ToDouble(TheResult.Tables[1].Rows[i]["Rate"]);
                        TheBORoom.IsLock = Convert.ToBoolean(TheResult.Tables[1].Rows[i]["IsLock"]);
                        TheBOWard.WardRoomList.Add(TheBORoom);
                    }

                    TheBOWard.WardChargesList = new List<BOWardCharges>();
                    for (int i = 0; i < TheResult.Tables[2].Rows.Count; i++)
                    {
                        BOWardCharges TheBOWardCharges = new BOWardCharges();
                        TheBOWardCharges.WardChargeId = Convert.ToInt32(TheResult.Tables[2].Rows[i]["WardChargeId"]);
                        TheBOWardCharges.HeadSettingID = Convert.ToInt32(TheResult.Tables[2].Rows[i]["HeadSettingID"]);
                        TheBOWardCharges.WardID = Convert.ToInt32(TheResult.Tables[2].Rows[i]["WardID"]);
                        TheBOWardCharges.ChargeAmount = Convert.ToDouble(TheResult.Tables[2].Rows[i]["ChargeAmount"]);
                        TheBOWardCharges.IsLock = Convert.ToBoolean(TheResult.Tables[2].Rows[i]["IsLock"]);
                        // Head is text carried in the charges table, so callers can show the
                        // charge head without a second lookup.
                        TheBOWardCharges.Head = TheResult.Tables[2].Rows[i]["Head"].ToString();
                        TheBOWard.WardChargesList.Add(TheBOWardCharges);
                    }
                }
                return TheBOWard;
            }
            catch (Exception exp)
            {
                throw;
            }
        }


        /// <summary>
        /// Queues the ward insert first, then one insert per room, then one per charge, and runs
        /// them in a single ExecuteNonQuery call. For example, a ward with 2 rooms and 3 charges
        /// gives 6 queries: index 0 is the ward, indexes 1 and 2 are the rooms, and indexes 3 to 5
        /// are the charges.
        /// </summary>
        public int Add(BOWard oBWard)
        {
            TransactionQueryList TheTransactionQueryList = new TransactionQueryList();
            TransactionQuery TheTransactionQuery;
            int TransactionQueryIndex = -1;
            try
            {
                TheTransactionQuery = new TransactionQuery();
                TheTransactionQuery.ProcedureName = "usp_MASTERS_InsertWard";
                // The 0 is a placeholder, because the ward has no ID yet; the Key added below
                // marks @WardID as the key this query produces.
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@WardID", 0));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@WardName", oBWard.WardName));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@Charges", oBWard.Charges));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@CheckoutTime", oBWard.CheckoutTime));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@HourBasis", oBWard.HourBasis));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@ICURoom", oBWard.ICURoom));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBWard.IsLock));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBWard.LoginID));

                // Marks @WardID as this query's primary key, which the child queries refer to and
                // which the method reads back as its return value.
                TheTransactionQuery.PrimaryKeyList.Add(new Key("@WardID"));
                TheTransactionQueryList.Add(TheTransactionQuery);

                // The ward query was added first, so its index is 0, and every child query points
                // at index 0 through PrimaryKeyQueryIndex.
                TransactionQueryIndex = 0;
                if (oBWard.WardRoomList != null && oBWard.WardRoomList.Count > 0)
                {
                    for (int i = 0; i < oBWard.WardRoomList.Count; i++)
                    {
                        TheTransactionQuery = new TransactionQuery();
                        TheTransactionQuery.ProcedureName = "usp_MASTERS_InsertRoom";
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@RoomId", 0));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@WardId", 0));
                        // Pairs this room's @WardId with the @WardID key of the query at
                        // PrimaryKeyQueryIndex, which ties the room to a ward whose ID is not
                        // known when the batch is built.
                        TheTransactionQuery.ForeignKeyList.Add(new ForeignKey("@WardId", "@WardID"));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@RoomNo", oBWard.WardRoomList[i].RoomNo));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@Rate", oBWard.WardRoomList[i].Rate));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBWard.WardRoomList[i].IsLock));
                        TheTransactionQuery.PrimaryKeyQueryIndex = TransactionQueryIndex;
                        TheTransactionQueryList.Add(TheTransactionQuery);
                    }
                }
                // Charges use the same @WardId to @WardID pairing as rooms. They are queued after
                // all rooms, so queue order follows the order of both input lists.
                if (oBWard.WardChargesList != null && oBWard.WardChargesList.Count > 0)
                {
                    for (int i = 0; i < oBWard.WardChargesList.Count; i++)
                    {
                        TheTransactionQuery = new TransactionQuery();
                        TheTransactionQuery.ProcedureName = "usp_MASTERS_InsertWardCharges";
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@WardChargeId", 0));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@HeadSettingID", oBWard.WardChargesList[i].HeadSettingID));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@WardId", 0));
                        TheTransactionQuery.ForeignKeyList.Add(new ForeignKey("@WardId", "@WardID"));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@ChargeAmount", oBWard.WardChargesList[i].ChargeAmount));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBWard.WardChargesList[i].IsLock));
                        TheTransactionQuery.PrimaryKeyQueryIndex = TransactionQueryIndex;
                        TheTransactionQueryList.Add(TheTransactionQuery);
                    }
                }
                ExecuteQuery.ExecuteNonQuery(TheTransactionQueryList);
                // Reads @WardID from the first query by name after the batch has run, and returns
                // it as the new ward's ID.
                int WardId = Convert.ToInt32(TheTransactionQueryList[0].SQLParameters.GetParameterByName("@WardID").ParameterValue);
                return WardId;
            }
            catch (Exception exp)
            {
                throw;
            }
        }

        /// <summary>
        /// Queues the ward update, then one room query per room in the list, then, when charges are
        /// given, a delete of the ward's charges followed by fresh inserts. For example, rooms with
        /// RoomId 7 and 0 plus 2 charges give 6 queries: UpdateWard, UpdateRoom, InsertRoom,
        /// DeleteWardCharges and two InsertWardCharges. Rooms left out of the list are not touched
        /// here. A null or empty charge list queues no delete, so the stored charges stay as they
        /// are.
        /// </summary>
        public int Update(BOWard oBWard)
        {
            TransactionQueryList TheTransactionQueryList = new TransactionQueryList();
            TransactionQuery TheTransactionQuery;
            try
            {
                TheTransactionQuery = new TransactionQuery();
                TheTransactionQuery.ProcedureName = "usp_MASTERS_UpdateWard";
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@WardID", oBWard.WardID));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@WardName", oBWard.WardName));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@Charges", oBWard.Charges));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@CheckoutTime", oBWard.CheckoutTime));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@HourBasis", oBWard.HourBasis));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@ICURoom", oBWard.ICURoom));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBWard.IsLock));
                TheTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBWard.LoginID));

                TheTransactionQueryList.Add(TheTransactionQuery);

                if (oBWard.WardRoomList != null && oBWard.WardRoomList.Count > 0)
                {
                    for (int i = 0; i < oBWard.WardRoomList.Count; i++)
                    {
                        TheTransactionQuery = new TransactionQuery();
                        // A RoomId above 0 selects the update procedure; 0 or a negative value
                        // selects the insert procedure. In both cases the RoomId is still sent as
                        // @RoomId.
                        if (oBWard.WardRoomList[i].RoomId > 0)
                        {
                            TheTransactionQuery.ProcedureName = "usp_MASTERS_UpdateRoom";
                        }
                        else
                        {
                            TheTransactionQuery.ProcedureName = "usp_MASTERS_InsertRoom";
                        }
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@RoomId", oBWard.WardRoomList[i].RoomId));
                        // The ward already has an ID, so children get it directly and need no key
                        // mapping, unlike in Add.
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@WardId", oBWard.WardID));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@RoomNo", oBWard.WardRoomList[i].RoomNo));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@Rate", oBWard.WardRoomList[i].Rate));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBWard.WardRoomList[i].IsLock));
                        TheTransactionQueryList.Add(TheTransactionQuery);
                    }
                }
                if (oBWard.WardChargesList != null && oBWard.WardChargesList.Count > 0)
                {
                    // The delete is queued before the inserts, so all of the ward's old charge
                    // rows are removed before the new set is written in list order.
                    TheTransactionQuery = new TransactionQuery();
                    TheTransactionQuery.ProcedureName = "usp_MASTERS_DeleteWardCharges";
                    TheTransactionQuery.SQLParameters.Add(new SQLParameter("@WardId", oBWard.WardID));
                    TheTransactionQueryList.Add(TheTransactionQuery);
                    for (int i = 0; i < oBWard.WardChargesList.Count; i++)
                    {
                        TheTransactionQuery = new TransactionQuery();
                        TheTransactionQuery.ProcedureName = "usp_MASTERS_InsertWardCharges";
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@WardChargeId", 0));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@HeadSettingID", oBWard.WardChargesList[i].HeadSettingID));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@WardId", oBWard.WardID));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@ChargeAmount", oBWard.WardChargesList[i].ChargeAmount));
                        TheTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBWard.WardChargesList[i].IsLock));
                        TheTransactionQueryList.Add(TheTransactionQuery);
                    }
                }

                ExecuteQuery.ExecuteNonQuery(TheTransactionQueryList);
                // Returns the caller's WardID, because an update produces no new key.
                int WardId = oBWard.WardID;
                return WardId;
            }
            catch (Exception exp)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the ward ID, the room ID and the Work text unchanged to one procedure, which
        /// decides from Work whether the room is updated or deleted.
        /// </summary>
        public void UpdateDeleteRoom(int WardId, int RoomId, string Work)
        {
            string StoreProcedure = "";
            ParameterList TheParameterList = new ParameterList();
            try
            {
                StoreProcedure = "usp_MASTERS_UpdateDeleteRoom";
                TheParameterList.Add(new SQLParameter("@WardId", WardId));
                TheParameterList.Add(new SQLParameter("@RoomId", RoomId));
                TheParameterList.Add(new SQLParameter("@Work", Work));
                ExecuteQuery.ExecuteNonQuery(StoreProcedure, TheParameterList);
            }
            catch (Exception exp)
            {
                throw;
            }
        }

        public List<BORoom> GetActiveRoomList()
        {
            string StoreProcedure = "";
            ParameterList TheParameterList = new ParameterList();
            DataTableReader TheResult;
            List<BORoom> TheList = new List<BORoom>();
            BORoom TheBORoom = null;
            try
            {
                StoreProcedure = "usp_MASTERS_GetRoomList";
                TheParameterList.Add(new SQLParameter("@ALL", 1));
                TheResult = ExecuteQuery.ExecuteReader(StoreProcedure, TheParameterList);
                while (TheResult.Read())
                {
                    TheBORoom = new BORoom();
                    TheBORoom.RoomId = Convert.ToInt32(TheResult["RoomId"]);
                    TheBORoom.WardID = Convert.ToInt32(TheResult["WardID"]);
                    TheBORoom.RoomNo = TheResult["RoomNo"].ToString();
                    TheBORoom.Rate = Convert.ToDouble(TheResult["Rate"]);
                    TheBORoom.IsLock = Convert.ToBoolean(TheResult["IsLock"]);
                    TheList.Add(TheBORoom);
                }
                return TheList;
            }
            catch (Exception exp)
            {
                throw;
            }
        }

        /// <summary>
        /// Lists the rooms the procedure returns for the given session. It also builds
        /// Room_Ward_Rate as "WardName | RoomNo | Rate"; for example, ward "General", room "101"
        /// and a rate whose text is "500.00" give "General | 101 | 500.00".
        /// </summary>
        public List<BORoom> GetActiveAvailableRoomList(int SessionID)
        {
            string StoreProcedure = "";
            ParameterList TheParameterList = new ParameterList();
            DataTableReader TheResult;
            List<BORoom> TheList = new List<BORoom>();
            BORoom TheBORoom = null;
            try
            {
                StoreProcedure = "usp_MASTERS_GetAvailableRoomList";
                TheParameterList.Add(new SQLParameter("@SessionID", SessionID));
                TheResult = ExecuteQuery.ExecuteReader(StoreProcedure, TheParameterList);
                while (TheResult.Read())
                {
                    TheBORoom = new BORoom();
                    TheBORoom.RoomId = Convert.ToInt32(TheResult["RoomId"]);
                    TheBORoom.WardID = Convert.ToInt32(TheResult["WardID"]);
                    TheBORoom.RoomNo = TheResult["RoomNo"].ToString();
                    TheBORoom.Rate = Convert.ToDouble(TheResult["Rate"]);
                    TheBORoom.IsLock = Convert.ToBoolean(TheResult["IsLock"]);
                    // The label uses the raw Rate column's ToString, not the parsed double, so the
                    // number format follows the column value.
                    TheBORoom.Room_Ward_Rate = TheResult["WardName"].ToString() + " | " + TheResult["RoomNo"].ToString() + " | " + TheResult["Rate"].ToString();
                    TheList.Add(TheBORoom);
                }
                return TheList;
            }
            catch (Exception exp)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the CheckRoom value from the last row read, or 0 when the procedure returns no
        /// rows; what each value means is decided by the procedure.
        /// </summary>
        public int CheckRoom(int WardId, int RoomId)
        {
            string StoreProcedure = "";
            int CheckRoom = 0;
            DataTableReader TheResult;
            ParameterList TheParameterList = new ParameterList();
            try
            {
                StoreProcedure = "usp_MASTERS_CheckRoom";
                TheParameterList.Add(new SQLParameter("@WardId", WardId));
                TheParameterList.Add(new SQLParameter("@RoomId", RoomId));
                TheResult = ExecuteQuery.ExecuteReader(StoreProcedure, TheParameterList);
                while (TheResult.Read())
                {
                    CheckRoom = Convert.ToInt32(TheResult["CheckRoom"]);
                }
                return CheckRoom;
            }
            catch (Exception exp)
            {
                throw;
            }
        }

        public List<BOWardRoomList> GetRoomStatusList(int All)
        {
            string StoreProcedure = "";
            ParameterList TheParameterList = new ParameterList();
            DataTableReader TheResult;
            List<BOWardRoomList> TheList = new List<BOWardRoomList>();
            BOWardRoomList TheBOWardRoomList = null;
            try
            {
                StoreProcedure = "GetRoomStatusList";
                TheParameterList.Add(new SQLParameter("@All", All));
                TheResult = ExecuteQuery.ExecuteReader(StoreProcedure, TheParameterList);
                while (TheResult.Read())
                {
                    TheBOWardRoomList = new BOWardRoomList();
                    TheBOWardRoomList.WardID = Convert.ToInt32(TheResult["WardID"]);
                    TheBOWardRoomList.WardName = TheResult["WardName"].ToString();
                    TheBOWardRoomList.Charges = Convert.ToDouble(TheResult["Charges"]);
                    TheBOWardRoomList.CheckoutTime = TheResult["CheckoutTime"].ToString();
                    TheBOWardRoomList.HourBasis = Convert.ToBoolean(TheResult["HourBasis"]);
                    TheBOWardRoomList.ICURoom = Convert.ToBoolean(TheResult["ICURoom"]);
                    TheBOWardRoomList.RoomId = Convert.ToInt32(TheResult["RoomId"]);
                    TheBOWardRoomList.RoomNo = TheResult["RoomNo"].ToString();
                    TheBOWardRoomList.Rate = Convert.ToDouble(TheResult["Rate"]);
                    TheBOWardRoomList.Patient = TheResult["Patient"].ToString();
                    TheBOWardRoomList.Title = TheResult["Title"].ToString();
                    TheList.Add(TheBOWardRoomList);
                }
                return TheList;
            }
            catch (Exception exp)
            {
                throw;
            }
        }
    }
}
