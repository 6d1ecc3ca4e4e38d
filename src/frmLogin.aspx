<%@ Page Language="C#" AutoEventWireup="true" Inherits="frmLogin" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Sign in</title>
</head>
<body>
    <form id="form1" runat="server" defaultbutton="btnLogin">
        <table>
            <tr>
                <td><asp:Label ID="lblUserNm" runat="server" AssociatedControlID="txtUserNm" Text="User name" /></td>
                <td><asp:TextBox ID="txtUserNm" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblPassword" runat="server" AssociatedControlID="txtPassword" Text="Password" /></td>
                <td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td>
            </tr>
            <tr>
                <td></td>
                <td><asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" /></td>
            </tr>
        </table>
        <asp:Label ID="lblMsg" runat="server" ForeColor="Red" />
    </form>
</body>
</html>
