<%@ Page Language="C#" AutoEventWireup="true" CodeFile="opc_list_view.aspx.cs" Inherits="opc_list_view" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>OPC items</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Timer ID="Timer1" runat="server" OnTick="Timer1_Tick" />
        <asp:UpdatePanel ID="ErrorUpdatePanel" runat="server" UpdateMode="Conditional">
            <ContentTemplate>
                <asp:TextBox ID="ErrorTextBox" runat="server" ReadOnly="true" Width="800px" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:Table ID="Table1" runat="server" GridLines="Both">
            <asp:TableHeaderRow>
                <asp:TableHeaderCell>Item</asp:TableHeaderCell>
                <asp:TableHeaderCell>Value</asp:TableHeaderCell>
                <asp:TableHeaderCell>Quality</asp:TableHeaderCell>
            </asp:TableHeaderRow>
        </asp:Table>
    </form>
</body>
</html>
