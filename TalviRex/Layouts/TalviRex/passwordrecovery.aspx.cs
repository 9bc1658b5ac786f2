/*
 * Code-behind for the password-recovery page that hosts the recovery web part. Unlike the
 * change-password page, it derives from the unsecured base and returns true for
 * AllowAnonymousAccess, so users who are not signed in can open it.
 */
using Microsoft.SharePoint.WebControls;
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Selvelin.Sharepoint.FormsBasedAuthentication;

namespace TalviRex.Layouts.TalviRex {
    public class passwordrecovery : UnsecuredLayoutsPageBase {
        protected EncodedLiteral ClaimsFormsPageTitle;
        protected EncodedLiteral ClaimsFormsPageMessage;
        protected EncodedLiteral TitleArea;
        protected PasswordRecoveryWebPart PasswordRecoveryWebPart;

        protected void Page_Load(object sender, EventArgs e) {
        }
    
        protected override bool AllowAnonymousAccess {
            get { return true; }
        }
    }
}
