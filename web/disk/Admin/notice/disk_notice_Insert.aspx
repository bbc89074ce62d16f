<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_notice_disk_notice_Insert" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>添加公告</title></head>
<body>
<uc1:Header ID="Header" runat="server" />
<form id="form1" runat="server">
<table>
    <tr><td>标题：</td><td><asp:TextBox ID="txtn_title" runat="server" MaxLength="100" Width="400" />
        <asp:RequiredFieldValidator ID="rfvname" runat="server" ControlToValidate="txtn_title" ErrorMessage="请输入标题" /></td></tr>
    <tr><td></td><td><asp:CheckBox ID="ckn_top" runat="server" Text="置顶" /> <asp:CheckBox ID="ckn_open" runat="server" Text="首页显示" /></td></tr>
    <tr><td>内容：</td><td><asp:TextBox ID="txt_content" runat="server" TextMode="MultiLine" Rows="10" Width="400" /></td></tr>
    <tr><td></td><td><asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" /> <a href="disk_notice_List.aspx">返回</a></td></tr>
</table>
</form>
</body>
</html>
