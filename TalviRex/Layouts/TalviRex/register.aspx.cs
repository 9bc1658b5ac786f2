/*
 * Code-behind for the membership request page that the login page's register link opens with a
 * Source parameter. It hosts the request web part and allows anonymous access, so visitors can
 * reach it without signing in.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Utilities;
using Selvelin.Sharepoint.FormsBasedAuthentication;

namespace TalviRex.Layouts.TalviRex {
    public class register : UnsecuredLayoutsPageBase {
        protected EncodedLiteral ClaimsFormsPageTitle;
        protected EncodedLiteral ClaimsFormsPageMessage;
        protected EncodedLiteral TitleArea;
        protected MembershipRequestWebPart MembershipRequestWebPart;

        protected void Page_Load(object sender, EventArgs e) {
        }
    
        protected override bool AllowAnonymousAccess {
            get { return true; }
        }
    }
}
