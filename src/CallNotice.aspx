<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CallNotice.aspx.cs" Inherits="WebApplication2.CallNotice" %>
<!DOCTYPE html>
<html>
<head>
    <title>공지사항</title>
</head>
<body>
    <form id="form1" runat="server">
        <a href="Default">Home</a>
        <h1>공지사항</h1>
        <asp:TextBox ID="txt회사코드" runat="server" />
        <asp:Button ID="btnSubmit" runat="server" Text="조회" OnClick="btnSubmit_Click" />
        <asp:GridView ID="gvList" runat="server" />
    </form>
</body>
</html>
