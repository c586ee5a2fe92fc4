<%@ Page Language="C#" AutoEventWireup="true" CodeFile="opc_tree.aspx.cs" Inherits="opc_tree" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>OPC tree</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="ErrorUpdatePanel" runat="server" UpdateMode="Conditional">
            <ContentTemplate>
                <asp:TextBox ID="ErrorTextBox" runat="server" ReadOnly="true" Width="800px" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <table>
            <tr>
                <td valign="top">
                    <asp:TreeView ID="TreeView1" runat="server" OnSelectedNodeChanged="TreeView1_SelectedNodeChanged" />
                </td>
                <td valign="top">
                    <asp:Panel ID="Panel1" runat="server">
                        Item name: <asp:TextBox ID="item_name" runat="server" ReadOnly="true" /><br />
                        Item path: <asp:TextBox ID="item_path" runat="server" ReadOnly="true" /><br />
                        Quality: <asp:TextBox ID="quality" runat="server" ReadOnly="true" /><br />
                        Timestamp: <asp:TextBox ID="timestamp" runat="server" ReadOnly="true" /><br />
                        Value: <asp:TextBox ID="item_value" runat="server" /><br />
                        Data type: <asp:TextBox ID="data_type" runat="server" ReadOnly="true" /><br />
                        Access right: <asp:TextBox ID="access_right" runat="server" ReadOnly="true" /><br />
                    </asp:Panel>
                    <asp:Button ID="Button1" runat="server" Text="Write" OnClick="Button1_Click" />
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
