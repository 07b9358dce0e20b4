/*
 * Special notes are listed, fetched, deleted and saved through one DLSpecialNotes. SaveData adds
 * when SpNoteID is 0 and updates otherwise. Delete returns nothing, so failure is seen only as an
 * exception. Catches rethrow unchanged.
 */
using System;
using Masters.DataAccessLayer;
using Masters.BusinessObjects;

namespace Masters.BusinessLogic
{
    public class BLSpecialNotes
    {
        DLSpecialNotes oDLSpNote = new DLSpecialNotes();

        public BOSpecialNotesList GetObjectList()
        {
            try
            {
                return oDLSpNote.GetObjectList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOSpecialNotes GetObject(int SpNoteID)
        {
            try
            {
                return oDLSpNote.GetObject(SpNoteID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Delete(int SpNoteID, int LoginID)
        {
            try
            {
                oDLSpNote.Delete(SpNoteID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        } // eof Delete

        public int SaveData(BOSpecialNotes oBOSpNote)
        {
            try
            {
                // SpNoteID 0 inserts, and an id such as 6 updates.
                if (oBOSpNote.SpNoteID == 0)
                    return oDLSpNote.Add(oBOSpNote);
                else
                    return oDLSpNote.Update(oBOSpNote);
            }
            catch (Exception)
            {
                throw;
            }
        } //eof SaveData

    }
}
