/*
 * Base page that checks the user session before each page is built and, once a page sets FormID,
 * loads the logged-in user's authority for that form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Security.BusinessLogic.UserAccess;
using Security.BusinessObjects;
using Common;

public class PageBase : Page
{
    protected UserFormAuthority FormAuthority;
    private short _formID = -1;

    protected override void  OnPreInit(System.EventArgs e)
    {
        base.OnPreInit(e);
        UserSession.CheckActiveSession();
    }

    protected Int16 FormID
    {
        get
        {
            return _formID;
        }
        set
        {
            _formID = value;
            // FormAuthority stays null until FormID is set.
            FormAuthority = new UserFormAuthority(Convert.ToInt32(GlobalProperties.UserLogin.UserID), _formID);
        }
    }
}
