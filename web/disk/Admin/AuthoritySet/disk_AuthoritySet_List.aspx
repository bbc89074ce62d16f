<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_AuthoritySet_disk_AuthorirtySet_List" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>权限集管理</title>
    <script type="text/javascript" src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script type="text/javascript">
        function del(id) {
            if (confirm('确定删除该权限集？')) $.getJSON('disk_AuthoritySet_List.aspx', { deleteid: id }, function () { location.reload(); });
        }
        function delSelect() {
            var ids = $('input[name=chk]:checked').map(function () { return this.value; }).get();
            if (ids.length == 0) { alert('请选择要删除的权限集！'); return; }
            if (confirm('确定删除选中的权限集？')) $.getJSON('disk_AuthoritySet_List.aspx', { deleteselect: ids.join(',') }, function () { location.reload(); });
        }
        function doSearch() { location.href = 'disk_AuthoritySet_List.aspx?as_name=' + encodeURIComponent($('#as_name').val()); }
    </script>
</head>
<body>
<form id="form1" runat="server">
    <uc1:Header ID="Header1" runat="server" />
    <div>
        名称：<input id="as_name" type="text" value="<%= Server.HtmlEncode(Request["as_name"] ?? "") %>" />
        <input type="button" value="查询" onclick="doSearch()" />
        <asp:Literal ID="litAuthInsert" runat="server" Visible="false"><a href="disk_Authority_Add.aspx">添加权限集</a></asp:Literal>
        <asp:Literal ID="litAuthDeleteList" runat="server" Visible="false"><input type="button" value="删除选中" onclick="delSelect()" /></asp:Literal>
    </div>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th></th><th>名称</th><th>说明</th><th>创建时间</th><th>操作</th></tr>
        <asp:Repeater ID="rpt_type" runat="server" EnableViewState="false"><ItemTemplate>
        <tr><td><input type="checkbox" name="chk" value="<%# Eval("as_id") %>" /></td>
            <td><%# Eval("as_name") %></td><td><%# Eval("as_note") %></td><td><%# Eval("as_cdate") %></td>
            <td><%# AuthEdit ? "<a href=\"disk_AuthoritySet_Edit.aspx?asid=" + Eval("as_id") + "\">修改</a>" : "" %>
                <%# AuthDelete ? "<a href=\"javascript:del('" + Eval("as_id") + "')\">删除</a>" : "" %></td></tr>
        </ItemTemplate></asp:Repeater>
    </table>
    <asp:Literal ID="LitPageNav" runat="server" />
</form>
</body>
</html>
