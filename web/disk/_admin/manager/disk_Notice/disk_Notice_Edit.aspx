<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_Notice_disk_Notice_Edit" %>
<%@ Register Assembly="Stubs" Namespace="CKEditor.NET" TagPrefix="CKEditor" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>修改公告</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>标题</td><td><asp:TextBox ID="txtn_title" runat="server" Width="400" />
    <asp:RequiredFieldValidator ID="rfvn_title" runat="server" ControlToValidate="txtn_title" ErrorMessage="请填写标题" /></td></tr>
<tr><td>置顶</td><td><asp:CheckBox ID="chkn_top" runat="server" /> 公开 <asp:CheckBox ID="chkn_open" runat="server" /></td></tr>
<tr><td>内容</td><td><CKEditor:CKEditorControl ID="txtn_message" runat="server" Width="600" Height="300" /></td></tr>
<tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></td></tr>
</table>
</form>
</body>
</html>
