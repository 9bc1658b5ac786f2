<%@ Page Language="C#" Inherits="TalviRex.Layouts.TalviRex.login" %>
<html>
<head><title>Sign In</title></head>
<body>
  <form runat="server">
    <asp:Login ID="signInControl" runat="server" />
    <div id="servicelinks" runat="server" visible="false">
      <asp:HyperLink ID="passwordrecoverylink" runat="server" />
      <asp:HyperLink ID="registerlink" runat="server" />
    </div>
  </form>
</body>
</html>
