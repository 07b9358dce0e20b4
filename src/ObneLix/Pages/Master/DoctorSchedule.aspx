<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="DoctorSchedule.aspx.cs" Inherits="ObneLix.Pages.Master.DoctorSchedule" Title="Doctor Schedule" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    // The code-behind's startup scripts call $('#dvshift *').attr/removeAttr and IPDActive().
    if (!window.$) {
        window.$ = function (sel) {
            var els = Array.prototype.slice.call(document.querySelectorAll(sel));
            return {
                attr: function (a, v) { els.forEach(function (e) { e.setAttribute(a, v); }); return this; },
                removeAttr: function (a) { els.forEach(function (e) { e.removeAttribute(a); }); return this; }
            };
        };
    }
    function IPDActive() { var t = document.getElementById('tabIPD'); if (t) t.scrollIntoView(); }
    function checkTime(box) {
        if (box.value) ObneLix.call('ValidTime', { timee: box.value }, function (ok) { if (!ok) alertify.log('Enter Valid Time'); });
    }
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upMain" runat="server">
        <ContentTemplate>
            <table>
                <tr><td>Doctor</td><td><asp:DropDownList ID="ddlDoctor" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDoctor_SelectedIndexChanged" /></td>
                    <td>PRO</td><td><asp:DropDownList ID="ddlPro" runat="server" /></td></tr>
                <tr><td>Designation</td><td><asp:TextBox ID="txtDesignation" runat="server" ReadOnly="true" /></td>
                    <td>Degree</td><td><asp:TextBox ID="txtDegree" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Type</td><td><asp:TextBox ID="txtType" runat="server" ReadOnly="true" /></td>
                    <td>Speciality</td><td><asp:TextBox ID="txtSpeciality" runat="server" ReadOnly="true" /> <asp:CheckBox ID="chkHOD" runat="server" Text="HOD" Enabled="false" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="upTab" runat="server">
        <ContentTemplate>
            <h4>OPD</h4>
            <asp:RadioButtonList ID="rbOPDType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rbOPDType_SelectedIndexChanged">
                <asp:ListItem Value="Days" Selected="True">Days</asp:ListItem>
                <asp:ListItem Value="Shift">Shift</asp:ListItem>
            </asp:RadioButtonList>
            <table>
                <tr><td>Normal</td><td><asp:TextBox ID="txtOPDNormal" runat="server" /></td><td>Emergency</td><td><asp:TextBox ID="txtOPDEmergency" runat="server" /></td>
                    <td>Night</td><td><asp:TextBox ID="txtOPDNight" runat="server" /></td></tr>
                <tr><td>Validity days</td><td><asp:TextBox ID="txtValidityDays" runat="server" /></td><td>No. of visits</td><td><asp:TextBox ID="txtNoVisit" runat="server" /></td>
                    <td>Card days / visits</td><td><asp:TextBox ID="txtCardDay" runat="server" /> <asp:TextBox ID="txtCardVisit" runat="server" /></td></tr>
                <tr><td>OPD room</td><td><asp:DropDownList ID="ddlRoom" runat="server" /></td><td>OPD limit</td><td><asp:TextBox ID="txtOPDLimit" runat="server" /></td></tr>
            </table>
            <div id="dvshift">
            <table>
                <tr><th>Day</th><th>From (HH:mm)</th><th>To (HH:mm)</th><th>Amount</th></tr>
                <tr><th colspan="4">Shift 1</th></tr>
                <tr><td><asp:CheckBox ID="chkSh1Day1" runat="server" Text="Mon" /></td><td><asp:TextBox ID="txtFrom1" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender1" runat="server" TargetControlID="txtFrom1" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo1" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender2" runat="server" TargetControlID="txtTo1" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount1" runat="server" /></td></tr>
                <tr><td><asp:CheckBox ID="chkSh1Day2" runat="server" Text="Tue" /></td><td><asp:TextBox ID="txtFrom2" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender3" runat="server" TargetControlID="txtFrom2" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo2" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender4" runat="server" TargetControlID="txtTo2" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount2" runat="server" /></td></tr>
                <tr><td><asp:CheckBox ID="chkSh1Day3" runat="server" Text="Wed" /></td><td><asp:TextBox ID="txtFrom3" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender5" runat="server" TargetControlID="txtFrom3" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo3" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender6" runat="server" TargetControlID="txtTo3" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount3" runat="server" /></td></tr>
                <tr><td><asp:CheckBox ID="chkSh1Day4" runat="server" Text="Thu" /></td><td><asp:TextBox ID="txtFrom4" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender7" runat="server" TargetControlID="txtFrom4" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo4" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender8" runat="server" TargetControlID="txtTo4" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount4" runat="server" /></td></tr>
                <tr><td><asp:CheckBox ID="chkSh1Day5" runat="server" Text="Fri" /></td><td><asp:TextBox ID="txtFrom5" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender9" runat="server" TargetControlID="txtFrom5" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo5" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender10" runat="server" TargetControlID="txtTo5" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount5" runat="server" /></td></tr>
                <tr><td><asp:CheckBox ID="chkSh1Day6" runat="server" Text="Sat" /></td><td><asp:TextBox ID="txtFrom6" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender11" runat="server" TargetControlID="txtFrom6" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo6" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender12" runat="server" TargetControlID="txtTo6" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount6" runat="server" /></td></tr>
                <tr><td><asp:CheckBox ID="chkSh1Day7" runat="server" Text="Sun" /></td><td><asp:TextBox ID="txtFrom7" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender13" runat="server" TargetControlID="txtFrom7" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo7" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender14" runat="server" TargetControlID="txtTo7" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount7" runat="server" /></td></tr>
                <tr><th colspan="4">Shift 2</th></tr>
                <tr><td><asp:CheckBox ID="chkSh2Day1" runat="server" Text="Mon" /></td><td><asp:TextBox ID="txtFrom8" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender15" runat="server" TargetControlID="txtFrom8" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo8" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender16" runat="server" TargetControlID="txtTo8" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount8" runat="server" /></td></tr>
                <tr><td><asp:CheckBox ID="chkSh2Day2" runat="server" Text="Tue" /></td><td><asp:TextBox ID="txtFrom9" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender17" runat="server" TargetControlID="txtFrom9" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo9" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender18" runat="server" TargetControlID="txtTo9" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount9" runat="server" /></td></tr>
                <tr><td><asp:CheckBox ID="chkSh2Day3" runat="server" Text="Wed" /></td><td><asp:TextBox ID="txtFrom10" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender19" runat="server" TargetControlID="txtFrom10" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo10" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender20" runat="server" TargetControlID="txtTo10" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount10" runat="server" /></td></tr>
                <tr><td><asp:CheckBox ID="chkSh2Day4" runat="server" Text="Thu" /></td><td><asp:TextBox ID="txtFrom11" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender21" runat="server" TargetControlID="txtFrom11" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo11" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender22" runat="server" TargetControlID="txtTo11" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount11" runat="server" /></td></tr>
                <tr><td><asp:CheckBox ID="chkSh2Day5" runat="server" Text="Fri" /></td><td><asp:TextBox ID="txtFrom12" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender23" runat="server" TargetControlID="txtFrom12" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo12" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender24" runat="server" TargetControlID="txtTo12" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount12" runat="server" /></td></tr>
                <tr><td><asp:CheckBox ID="chkSh2Day6" runat="server" Text="Sat" /></td><td><asp:TextBox ID="txtFrom13" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender25" runat="server" TargetControlID="txtFrom13" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo13" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender26" runat="server" TargetControlID="txtTo13" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount13" runat="server" /></td></tr>
                <tr><td><asp:CheckBox ID="chkSh2Day7" runat="server" Text="Sun" /></td><td><asp:TextBox ID="txtFrom14" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender27" runat="server" TargetControlID="txtFrom14" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtTo14" runat="server" onchange="checkTime(this)" /><ajaxToolkit:MaskedEditExtender ID="MaskedEditExtender28" runat="server" TargetControlID="txtTo14" Mask="99:99" MaskType="Time" /></td><td><asp:TextBox ID="txtAmount14" runat="server" /></td></tr>
            </table>
            </div>
            <h4 id="tabIPD">IPD</h4>
            <asp:RadioButtonList ID="rbIPDType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rbIPDType_SelectedIndexChanged">
                <asp:ListItem Value="By Schedule" Selected="True">By Schedule</asp:ListItem>
                <asp:ListItem Value="By Ward">By Ward</asp:ListItem>
            </asp:RadioButtonList>
            <div id="dvBySchedule" runat="server">
                Normal <asp:TextBox ID="txtIPDNoraml" runat="server" /> Emergency <asp:TextBox ID="txtIPDEmergency" runat="server" />
                Night <asp:TextBox ID="txtIPDNight" runat="server" /> <asp:CheckBox ID="chkIPDShowOnBill" runat="server" Text="Show on bill" />
            </div>
            <div id="dvByWard" runat="server" style="display:none">
                <asp:GridView ID="gvIPD" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="WardName" HeaderText="Ward" />
                        <asp:TemplateField HeaderText="Ward charges">
                            <ItemTemplate><asp:HiddenField ID="hdfWardId" runat="server" Value='<%# Eval("WardId") %>' /><%# Eval("WardCharges") %></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Visit charge">
                            <ItemTemplate><asp:TextBox ID="txtVisitCharge" runat="server" Text='<%# Eval("DrVisitCharge") %>' /></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Doctor share">
                            <ItemTemplate><asp:TextBox ID="txtDrShare" runat="server" Text='<%# Eval("DrShare") %>' />
                                <asp:DropDownList ID="ddlDrShareType" runat="server" SelectedValue='<%# Eval("DrShareType") %>'>
                                    <asp:ListItem>%</asp:ListItem><asp:ListItem>Fixed</asp:ListItem>
                                </asp:DropDownList></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </div>
            <h4>Shares</h4>
            <table>
                <tr><th></th><th>Share</th><th>Extra</th></tr>
                <tr><td>OPD</td><td><asp:DropDownList ID="ddlOPDShareType" runat="server"><asp:ListItem>%</asp:ListItem><asp:ListItem>Fixed</asp:ListItem></asp:DropDownList> <asp:TextBox ID="txtOPDShare" runat="server" /></td><td><asp:DropDownList ID="ddlOPDExtraType" runat="server"><asp:ListItem>%</asp:ListItem><asp:ListItem>Fixed</asp:ListItem></asp:DropDownList> <asp:TextBox ID="txtOPDExtra" runat="server" /></td></tr>
                <tr><td>IPD</td><td><asp:DropDownList ID="ddlIPDShareType" runat="server"><asp:ListItem>%</asp:ListItem><asp:ListItem>Fixed</asp:ListItem></asp:DropDownList> <asp:TextBox ID="txtIPDShare" runat="server" /></td><td><asp:DropDownList ID="ddlIPDExtraType" runat="server"><asp:ListItem>%</asp:ListItem><asp:ListItem>Fixed</asp:ListItem></asp:DropDownList> <asp:TextBox ID="txtIPDExtra" runat="server" /></td></tr>
                <tr><td>Service</td><td><asp:DropDownList ID="ddlSrvcShareType" runat="server"><asp:ListItem>%</asp:ListItem><asp:ListItem>Fixed</asp:ListItem></asp:DropDownList> <asp:TextBox ID="txtSrvcShare" runat="server" /></td><td><asp:DropDownList ID="ddlSrvcExtraType" runat="server"><asp:ListItem>%</asp:ListItem><asp:ListItem>Fixed</asp:ListItem></asp:DropDownList> <asp:TextBox ID="txtSrvcExtra" runat="server" /></td></tr>
                <tr><td>OT</td><td><asp:DropDownList ID="ddlOTShareType" runat="server"><asp:ListItem>%</asp:ListItem><asp:ListItem>Fixed</asp:ListItem></asp:DropDownList> <asp:TextBox ID="txtOTShare" runat="server" /></td><td><asp:DropDownList ID="ddlOTExtraType" runat="server"><asp:ListItem>%</asp:ListItem><asp:ListItem>Fixed</asp:ListItem></asp:DropDownList> <asp:TextBox ID="txtOTExtra" runat="server" /></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" OnClientClick="return confirm('Delete?');" />
            <asp:Button ID="btnClose" runat="server" Text="Reload" OnClick="btnClose_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
