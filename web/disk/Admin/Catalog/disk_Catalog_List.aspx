<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_Catalog_disk_Catalog_List" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>目录管理</title>
    <style type="text/css">.tree-indent { display: inline-block; width: 8px; }</style>
    <script type="text/javascript" src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script type="text/javascript">
        function done(d) { if (d.state != 1) alert([].concat(d.data).join('\n')); location.reload(); }
        function del(id) { if (confirm('确定删除该目录？')) $.getJSON('disk_Catalog_List.aspx', { deleteid: id }, done); }
        function delSelect() {
            var ids = $('input[name=chk]:checked').map(function () { return this.value; }).get();
            if (ids.length == 0) { alert('请选择要删除的目录！'); return; }
            if (confirm('确定删除选中的目录？')) $.getJSON('disk_Catalog_List.aspx', { deleteselect: ids.join(',') }, done);
        }
        function setShow(id, state) { $.get('disk_Catalog_List.aspx', { id: id, state: state }, function () { location.reload(); }); }
    </script>
</head>
<body>
<form id="form1" runat="server">
    <uc1:Header ID="Header1" runat="server" />
    <div>
        <asp:Literal ID="litCatInsert" runat="server" Visible="false"><a href="disk_Catalog_Insert.aspx">添加目录</a></asp:Literal>
        <asp:Literal ID="litCatDeleteList" runat="server" Visible="false"><input type="button" value="删除选中" onclick="delSelect()" /></asp:Literal>
    </div>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th></th><th>目录名称</th><th>排序</th><th>显示</th><th>创建时间</th><th>操作</th></tr>
        <asp:Repeater ID="rpt_catFather" runat="server" EnableViewState="false"><ItemTemplate>
        <tr><td><input type="checkbox" name="chk" value="<%# Eval("dc_id") %>" /></td>
            <td><%# Eval("indent") %><%# Eval("dc_name") %></td><td><%# Eval("dc_sort") %></td>
            <td><%# Eval("dc_show").Equals(true) ? "<a href=\"javascript:setShow('" + Eval("dc_id") + "',false)\">显示</a>" : "<a href=\"javascript:setShow('" + Eval("dc_id") + "',true)\">隐藏</a>" %></td>
            <td><%# Eval("dc_cdate") %></td>
            <td><a href="disk_Catalog_Insert.aspx?parent=<%# Eval("dc_id") %>">添加子目录</a>
                <%# catEdit ? "<a href=\"disk_Catalog_Edit.aspx?id=" + Eval("dc_id") + "\">修改</a>" : "" %>
                <%# catDelete ? "<a href=\"javascript:del('" + Eval("dc_id") + "')\">删除</a>" : "" %></td></tr>
        </ItemTemplate></asp:Repeater>
    </table>
</form>
</body>
</html>
