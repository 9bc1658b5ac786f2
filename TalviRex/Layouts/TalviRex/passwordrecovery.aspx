<%@ Page Language="C#" Inherits="TalviRex.Layouts.TalviRex.passwordrecovery" %>
<html>
<head><title><SharePoint:EncodedLiteral ID="ClaimsFormsPageTitle" runat="server" Text="Password Recovery" /></title></head>
<body>
  <form runat="server">
    <h1><SharePoint:EncodedLiteral ID="TitleArea" runat="server" Text="Password Recovery" /></h1>
    <p><SharePoint:EncodedLiteral ID="ClaimsFormsPageMessage" runat="server" Text="Enter your user name to receive a new password." /></p>
    <FBA:PasswordRecoveryWebPart ID="PasswordRecoveryWebPart" runat="server" />
  </form>
</body>
</html>
