<%@ Control Inherits="template.templates.temp" %>
<html>
<head><title>Draverix.Web template</title></head>
<body>
<form id="Form1" runat="server">
<h1><dx:Content id="PageHeader" runat="server">Template page header</dx:Content></h1>
<div><dx:Content id="Header" runat="server">Template header</dx:Content></div>
<div><dx:Content id="Content" runat="server">Template content</dx:Content></div>
<p><asp:Label id="lblCodeTest" runat="server" /></p>
</form>
</body>
</html>
