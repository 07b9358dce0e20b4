/*
 * Test page under MasterPageMain with an empty load handler; PrintSalesReport adds each installed
 * printer name to ddlArea only when it is called.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using ObneLix.MasterPages;
using System.Web.Services;
using System.Drawing.Printing;
using System.Net.NetworkInformation;
using Microsoft.Win32;

namespace ObneLix
{
    public partial class Test : System.Web.UI.Page
    {

        #region EVENTS
        protected void Page_Load(object sender, EventArgs e)
        {


        }
        #endregion

        public void PrintSalesReport()
        {
            // InstalledPrinters lists printers on the machine running this code, which is the web
            // server, not the browser's machine.
            foreach (String fPrinters in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                ddlArea.Items.Add(fPrinters);
            }
        }
        #region Property
        public new MasterPageMain Master
        {
            get { return (MasterPageMain)base.Master; }
        }
        #endregion
    }
}
