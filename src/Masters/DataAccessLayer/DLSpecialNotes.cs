/*
 * Moves special-note records between stored procedures and BOSpecialNotes objects through
 * ExecuteQuery. GetObjectList and GetObject copy the columns of each row into new objects. Add,
 * Update and Delete send parameter lists to non-query procedures, and Add reads the new key back
 * from an InputOutput parameter. No state is shared between calls, and every catch rethrows the
 * original exception.
 */
using System;
using System.Data;
using Masters.BusinessObjects;
using Database.DatabaseHelper;
using Database.Common;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Holds no fields; every method creates its own parameters and reader.
    /// </summary>
    public class DLSpecialNotes
    {
        /// <summary>
        /// Builds one BOSpecialNotes per row; when there are no rows it returns an empty list, not
        /// null. Detail and DetailRtf are copied as two separate strings.
        /// </summary>
        public Masters.BusinessObjects.BOSpecialNotesList GetObjectList()
        {
            string spName = "";
            DataTableReader Dr;
            Masters.BusinessObjects.BOSpecialNotesList oBList = new Masters.BusinessObjects.BOSpecialNotesList();
            Masters.BusinessObjects.BOSpecialNotes oBSpNote = null;

            try
            {
                spName = "usp_MASTERS_GetSpecialNoteList";

                // Execute for results.
                Dr = ExecuteQuery.ExecuteReader(spName);
                while (Dr.Read())
                {
                    oBSpNote = new Masters.BusinessObjects.BOSpecialNotes();
                    oBSpNote.SpNoteID = Convert.ToInt32(Dr["SpNoteID"]);
                    oBSpNote.Code = Dr["Code"].ToString();
                    oBSpNote.Heading = Dr["Heading"].ToString();
                    oBSpNote.Detail = Dr["Detail"].ToString();
                    oBSpNote.DetailRtf = Dr["DetailRtf"].ToString();
                    // ShortNote is converted from the raw column value here, whereas GetObject
                    // converts its text form, so the two readers can treat the same column
                    // differently.
                    oBSpNote.ShortNote = Convert.ToInt32(Dr["ShortNote"]);
                    oBList.Add(oBSpNote);
                }

                return oBList;
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Returns null when no row matches the ID; with several rows each one replaces the object
        /// and the last row wins.
        /// </summary>
        public Masters.BusinessObjects.BOSpecialNotes GetObject(int SpNoteID)
        {
            string spName = "";
            DataTableReader Dr;
            Masters.BusinessObjects.BOSpecialNotes oBSpNote = null;
            ParameterList arlstParams = new ParameterList();

            try
            {
                spName = "usp_MASTERS_GetSpecialNoteByID";

                arlstParams.Add(new SQLParameter("@SpNoteID", SpNoteID));

                // Execute for results.
                Dr = ExecuteQuery.ExecuteReader(spName, arlstParams);
                while (Dr.Read())
                {
                    oBSpNote = new Masters.BusinessObjects.BOSpecialNotes();
                    oBSpNote.SpNoteID = Convert.ToInt32(Dr["SpNoteID"]);
                    oBSpNote.Code = Dr["Code"].ToString();
                    oBSpNote.Heading = Dr["Heading"].ToString();
                    oBSpNote.Detail = Dr["Detail"].ToString();
                    oBSpNote.DetailRtf = Dr["DetailRtf"].ToString();
                    // Because the text is parsed, the column must read as an integer such as "1";
                    // text such as "True" throws FormatException.
                    oBSpNote.ShortNote = Convert.ToInt32(Dr["ShortNote"].ToString());
                }

                return oBSpNote;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the note ID together with LoginID; nothing reports whether a row was actually
        /// removed.
        /// </summary>
        public void Delete(Int32 SpNoteID,int LoginID)
        {
            string spName = "";
            ParameterList arlstParams = new ParameterList();

            try
            {
                spName = "usp_MASTERS_DeleteSpecialNote";

                arlstParams.Add(new SQLParameter("@SpNoteID", SpNoteID));
                arlstParams.Add(new SQLParameter("@LoginID", LoginID));

                // Execute for results.
                ExecuteQuery.ExecuteNonQuery(spName, arlstParams, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The note's current SpNoteID is sent as the input value, and the key the procedure writes
        /// back into that parameter is returned.
        /// </summary>
        public int Add(Masters.BusinessObjects.BOSpecialNotes oBSpNote)
        {
            ParameterList arlstParams = new ParameterList();
            string spName = "";

            try
            {
                spName = "usp_MASTERS_InsertSpecialNotes";

                arlstParams.Add(new SQLParameter("@SpNoteID", oBSpNote.SpNoteID));
                // This parameter must stay first, because its direction is set through index 0 and
                // the return value is read from arlstParams[0].
                arlstParams[0].ParameterDirection = ParameterDirection.InputOutput;
                arlstParams.Add(new SQLParameter("@Code", oBSpNote.Code));
                arlstParams.Add(new SQLParameter("@Heading", oBSpNote.Heading));
                arlstParams.Add(new SQLParameter("@Detail", oBSpNote.Detail));
                arlstParams.Add(new SQLParameter("@DetailRtf", oBSpNote.DetailRtf));
                arlstParams.Add(new SQLParameter("@ShortNote", oBSpNote.ShortNote));
                arlstParams.Add(new SQLParameter("@LoginID", oBSpNote.LoginID));

                // Execute the stored procedure.
                ExecuteQuery.ExecuteNonQuery(spName, arlstParams, 0);

                // Converts the value written back into the first parameter into the new note ID.
                return Convert.ToInt32(arlstParams[0].ParameterValue);
            }

            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the caller's SpNoteID unchanged rather than any value from the database.
        /// </summary>
        public int Update(Masters.BusinessObjects.BOSpecialNotes oBSpNote)
        {
            ParameterList arlstParams = new ParameterList();
            string spName = "";

            try
            {
                spName = "usp_MASTERS_UpdateSpecialNotes";

                arlstParams.Add(new SQLParameter("@SpNoteID", oBSpNote.SpNoteID));
                arlstParams.Add(new SQLParameter("@Code", oBSpNote.Code));
                arlstParams.Add(new SQLParameter("@Heading", oBSpNote.Heading));
                arlstParams.Add(new SQLParameter("@Detail", oBSpNote.Detail));
                arlstParams.Add(new SQLParameter("@DetailRtf", oBSpNote.DetailRtf));
                arlstParams.Add(new SQLParameter("@ShortNote", oBSpNote.ShortNote));
                arlstParams.Add(new SQLParameter("@LoginID", oBSpNote.LoginID));

                // Execute the stored procedure.
                ExecuteQuery.ExecuteNonQuery(spName, arlstParams, 0);

                return oBSpNote.SpNoteID;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
