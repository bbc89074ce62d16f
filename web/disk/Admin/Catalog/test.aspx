<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_Catalog_test" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>目录</title>
    <script type="text/javascript">
        var add = <%= add %>, edit = <%= edit %>, remove = <%= remove %>;
        window.onload = function () {
            if (add) document.getElementById('add').style.display = '';
            var links = document.getElementsByTagName('a');
            for (var i = 0; i < links.length; i++)
                if ((links[i].className == 'edit' && !edit) || (links[i].className == 'remove' && !remove)) links[i].style.display = 'none';
        };
    </script>
</head>
<body>
    <a id="add" href="disk_Catalog_Insert.aspx" style="display:none">添加目录</a>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>层级</th><th>目录名称</th><th>操作</th></tr>
        <asp:Repeater ID="rpt_catFather" runat="server" EnableViewState="false"><ItemTemplate>
        <tr><td><%# Eval("state") %></td><td><%# Eval("dc_name") %></td>
            <td><a class="edit" href="disk_Catalog_Edit.aspx?id=<%# Eval("dc_id") %>">修改</a>
                <a class="remove" href="disk_Catalog_List.aspx">删除</a></td></tr>
        </ItemTemplate></asp:Repeater>
    </table>
</body>
</html>
