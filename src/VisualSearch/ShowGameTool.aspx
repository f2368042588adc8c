<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowGameTool.aspx.cs" Inherits="AdvanceVisualSearchDemo.VisualSearch.ShowGameTool" %>
<html>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
