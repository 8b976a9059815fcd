<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CallSample.aspx.cs" Inherits="WebApplication2.CallSample" %>
<!DOCTYPE html>
<html>
<head>
    <title>인증서</title>
</head>
<body>
    <form id="form1" runat="server">
        <a href="Default">Home</a>
        <h1>인증서</h1>
        <asp:TextBox ID="certs_drive" runat="server" />
        <asp:Button ID="btnSubmit" runat="server" Text="조회" OnClick="btnSubmit_Click" />
        <asp:GridView ID="gvList" runat="server" />
    </form>
</body>
</html>
