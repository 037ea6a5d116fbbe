<%@ Page Inherits="template.WebForm2" %>
<html>
<body>
<form id="Form1" runat="server">
<asp:Image id="Image2" runat="server" />
</form>
</body>
</html>
