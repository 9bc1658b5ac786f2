<%@ Page Language="C#" Inherits="TalviRex.Layouts.TalviRex.changepassword" %>
<html>
<head><title><SharePoint:EncodedLiteral ID="ClaimsFormsPageTitle" runat="server" Text="Change Password" /></title></head>
<body>
  <form runat="server">
    <h1><SharePoint:EncodedLiteral ID="TitleArea" runat="server" Text="Change Password" /></h1>
    <p><SharePoint:EncodedLiteral ID="ClaimsFormsPageMessage" runat="server" Text="Enter your current password and a new one." /></p>
    <FBA:ChangePasswordWebPart ID="ChangePasswordWebPart" runat="server" />
  </form>
</body>
</html>
