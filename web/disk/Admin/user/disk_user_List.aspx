<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_user_disk_user_List" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户管理</title>
<script>
    function go(url) { var x = new XMLHttpRequest(); x.open('GET', url); x.onload = function () { location.reload(); }; x.send(); }
    function del(id) { if (confirm('确定删除？')) go('?deleteid=' + id); }
    function delSelect() {
        var ids = [], c = document.getElementsByName('chk');
        for (var i = 0; i < c.length; i++) if (c[i].checked) ids.push(c[i].value);
        if (ids.length && confirm('确定删除选中的用户？')) go('?deleteselect=' + ids.join(','));
    }
</script>
</head>
<body>
<uc1:Header ID="Header" runat="server" />
<form method="get" action="disk_user_List.aspx">
    姓名 <input name="ur_name" value="<%: Request["ur_name"] %>" /> 用户名 <input name="ur_user" value="<%: Request["ur_user"] %>" />
    <input type="submit" value="查询" />
    <asp:Literal ID="lituserInsert" runat="server" Visible="false"><a href="disk_user_Insert.aspx">添加用户</a></asp:Literal>
    <asp:Literal ID="lituserDeleteList" runat="server" Visible="false"><a href="javascript:delSelect()">删除选中</a></asp:Literal>
</form>
<table border="1" cellspacing="0" cellpadding="3">
    <tr><th></th><th>姓名</th><th>用户名</th><th>允许登录</th><th>创建时间</th><th>备注</th><th>操作</th></tr>
    <asp:Repeater ID="rpt_type" runat="server"><ItemTemplate>
    <tr><td><input type="checkbox" name="chk" value="<%# Eval("ur_id") %>" /></td><td><%# Eval("ur_name") %></td><td><%# Eval("ur_user") %></td>
        <td><a href="javascript:go('?checkid=<%# Eval("ur_id") %>&state=<%# Eval("ur_isLogin").Equals(true) ? "false" : "true" %>')"><%# Eval("ur_isLogin").Equals(true) ? "允许" : "禁止" %></a></td>
        <td><%# Eval("ur_cdate") %></td><td><%# Eval("ur_note") %></td>
        <td><%# userEdit ? "<a href=\"disk_user_Edit.aspx?id=" + Eval("ur_id") + "\">编辑</a> <a href=\"disk_user_Authority.aspx?id=" + Eval("ur_id") + "\">权限</a>" : "" %>
            <%# userDelete ? "<a href=\"javascript:del('" + Eval("ur_id") + "')\">删除</a>" : "" %></td></tr>
    </ItemTemplate></asp:Repeater>
</table>
<asp:Literal ID="LitPageNav" runat="server" />
</body>
</html>
