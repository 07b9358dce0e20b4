/*
 * Checks the delete and re-use rules of the sample, compliment, panel and HSN masters, calling
 * each screen's page methods through the statically imported Call. Records are made through the
 * screens, looked up by name or code for their ids, then used or deleted to see what the screens
 * allow.
 */
using NUnit.Framework;
using static ObneLix.Tests.MastersOne.ScreenCall;

namespace ObneLix.Tests.MastersOne
{
    /// <summary>The rules the simple masters rest on: what is in use stays, deleted codes are free again.</summary>
    public class MastersRulesTests
    {
        const string S = "Pages/Master/Sample.aspx", C = "Pages/Master/Compliment.aspx", P = "Pages/Master/Panel.aspx";

        [Test]
        public void SamplesComplimentsAndPanelsInUseAreNotDeleted()
        {
            var site = new Site();
            string s = Site.Unique("SU"), c = Site.Unique("CU"), p = Site.Unique("PU");
            Call(S, "SaveSample", new { obj = new { SampleId = 0, SampleName = s } });
            Call(C, "SaveComp", new { obj = new { ComplimentID = 0, CompCategory = c, CompType = "%", CompValue = 5 } });
            Call(P, "SavePanel", new { obj = new { PanelId = 0, PanelCode = p, PanelName = p } });
            int sampleId = int.Parse((string)Call(S, "GetSampleIDBySampleName", new { Sample = s }));
            int compId = int.Parse((string)Call(C, "GetComplimentIDByCompliment", new { Compliment = c }));
            int panelId = int.Parse((string)Call(P, "GetPanelIDByCode", new { Code = p }));
            // Rows in tbTest and tbPatient that point at the new sample, compliment and panel put
            // all three in use.
            Site.Sql("INSERT INTO tbTest (SampleID, CompID) VALUES (" + sampleId + ", " + compId + ")");
            Site.Sql("INSERT INTO tbPatient (PanelID) VALUES ('" + panelId + "')");
            // Each Delete answers FALSE, and the sample is still found by its name afterwards.
            Assert.AreEqual("FALSE", (string)Call(S, "Delete", new { SampleID = sampleId }));
            Assert.AreEqual("FALSE", (string)Call(C, "Delete", new { ComplementID = compId }));
            Assert.AreEqual("FALSE", (string)Call(P, "Delete", new { PanelId = panelId }));
            Assert.AreEqual(sampleId.ToString(), (string)Call(S, "GetSampleIDBySampleName", new { Sample = s }));
        }

        [Test]
        public void ADeletedCodeIsFreeForANewRecord()
        {
            var site = new Site();
            const string Page = "Pages/Master/HSNMaster.aspx";
            string code = Site.Unique("HD");
            Call(Page, "SaveHSN", new { hsnobj = new { HSNID = 0, HSN = code, HSNType = "Goods" } });
            int id = (int)Call(Page, "GetHSNByCode", new { Code = code })["HSNID"];
            Call(Page, "Delete", new { Id = id });
            // After the delete the code counts as unused (0), a new save with it answers "0", and
            // the record found by the code has a different HSNID.
            Assert.AreEqual(0, (int)Call(Page, "CheckCodeExist", new { ID = 0, Code = code }));
            Assert.AreEqual("0", (string)Call(Page, "SaveHSN", new { hsnobj = new { HSNID = 0, HSN = code, HSNType = "Goods" } }));
            Assert.AreNotEqual(id, (int)Call(Page, "GetHSNByCode", new { Code = code })["HSNID"]);
        }
    }
}
