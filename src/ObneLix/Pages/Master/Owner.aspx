<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Owner.aspx.cs" Inherits="ObneLix.Pages.Master.Owner" %>
<!DOCTYPE html>
<html>
<head>
    <title>Owner</title>
    <link rel="stylesheet" href="<%= ResolveUrl("~/Scripts/lib/alertify.css") %>" />
    <script src="<%= ResolveUrl("~/Scripts/lib/alertify.js") %>"></script>
    <script src="<%= ResolveUrl("~/Scripts/obnelix.js") %>"></script>
<script>
    var ownerText = ['CRNID', 'FirmCode', 'FirmName', 'OwnerName', 'Designation', 'Phone1', 'Phone2', 'Mobile1', 'Mobile2', 'Fax1', 'Fax2',
        'Address', 'EmailId', 'Website', 'TagLine'];
    function el(id) { return document.getElementById(id); }
    // Cities of a state through the shared Helper.aspx page method.
    function loadCities(stateId, cityId) {
        var xhr = new XMLHttpRequest();
        xhr.open('POST', '<%= ResolveUrl("~/Helper.aspx") %>/BindCities', true);
        xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
        xhr.onload = function () {
            ObneLix.fill('ddlCity', xhr.status === 200 ? JSON.parse(xhr.responseText).d : [], 'CityID', 'CityName', '--Select--');
            el('ddlCity').value = cityId || 0;
        };
        xhr.send(JSON.stringify({ stateid: parseInt(stateId, 10) || 0 }));
    }
    function showOwner() {
        ObneLix.call('ShowDetail', {}, function (d) {
            if (!d) return;
            el('hdfId').value = d.ID;
            ownerText.forEach(function (f) { el('txt' + f).value = d[f] || ''; });
            el('ddlState').value = d.State || '--Select--';
            loadCities(d.State, d.City);
        });
    }
    function saveOwner() {
        var o = { ID: parseInt(el('hdfId').value || '0', 10), State: parseInt(el('ddlState').value, 10) || 0, City: parseInt(el('ddlCity').value, 10) || 0 };
        ownerText.forEach(function (f) { o[f] = el('txt' + f).value; });
        if (!o.FirmName) { alertify.log('Enter firm name.'); return; }
        ObneLix.call('SaveOwner', { ownerobj: o }, function (r) { alertify.log(r); showOwner(); });
    }
    window.addEventListener('load', showOwner);
</script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hdfId" runat="server" ClientIDMode="Static" Value="0" />
        <table>
            <tr><td>CRN ID</td><td><input id="txtCRNID" type="text" /></td><td>Firm code</td><td><input id="txtFirmCode" type="text" /></td></tr>
            <tr><td>Firm name</td><td><input id="txtFirmName" type="text" /></td><td>Owner</td><td><input id="txtOwnerName" type="text" /></td></tr>
            <tr><td>Designation</td><td><input id="txtDesignation" type="text" /></td><td>Tag line</td><td><input id="txtTagLine" type="text" /></td></tr>
            <tr><td>Phone</td><td><input id="txtPhone1" type="text" /> <input id="txtPhone2" type="text" /></td>
                <td>Mobile</td><td><input id="txtMobile1" type="text" /> <input id="txtMobile2" type="text" /></td></tr>
            <tr><td>Fax</td><td><input id="txtFax1" type="text" /> <input id="txtFax2" type="text" /></td><td>Address</td><td><input id="txtAddress" type="text" /></td></tr>
            <tr><td>State</td><td><asp:DropDownList ID="ddlState" runat="server" ClientIDMode="Static" onchange="loadCities(this.value, 0)"></asp:DropDownList></td>
                <td>City</td><td><asp:DropDownList ID="ddlCity" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
            <tr><td>Email</td><td><input id="txtEmailId" type="text" /></td><td>Website</td><td><input id="txtWebsite" type="text" /></td></tr>
        </table>
        <input id="btnSave" runat="server" type="button" value="Save" onclick="saveOwner()" />
        <input id="btnPrint" runat="server" type="button" value="Print" onclick="window.print()" />
    </form>
</body>
</html>
