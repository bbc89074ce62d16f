// Manager pages: grid windows, reload, delete, column toggles and the permission trees.
function openWin(url) { window.open(url, '_blank', 'width=800,height=600,scrollbars=yes,resizable=yes'); }
// called by the Insert/Edit windows: window.opener.reload() or reload('last')
function reload(arg) {
    var g = $('#grid'), opts = g.datagrid('options'), pager = g.datagrid('getPager');
    if (arg == 'last') { // the pager keeps its own page number: move both to the new last page
        var total = pager.pagination('options').total + 1;
        opts.pageNumber = Math.max(1, Math.ceil(total / opts.pageSize));
        pager.pagination('refresh', { total: total, pageNumber: opts.pageNumber });
    }
    g.datagrid('reload');
}
function search(ids, p) {
    p = p || {};
    $.each(ids.split(','), function (i, n) { p[n] = $('#' + n).val(); });
    $('#grid').datagrid('load', p);
}
function editRow(url) {
    var r = $('#grid').datagrid('getSelected');
    if (r) openWin(url + r.id); else $.messager.alert('提示', '请选择要修改的行！');
}
function removeRows(url, name) {
    var ids = $.map($('#grid').datagrid('getSelections'), function (r) { return r.id; });
    if (ids.length == 0) { $.messager.alert('提示', '请选择要删除的行！'); return; }
    $.messager.confirm('确认', '确定删除选中的 ' + ids.length + ' 项？', function (ok) {
        if (!ok) return;
        var d = {}; d[name || 'deleteList'] = ids.join(',');
        $.post(url, d, function (r) {
            if (r.state == 1) reload(); else $.messager.alert('提示', r.data);
        }, 'json').fail(function () { $.messager.alert('提示', '删除操作失败！是否存在关联信息！'); });
    });
}
function setShow(url, id, column, show) {
    $.get(url, { id: id, column: column, show: show }, function (r) {
        if (r.state == 1) reload(); else $.messager.alert('提示', r.data);
    }, 'json');
}
// a yes/no cell ("True"/"False") that flips the column through *_SetShow
function toggle(url, column) {
    return function (v, r) {
        var on = v == 'True';
        return '<a href="javascript:void(0)" onclick="setShow(\'' + url + '\',\'' + r.id + '\',\'' + column + '\',' + !on + ')">' + (on ? '是' : '否') + '</a>';
    };
}
// datagrid with checkboxes, paging and the toolbar buttons the page's flags allow
function grid(url, columns, buttons, more) {
    var o = $.extend({ url: url, columns: [[{ field: 'ck', checkbox: true }].concat(columns)], toolbar: buttons,
        pagination: true, rownumbers: true, fitColumns: true, pageSize: 10, pageList: [10, 20, 30, 50] }, more);
    if ($.inArray(o.pageSize, o.pageList) < 0) o.pageList.push(o.pageSize);
    $('#grid').datagrid(o);
}
// permission tree: the checked permission (child) ids, comma separated
function checkedList() {
    return $.map($('#tree').tree('getChecked'), function (n) { return n.attributes.type == 'child' ? n.id : null; }).join(',');
}
function saveTree(url, data, after) {
    $.get(url, data, function (r) {
        $.messager.alert('提示', r.data, 'info', function () { if (r.state == 1) after(); });
    }, 'json');
}
