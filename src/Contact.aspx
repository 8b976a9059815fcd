<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Contact.aspx.cs" Inherits="WebApplication2.Contact" %>
<!DOCTYPE html>
<html>
<head>
    <title>Contact</title>
    <%: Scripts.Render("~/bundles/modernizr") %>
</head>
<body>
    <form runat="server">
        <%: Scripts.Render("~/bundles/MsAjaxJs", "~/bundles/WebFormsJs") %>
        <a href="Default">Home</a> | <a href="About">About</a> | <a href="Contact">Contact</a> | <a href="CallNotice">공지사항</a> | <a href="CallSample">인증서</a>
        <h1>Contact</h1>
        <p>Back end developers.</p>
    </form>
</body>
</html>
