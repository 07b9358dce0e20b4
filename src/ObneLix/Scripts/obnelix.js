// Calls the current page's [WebMethod]s: POST JSON to <page>.aspx/<method>, the result is in `d`.
var ObneLix = {
    pageUrl: function () {
        return location.pathname;
    },
    call: function (method, args, onSuccess, onError) {
        var xhr = new XMLHttpRequest();
        xhr.open('POST', ObneLix.pageUrl() + '/' + method, true);
        xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
        xhr.onload = function () {
            if (xhr.status === 200) {
                var r = JSON.parse(xhr.responseText || '{}');
                if (onSuccess) onSuccess(r.d);
            } else if (xhr.status === 403) {
                location.href = xhr.responseText;
            } else {
                var msg = xhr.responseText;
                try { msg = JSON.parse(xhr.responseText).Message; } catch (e) { }
                if (onError) onError(msg); else alertify.error(msg || 'Request failed');
            }
        };
        xhr.send(JSON.stringify(args || {}));
    },
    // Fills a <select> from a list of objects.
    fill: function (select, list, valueField, textField, first) {
        var el = typeof select === 'string' ? document.getElementById(select) : select;
        el.innerHTML = first ? '<option value="0">' + first + '</option>' : '';
        (list || []).forEach(function (item) {
            var o = document.createElement('option');
            o.value = item[valueField];
            o.text = item[textField];
            el.appendChild(o);
        });
    },
    // Shows a list of objects as rows of a <table>; columns: [field, ...]; onRow(item, tr) may add cells.
    table: function (table, list, columns, onRow) {
        var el = typeof table === 'string' ? document.getElementById(table) : table;
        el.innerHTML = '<tr>' + columns.map(function (c) { return '<th>' + c + '</th>'; }).join('') + '</tr>';
        (list || []).forEach(function (item) {
            var tr = el.insertRow(-1);
            columns.forEach(function (c) { tr.insertCell(-1).textContent = item[c] == null ? '' : item[c]; });
            if (onRow) onRow(item, tr);
        });
    },
    val: function (id, value) {
        var el = document.getElementById(id);
        if (arguments.length > 1) { el.value = value == null ? '' : value; }
        return el.value;
    },
    // Opens a print link that a Print method returned (~/ is the site root).
    print: function (url) {
        if (url) window.open(url.replace(/^~\//, '/'), '_blank');
    }
};
// alertify.js keeps the document.body it saw when it loaded (null when loaded in <head>): let it take the body when it shows a message.
if (window.alertify && alertify._$$alertify) Object.defineProperty(alertify._$$alertify, 'parent', { get: function () { return document.body; }, set: function () { } });
