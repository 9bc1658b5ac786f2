<%@ Page Language="C#" Inherits="TalviRex.Layouts.TalviRex.register" %>
<html>
<head><title><SharePoint:EncodedLiteral ID="ClaimsFormsPageTitle" runat="server" Text="Register" /></title></head>
<body>
  <form runat="server">
    <h1><SharePoint:EncodedLiteral ID="TitleArea" runat="server" Text="Register" /></h1>
    <p><SharePoint:EncodedLiteral ID="ClaimsFormsPageMessage" runat="server" Text="Fill in the form to create your account." /></p>
    <FBA:MembershipRequestWebPart ID="MembershipRequestWebPart" runat="server" />
  </form>
</body>
</html>
