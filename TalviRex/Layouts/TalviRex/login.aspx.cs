/*
 * Forms sign-in page that, on load, points its password-recovery and register links at pages under
 * the resolved web and passes the Source return address on to registration. It makes the service
 * links panel visible only when the forms authentication assembly can be found.
 */
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.IdentityModel;
using Microsoft.SharePoint.IdentityModel.Pages;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;
using System;
using System.Security.Principal;
using System.Web;
using System.Web.UI.HtmlControls;
using Selvelin.Sharepoint.FormsBasedAuthentication;

namespace TalviRex.Layouts.TalviRex {
    public class login : FormsSignInPage {
        protected HtmlGenericControl servicelinks;
        protected System.Web.UI.WebControls.HyperLink passwordrecoverylink;
        protected System.Web.UI.WebControls.HyperLink registerlink;

        protected void Page_Load(object sender, EventArgs e) {
            string webUri = Util.GetWebUrl(base.Context);
            passwordrecoverylink.NavigateUrl = webUri + "/_layouts/15/TalviRex/passwordrecovery.aspx";
            passwordrecoverylink.Text = Util.GetLocalizedResourceText("PasswordRecoveryLinkText");

            string sourceUrl = this.Context.Request.QueryString["Source"];

            // An absent or empty Source becomes "/", so register.aspx always receives a Source
            // value. Encoding keeps any query string inside the Source value from splitting this
            // URL.
            registerlink.NavigateUrl = webUri + "/_layouts/15/TalviRex/register.aspx?Source=" + (string.IsNullOrEmpty(sourceUrl) ? HttpUtility.UrlEncode("/") : HttpUtility.UrlEncode(sourceUrl));
            registerlink.Text = Util.GetLocalizedResourceText("RegisterLinkText");
            try {
                // ReflectionOnlyLoad throws unless this exact name, version and key resolve. The
                // empty catch then leaves servicelinks at the visibility set in the markup.
                System.Reflection.Assembly.ReflectionOnlyLoad("Selvelin.Sharepoint.FormsBasedAuthentication, Version=1.0.0.0, Culture=neutral, PublicKeyToken=9dba9f460226d31d");
                servicelinks.Visible = true;
            } catch {
            }
        }
    }
}
