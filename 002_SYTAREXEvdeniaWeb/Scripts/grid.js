// Plain grid of the app: fills <table class="grid" data-url="..."> from a grid data action
// ({ Data, Total }), sending page, pageSize and sort ("Field-asc") as the Kendo replacement binds
// them. Header cells: data-field="Name" (sortable column) or data-template="<a href='/X/Edit?Id={XId}'>Editar</a>".
(function () {
    function value(row, path) {
        return path.split('.').reduce(function (v, k) { return v == null ? null : v[k]; }, row);
    }
    function text(v) {
        if (v == null) return '';
        if (typeof v === 'boolean') return v ? 'Sí' : 'No';
        if (typeof v === 'string' && /^\d{4}-\d\d-\d\dT/.test(v)) return v.substring(0, 10);
        return String(v);
    }
    function escape(s) {
        return text(s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/"/g, '&quot;').replace(/'/g, '&#39;');
    }
    function load(table) {
        var state = table.gridState;
        var params = 'page=' + state.page + '&pageSize=' + state.pageSize + (state.sort ? '&sort=' + encodeURIComponent(state.sort) : '');
        var url = table.getAttribute('data-url');
        var post = table.getAttribute('data-method') === 'post';
        var xhr = new XMLHttpRequest();
        xhr.open(post ? 'POST' : 'GET', post ? url : url + (url.indexOf('?') < 0 ? '?' : '&') + params);
        xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
        xhr.onload = function () {
            var result = JSON.parse(xhr.responseText);
            var body = table.tBodies[0] || table.appendChild(document.createElement('tbody'));
            var heads = table.tHead.rows[0].cells;
            body.innerHTML = (result.Data || []).map(function (row) {
                return '<tr>' + Array.prototype.map.call(heads, function (th) {
                    var template = th.getAttribute('data-template');
                    if (template) return '<td>' + template.replace(/\{([\w.]+)\}/g, function (m, f) { return escape(value(row, f)); }) + '</td>';
                    return '<td>' + escape(value(row, th.getAttribute('data-field'))) + '</td>';
                }).join('') + '</tr>';
            }).join('');
            var pages = Math.max(1, Math.ceil(result.Total / state.pageSize));
            state.pager.innerHTML = '<button type="button" data-page="' + (state.page - 1) + '"' + (state.page <= 1 ? ' disabled' : '') + '>&laquo;</button> ' +
                'Página ' + state.page + ' de ' + pages + ' (' + result.Total + ' registros) ' +
                '<button type="button" data-page="' + (state.page + 1) + '"' + (state.page >= pages ? ' disabled' : '') + '>&raquo;</button>';
        };
        xhr.send(post ? params : null);
    }
    function init(table) {
        table.gridState = { page: 1, pageSize: +(table.getAttribute('data-page-size') || 10), sort: '' };
        var pager = table.gridState.pager = document.createElement('div');
        pager.className = 'pager';
        table.parentNode.insertBefore(pager, table.nextSibling);
        pager.addEventListener('click', function (e) {
            var page = e.target.getAttribute('data-page');
            if (page) { table.gridState.page = +page; load(table); }
        });
        Array.prototype.forEach.call(table.tHead.rows[0].cells, function (th) {
            var field = th.getAttribute('data-field');
            if (!field) return;
            th.className = 'sortable';
            th.addEventListener('click', function () {
                var state = table.gridState;
                state.sort = field + (state.sort === field + '-asc' ? '-desc' : '-asc');
                state.page = 1;
                load(table);
            });
        });
        load(table);
    }
    window.grid = { reload: load };
    // Adds to a select one option per row of a JSON list (or of a grid's Data): value is the row's
    // field, text(row) the label; the option whose value is selected is chosen.
    window.fillSelect = function (select, url, value, text, selected) {
        return fetch(url, { credentials: 'same-origin' }).then(function (r) { return r.json(); }).then(function (rows) {
            (rows.Data || rows).forEach(function (row) {
                var v = row[value] == null ? '' : String(row[value]);
                select.add(new Option(text(row), v, false, selected != null && v === String(selected)));
            });
        });
    };
    document.addEventListener('DOMContentLoaded', function () {
        Array.prototype.forEach.call(document.querySelectorAll('table.grid'), init);
    });
})();
