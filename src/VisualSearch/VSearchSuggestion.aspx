<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="VSearchSuggestion.aspx.cs" Inherits="AdvanceVisualSearchDemo.VisualSearch.VSearchSuggestion" ContentType="text/xml" %>
