<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Ward.aspx.cs" Inherits="ObneLix.Pages.Master.Ward" Title="Ward" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function loadWards() {
        ObneLix.call('GetWardList', {}, function (d) {
            ObneLix.table('tblWards', d, ['WardName', 'Charges', 'CheckoutTime'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () {
                    document.getElementById('hdfId').value = item.WardID;
                    document.getElementById('btnClose').click();
                };
            });
        });
    }
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="updatePanelMain" runat="server">
        <ContentTemplate>
            <asp:HiddenField ID="hdfId" runat="server" ClientIDMode="Static" Value="0" />
            <table>
                <tr><td>Ward</td><td><asp:TextBox ID="txtWardName" runat="server" /></td></tr>
                <tr><td>Charges</td><td><asp:TextBox ID="txtCharges" runat="server" /></td></tr>
                <tr><td>Checkout time</td><td><asp:TextBox ID="txtCheckout" runat="server" /> <asp:CheckBox ID="chkHourBasis" runat="server" Text="Hour basis" />
                    <asp:CheckBox ID="chkICURoom" runat="server" Text="ICU" /></td></tr>
            </table>
            <div id="dvRoom" runat="server">
                Rooms: <asp:TextBox ID="txtRoomNo" runat="server" Width="50" /> <asp:Button ID="btnOK" runat="server" Text="OK" OnClick="btnOK_Click" />
            </div>
            <asp:GridView ID="gvRooms" runat="server" AutoGenerateColumns="false" OnRowCommand="gvRooms_RowCommand">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:ImageButton ID="btnInsert" runat="server" CommandName="Insert" AlternateText="+" CausesValidation="false" ImageUrl="~/Scripts/add.png" />
                            <asp:ImageButton ID="btnDel" runat="server" CommandName="Del" AlternateText="-" CausesValidation="false" ImageUrl="~/Scripts/del.png" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Room">
                        <ItemTemplate><asp:TextBox ID="txtRoom" runat="server" Text='<%# Eval("RoomNo") %>' AutoPostBack="true" OnTextChanged="txtRoom_TextChanged" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Rate">
                        <ItemTemplate><asp:TextBox ID="txtRate" runat="server" Text='<%# Eval("Rate") %>' AutoPostBack="true" OnTextChanged="txtRate_TextChanged" /></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <div id="Div1" runat="server">
                Head: <asp:DropDownList ID="ddlHead" runat="server" /> Amount: <asp:TextBox ID="txtAmount" runat="server" />
                <asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" />
            </div>
            <asp:GridView ID="gvCharges" runat="server" AutoGenerateColumns="false" DataKeyNames="HeadSettingID"
                OnRowDeleting="gvCharges_RowDeleting" OnRowCommand="gvCharges_RowCommand">
                <Columns>
                    <asp:BoundField DataField="Head" HeaderText="Head" />
                    <asp:TemplateField HeaderText="Amount">
                        <ItemTemplate><asp:TextBox ID="txtAmount" runat="server" Text='<%# Eval("ChargeAmount") %>' AutoPostBack="true" OnTextChanged="txtAmount_TextChanged" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:CommandField ShowDeleteButton="true" />
                </Columns>
            </asp:GridView>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" />
            <asp:Button ID="btnClose" runat="server" ClientIDMode="Static" Text="Load" OnClick="btnClose_Click" style="display:none" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <input type="button" value="List" onclick="loadWards()" />
    <table id="tblWards"></table>
</asp:Content>
