<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_notice_disk_notice_List" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>公告管理</title>
<script>
    function go(url) { var x = new XMLHttpRequest(); x.open('GET', url); x.onload = function () { location.reload(); }; x.send(); }
    function del(id) { if (confirm('确定删除？')) go('?deleteid=' + id); }
    function delSelect() {
        var ids = [], c = document.getElementsByName('chk');
        for (var i = 0; i < c.length; i++) if (c[i].checked) ids.push(c[i].value);
        if (ids.length && confirm('确定删除选中的公告？')) go('?deleteselect=' + ids.join(','));
    }
</script>
</head>
<body>
<uc1:Header ID="Header" runat="server" />
<form method="get" action="disk_notice_List.aspx">
    标题 <input name="n_title" value="<%: Request["n_title"] %>" /> <input type="submit" value="查询" />
    <asp:Literal ID="litnotInsert" runat="server" Visible="false"><a href="disk_notice_Insert.aspx">添加公告</a></asp:Literal>
    <asp:Literal ID="litnotDeleteList" runat="server" Visible="false"><a href="javascript:delSelect()">删除选中</a></asp:Literal>
</form>
<table border="1" cellspacing="0" cellpadding="3">
    <tr><th></th><th>标题</th><th>置顶</th><th>首页显示</th><th>发布时间</th><th>操作</th></tr>
    <asp:Repeater ID="rpt_type" runat="server"><ItemTemplate>
    <tr><td><input type="checkbox" name="chk" value="<%# Eval("n_id") %>" /></td><td><%# Eval("n_title") %></td>
        <td><a href="javascript:go('?checkid=<%# Eval("n_id") %>&state=<%# Eval("n_top").Equals(true) ? "false" : "true" %>')"><%# Eval("n_top").Equals(true) ? "是" : "否" %></a></td>
        <td><a href="javascript:go('?openid=<%# Eval("n_id") %>&openstate=<%# Eval("n_open").Equals(true) ? "false" : "true" %>')"><%# Eval("n_open").Equals(true) ? "是" : "否" %></a></td>
        <td><%# Eval("n_cdate") %></td>
        <td><%# notEdit ? "<a href=\"disk_notice_Edit.aspx?id=" + Eval("n_id") + "\">编辑</a>" : "" %>
            <%# notDelete ? "<a href=\"javascript:del('" + Eval("n_id") + "')\">删除</a>" : "" %></td></tr>
    </ItemTemplate></asp:Repeater>
</table>
<asp:Literal ID="LitPageNav" runat="server" />
</body>
</html>
