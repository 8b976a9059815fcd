<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="WebApplication2._Default" %>
<!DOCTYPE html>
<html>
<head>
    <title>Home</title>
    <%: Scripts.Render("~/bundles/modernizr") %>
</head>
<body>
    <form runat="server">
        <%: Scripts.Render("~/bundles/MsAjaxJs", "~/bundles/WebFormsJs") %>
        <a href="Default">Home</a> | <a href="About">About</a> | <a href="Contact">Contact</a> | <a href="CallNotice">공지사항</a> | <a href="CallSample">인증서</a>
        <h1>Home</h1>
        <p>Notices and certificates through the web service.</p>
    </form>
</body>
</html>
