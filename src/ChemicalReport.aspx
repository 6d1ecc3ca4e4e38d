<%@ Page Language="C#" AutoEventWireup="true" Inherits="MasterForms_ChemicalReport" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Chemical Report</title>
    <style type="text/css">
        .myReportFont { font-family: Arial, Helvetica, sans-serif; font-size: 12px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:RadioButton ID="rdbtninternalReport" runat="server" GroupName="ReportType" Text="Internal Report"
                Checked="true" AutoPostBack="true" OnCheckedChanged="rdbtninternalReport_CheckedChanged" />
            <asp:RadioButton ID="rdbtnCustomReport" runat="server" GroupName="ReportType" Text="Custom Report"
                AutoPostBack="true" OnCheckedChanged="rdbtnCustomReport_CheckedChanged" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" UseSubmitBehavior="false"
                OnClientClick="window.print(); return false;" />
        </div>
        <asp:Label ID="lblMsg" runat="server" Text="No record found." />
        <div id="divCustom" runat="server"></div>
    </form>
</body>
</html>
