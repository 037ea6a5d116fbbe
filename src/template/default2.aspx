<%@ Page Inherits="template.default2" %>
<dx:Template id="Template1" runat="server">
<dx:Content id="Header" runat="server">
<asp:Label id="WelcomeToPage2Lable" runat="server" Text="Welcome to page 2" />
</dx:Content>
<dx:Content id="Content" runat="server">
<asp:Label id="InformationOnPage2Lable" runat="server" Text="Information on page 2" />
<asp:Button id="SubmitButton" runat="server" Text="Submit" />
</dx:Content>
</dx:Template>
