// Page functions the tab controllers call, and the calls the pages make back into window.MainController.
var mc = parent.MainController;
var changed = [];
function byId(id) { return document.getElementById(id); }
function setRow(id, v) {
    var e = byId(id);
    if (!e) return;
    if (e.tagName == 'INPUT' || e.tagName == 'SELECT') e.value = v; else e.textContent = v;
}
function onloadSearch() { }
function subTab(id, starting) { mc.subTabItemSelected_(id, '', starting ? 1 : 0); }
function getDefaultSubTab(id) { subTab(id, true); }
function changeTab(i) { subTab(document.querySelectorAll('.tabs button')[i].id, true); }
function loadData() { subTab('Tab1', true); }
function enableDiv(id) { byId(id).disabled = false; }
function disableDiv(id) { byId(id).disabled = true; }
function getAllAttributes() { return changed.join(','); }
function setPitchTypes(items, current) {
    byId('xPitchType').innerHTML = items.split(';').filter(String).map(function (i) {
        var p = i.split('='); return '<option value="' + p[1] + '">' + p[0] + '</option>';
    }).join('');
    byId('xPitchType').value = current;
}
document.addEventListener('change', function (e) {
    if (!e.target.name) return;
    changed.push(e.target.name + '=' + e.target.value);
    setRow('attributesChanged', changed.join(','));
    setRow('tabwrap', changed.join(','));
});
document.addEventListener('click', function (e) {
    var evt = e.target.getAttribute('data-event');
    if (evt) mc.notifySubTabEvent_(evt, e.target.value || '');
});
