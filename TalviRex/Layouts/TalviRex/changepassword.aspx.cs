/*
 * Code-behind for a secured layouts page that shows the change-password web part. Its literals and
 * web part are bound from the markup, and loading does no work.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Utilities;
using Selvelin.Sharepoint.FormsBasedAuthentication;

namespace TalviRex.Layouts.TalviRex {
    public class changepassword : LayoutsPageBase {
        protected EncodedLiteral ClaimsFormsPageTitle;
        protected EncodedLiteral ClaimsFormsPageMessage;
        protected EncodedLiteral TitleArea;
        protected ChangePasswordWebPart ChangePasswordWebPart;

        protected void Page_Load(object sender, EventArgs e) {
        }
    }
}
