<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_Term_disk_Term_Edit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改学期</title></head>
<body>
<form id="form1" runat="server">
学期 <asp:TextBox ID="txtt_name" runat="server" />
<asp:RequiredFieldValidator ID="rfvt_name" runat="server" ControlToValidate="txtt_name" ErrorMessage="请填写学期" />
<asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
