<%@ WebService Language="C#" CodeBehind="WebService1.asmx.cs" Class="WebApplication2.WebService1" %>
