<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Sample.aspx.cs" Inherits="ObneLix.Pages.Master.Sample" Title="Sample" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function showSample(d) {
        if (!d) return;
        el('hdfSampleID').value = d.SampleId || 0;
        el('txtSample').value = d.SampleName || '';
        el('chkIsLock').checked = !!d.IsLock;
    }
    function clearSample() { showSample({ SampleId: 0 }); }
    function saveSample() {
        var o = { SampleId: parseInt(el('hdfSampleID').value || '0', 10), SampleName: el('txtSample').value, IsLock: el('chkIsLock').checked };
        if (!o.SampleName) { alertify.log('Enter sample.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.SampleId, Sample: o.SampleName }, function (dup) {
            if (dup == '1') { alertify.log('Sample already exist.'); return; }
            ObneLix.call('SaveSample', { obj: o }, function (r) { alertify.log(r); clearSample(); loadSamples(); });
        });
    }
    function byName() {
        ObneLix.call('GetSampleIDBySampleName', { Sample: el('txtSample').value }, function (id) {
            if (id != '0') ObneLix.call('GetSampleById', { SampleID: parseInt(id, 10) }, showSample);
        });
    }
    function deleteSample() {
        var id = parseInt(el('hdfSampleID').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { SampleID: id }, function (r) {
            alertify.log(r == 'FALSE' ? 'Sample is in use.' : r); clearSample(); loadSamples();
        });
    }
    function printSample() {
        ObneLix.call('Print', { ID: parseInt(el('hdfSampleID').value || '0', 10) }, function (r) { if (r && r != 'Error') ObneLix.print(r); else alertify.log('Select sample'); });
    }
    function loadSamples() {
        ObneLix.call('GetSampleList', {}, function (d) {
            ObneLix.table('tblSamples', d, ['SampleName', 'IsLock'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetSampleById', { SampleID: item.SampleId }, showSample); };
            });
        });
    }
    window.addEventListener('load', loadSamples);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="updPnlMain" runat="server">
        <ContentTemplate>
            <asp:HiddenField ID="hdfSampleID" runat="server" ClientIDMode="Static" Value="0" />
            <table>
                <tr><td>Sample</td><td><asp:TextBox ID="txtSample" runat="server" ClientIDMode="Static" onchange="byName()"></asp:TextBox></td></tr>
                <tr><td>Lock</td><td><asp:CheckBox ID="chkIsLock" runat="server" ClientIDMode="Static" /></td></tr>
            </table>
            <input id="btnSave" runat="server" type="button" value="Save" onclick="saveSample()" />
            <input id="btnPrint" runat="server" type="button" value="Print" onclick="printSample()" />
            <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteSample()" />
            <asp:Button ID="btnCLose" runat="server" Text="Close" OnClientClick="clearSample();return false;" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <table id="tblSamples"></table>
</asp:Content>
