<%@ Page Inherits="template.WebForm1" %>
<dx:Template id="Template1" runat="server">
<dx:Content id="PageHeader" runat="server">WebForm1</dx:Content>
<dx:Content id="Header" runat="server">
<asp:Label id="WelcomeLable" runat="server" Text="Welcome to page 1" />
</dx:Content>
<dx:Content id="Content" runat="server">
<asp:Label id="InformationLable" runat="server" Text="Information:" />
<asp:Label id="lblInformation" runat="server" Text="the grid below comes from the code-behind" />
<p><asp:Label id="Label1" runat="server" Text="Name" /> <asp:TextBox id="Textbox1" runat="server" /></p>
<p><asp:Label id="Label2" runat="server" Text="Description" /> <asp:TextBox id="TextBox2" runat="server" /></p>
<asp:DataGrid id="DataGrid1" runat="server" />
</dx:Content>
</dx:Template>
