/*
 * Three SharePoint web parts that each add a single ASP.NET membership control as their only child
 * when the control tree is built. The sign-up part also sets the wizard's success text from the
 * pack's resource strings.
 */
using System.Web.UI.WebControls;
using Selvelin.Sharepoint.FormsBasedAuthentication.Resources;
using SPWebPart = Microsoft.SharePoint.WebPartPages.WebPart;

namespace Selvelin.Sharepoint.FormsBasedAuthentication {
    // Each web part hosts one ASP.NET membership control, working through the site's membership provider.
    public class ChangePasswordWebPart : SPWebPart {
        protected override void CreateChildControls() => Controls.Add(new ChangePassword());
    }

    public class PasswordRecoveryWebPart : SPWebPart {
        protected override void CreateChildControls() => Controls.Add(new PasswordRecovery());
    }

    public class MembershipRequestWebPart : SPWebPart {
        protected override void CreateChildControls() =>
            Controls.Add(new CreateUserWizard { CompleteSuccessText = FBAPackFeatures.MembershipRequestConfirmationMessage });
    }
}
