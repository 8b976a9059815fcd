<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="About.aspx.cs" Inherits="WebApplication2.About" %>
<!DOCTYPE html>
<html>
<head>
    <title>About</title>
    <%: Scripts.Render("~/bundles/modernizr") %>
</head>
<body>
    <form runat="server">
        <%: Scripts.Render("~/bundles/MsAjaxJs", "~/bundles/WebFormsJs") %>
        <a href="Default">Home</a> | <a href="About">About</a> | <a href="Contact">Contact</a> | <a href="CallNotice">공지사항</a> | <a href="CallSample">인증서</a>
        <h1>About</h1>
        <p>An ASP.NET Web Forms site with a SOAP web service over SQL Server stored procedures.</p>
    </form>
</body>
</html>
