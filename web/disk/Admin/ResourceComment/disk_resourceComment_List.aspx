<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_ResourceComment_disk_resourceComment_List" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>评论管理</title>
    <script type="text/javascript" src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script type="text/javascript">
        function done(d) { alert(d.data); location.reload(); }
        function del(id) { if (confirm('确定删除该评论？')) $.getJSON('disk_resourceComment_List.aspx', { deleteid: id }, done); }
        function delSelect() {
            var ids = $('input[name=chk]:checked').map(function () { return this.value; }).get();
            if (ids.length == 0) { alert('请选择要删除的评论！'); return; }
            if (confirm('确定删除选中的评论？')) $.getJSON('disk_resourceComment_List.aspx', { deleteselect: ids.join(',') }, done);
        }
        function doSearch() { location.href = 'disk_resourceComment_List.aspx?' + $.param({ ur_name: $('#ur_name').val(), df_name: $('#df_name').val() }); }
    </script>
</head>
<body>
<form id="form1" runat="server">
    <uc1:Header ID="Header1" runat="server" />
    <div>
        评论人：<input id="ur_name" type="text" value="<%= Server.HtmlEncode(Request["ur_name"] ?? "") %>" />
        资源名称：<input id="df_name" type="text" value="<%= Server.HtmlEncode(Request["df_name"] ?? "") %>" />
        <input type="button" value="查询" onclick="doSearch()" /> <input type="button" value="删除选中" onclick="delSelect()" />
    </div>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th></th><th>序号</th><th>资源名称</th><th>评论</th><th>评论人</th><th>评论时间</th><th>操作</th></tr>
        <asp:Repeater ID="rpt_type" runat="server" EnableViewState="false"><ItemTemplate>
        <tr><td><input type="checkbox" name="chk" value="<%# Eval("rc_id") %>" /></td><td><%# Eval("rc_index") %></td>
            <td><%# Eval("df_name") %></td><td><%# Eval("rc_comment") %></td><td><%# Eval("ur_name") %></td><td><%# Eval("rc_cdate") %></td>
            <td><a href="javascript:del('<%# Eval("rc_id") %>')">删除</a></td></tr>
        </ItemTemplate></asp:Repeater>
    </table>
    <asp:Literal ID="LitPageNav" runat="server" />
</form>
</body>
</html>
