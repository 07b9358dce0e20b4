/*
 * Exercises the data-access helper against a live database. A one-time setup creates two tables
 * and two procedures in the database's own dialect (AUTO_INCREMENT, LAST_INSERT_ID). The
 * transaction tests drive those procedures through TransactionQueryList and
 * ExecuteQuery.ExecuteNonQuery. The other tests pass T-SQL text and fragments to ExecuteQuery and
 * to the GlobalMethods helpers, then compare the results with direct queries through Site.Sql. The
 * culture is set to en-US before any DateTime is joined into SQL text, so the dates come out in
 * one known form.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using Database.Common;
using Database.DatabaseHelper;
using NUnit.Framework;

namespace ObneLix.Tests.Foundation
{
    /// <summary>The data-access helper's rules: the transaction runner and the stand-in's T-SQL adaptation.</summary>
    public class ExecuteQueryTests
    {
        /// <summary>
        /// Runs once before the tests; IF NOT EXISTS and OR REPLACE let it run again over a
        /// database that already has these objects.
        /// </summary>
        [OneTimeSetUp]
        public void MakeTestProcedures()
        {
            Site.Sql("CREATE TABLE IF NOT EXISTS t_Parent (ID INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(50) NOT NULL)");
            Site.Sql("CREATE TABLE IF NOT EXISTS t_Child (ID INT AUTO_INCREMENT PRIMARY KEY, ParentID INT NOT NULL, Name VARCHAR(50) NOT NULL)");
            // The INOUT ParentID is set from LAST_INSERT_ID, which is how the new key leaves the
            // procedure.
            Site.Sql("CREATE OR REPLACE PROCEDURE t_InsertParent(INOUT ParentID INT, IN Name VARCHAR(50)) BEGIN INSERT INTO t_Parent (Name) VALUES (Name); SET ParentID = LAST_INSERT_ID(); END");
            Site.Sql("CREATE OR REPLACE PROCEDURE t_InsertChild(IN ParentID INT, IN Name VARCHAR(50), IN Note VARCHAR(50)) BEGIN INSERT INTO t_Child (ParentID, Name) VALUES (ParentID, Name); END");
        }

        /// <summary>
        /// Builds one procedure call whose parameters keep the order given.
        /// </summary>
        private static TransactionQuery Query(string procedure, params SQLParameter[] parameters)
        {
            TransactionQuery query = new TransactionQuery { ProcedureName = procedure };
            query.SQLParameters.AddRange(parameters);
            return query;
        }

        [Test]
        public void TransactionHandsTheNewKeyToLaterQueries()
        {
            string name = Site.Unique("P");
            TransactionQueryList list = new TransactionQueryList();
            TransactionQuery parent = Query("t_InsertParent", new SQLParameter("@ParentID", 0), new SQLParameter("@Name", name));
            // Marks @ParentID as the key this query produces for later queries.
            parent.PrimaryKeyList.Add(new Key("@ParentID"));
            list.Add(parent);
            for (int i = 0; i < 2; i++)
            {
                // The bracketed name checks that T-SQL brackets around a procedure name are
                // accepted; only two of the procedure's three parameters are given.
                TransactionQuery child = Query("[t_InsertChild]", new SQLParameter("@ParentID", 0), new SQLParameter("@Name", name + i));
                // Takes @ParentID from the query at PrimaryKeyQueryIndex 0 in place of the 0
                // passed in, so both children point at the new parent.
                child.ForeignKeyList.Add(new ForeignKey("@ParentID", "@ParentID"));
                child.PrimaryKeyQueryIndex = 0;
                list.Add(child);
            }
            ExecuteQuery.ExecuteNonQuery(list);
            // The procedure's INOUT result ends up in the first query's own parameter, so the new
            // ID is read from there.
            int id = Convert.ToInt32(list[0].SQLParameters.GetParameterByName("@ParentID").ParameterValue);
            Assert.AreEqual(name, Site.Sql("SELECT Name FROM t_Parent WHERE ID = " + id).Rows[0][0]);
            // COUNT(*) comes back as a long, hence 2L.
            Assert.AreEqual(2L, Site.Sql("SELECT COUNT(*) FROM t_Child WHERE ParentID = " + id).Rows[0][0]);
        }

        [Test]
        public void AFailingQueryRollsBackTheWholeTransaction()
        {
            string name = Site.Unique("R");
            TransactionQueryList list = new TransactionQueryList();
            TransactionQuery parent = Query("t_InsertParent", new SQLParameter("@ParentID", 0), new SQLParameter("@Name", name));
            parent.PrimaryKeyList.Add(new Key("@ParentID"));
            list.Add(parent);
            // A null Name breaks the NOT NULL column of t_Child, so this insert fails after the
            // parent's has run.
            TransactionQuery child = Query("t_InsertChild", new SQLParameter("@ParentID", 0), new SQLParameter("@Name", null));
            child.ForeignKeyList.Add(new ForeignKey("@ParentID", "@ParentID"));
            list.Add(child);
            Assert.That(() => ExecuteQuery.ExecuteNonQuery(list), Throws.Exception);
            // No parent row with the name remains, so the parent insert was undone together with
            // the failing child.
            Assert.AreEqual(0L, Site.Sql("SELECT COUNT(*) FROM t_Parent WHERE Name = '" + name + "'").Rows[0][0]);
        }

        [Test]
        public void GivenTSqlTextRunsOnTheStandIn()
        {
            // en-US fixes how the DateTime in the next line turns into text when it is joined into
            // the SQL.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            // Uses top(1), bracketed column names, isnull and a quoted date comparison, all T-SQL
            // forms, and expects exactly one row.
            DataTable dt = ExecuteQuery.ExecuteDataTable("select top(1) [CityName], isnull(IsLock,0) as L from tbCity where StateID=1 and '" + new DateTime(2026, 5, 1) + "' > '1/1/2000' order by CityID desc");
            Assert.AreEqual(1, dt.Rows.Count);
            Assert.AreEqual("Kanpur", dt.Rows[0]["CityName"]);
            // An EXEC call with a positional argument; FormLocation must be the third column of
            // its result.
            Assert.AreEqual(2, ExecuteQuery.ExecuteDataTable("EXEC usp_SECURITY_GetSubMenuList 1").Columns.IndexOf("FormLocation"));
        }

        [Test]
        public void DynamicSqlProceduresTakeTSqlFragments()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            // GetColumnValue takes the table, the column expression and the filter, each here
            // carrying T-SQL pieces.
            Assert.AreEqual("Kanpur", Common.GlobalMethods.GetColumnValue("tbCity", "top(1) CityName", "isnull(IsLock,0)=0 and [StateID]=1 order by CityID desc"));
            // Adding 15.5 hours gives 15:30, so the FromDate bound carries a time part while the
            // ToDate bound uses the bare date.
            DateTime day = DateTime.Today.AddHours(15.5);
            Assert.AreEqual(Site.Sql("SELECT FYearTag FROM tbSession WHERE SessionID = 1").Rows[0][0], Common.GlobalMethods.GetColumnValue("tbSession", "FYearTag", "FromDate<='" + day + "' and ToDate>='" + day.Date + "'"));
            // CheckDuplicateCode is true when a row matches the filter; excluding CityID 1 in the
            // next line makes it false, so Lucknow is the city with ID 1.
            Assert.IsTrue(Common.GlobalMethods.CheckDuplicateCode("tbCity", "CityName='Lucknow' and CityID<>0"));
            Assert.IsFalse(Common.GlobalMethods.CheckDuplicateCode("tbCity", "CityName='Lucknow' and CityID<>1"));
            // With an empty filter GetMaxNo gives the column's maximum plus one, which is what the
            // direct query computes.
            int next = Common.GlobalMethods.GetMaxNo("tbCity", "CityID", "");
            Assert.AreEqual(Convert.ToInt32(Site.Sql("SELECT MAX(CityID) + 1 FROM tbCity").Rows[0][0]), next);
        }
    }
}
