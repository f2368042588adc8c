<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowPet.aspx.cs" Inherits="AdvanceVisualSearchDemo.VisualSearch.ShowPet" %>
<html>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
