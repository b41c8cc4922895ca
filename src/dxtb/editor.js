// Script functions called by DXTB's toolbar, lists, tabs and links. Each acts on the editing
// surface, the document of the iframe Editor_Composition. Loaded before the markup; main.js starts
// the editor once the markup is there.

// 1 = design mode, 2 = code mode (the surface shows the HTML as source text).
var Editor_bTextMode = 1;

var Editor_specialChars = '©®™§°±×÷€£¥※→←↑↓★☆○●◎◇◆□■△▲';

function Editor_window() {
   return document.getElementById('Editor_Composition').contentWindow;
}

function Editor_doc() {
   return Editor_window().document;
}

// The content as it is posted: the source text in code mode, the surface's HTML otherwise.
function Editor_getHTML() {
   var body = Editor_doc().body;
   return Editor_bTextMode == 2 ? body.innerText : body.innerHTML;
}

function TransValue() {
   EditorName.value = Editor_getHTML();
}

function FormatText(cmd, value) {
   Editor_window().focus();
   Editor_doc().execCommand(cmd, false, value);
}

function Editor_insertHTML(html) {
   FormatText('insertHTML', html);
}

function Editor_doSelectClick(cmd, select) {
   FormatText(cmd, select.options[select.selectedIndex].value);
   select.selectedIndex = 0;
}

function doZoom(select) {
   Editor_doc().body.style.zoom = select.value + '%';
}

function Editor_UserDialog(cmd) {
   var url = prompt(cmd == 'CreateLink' ? '请输入超级链接地址：' : '请输入图片地址：', '');
   if (url) FormatText(cmd, url);
}

function Editor_isCount(text) {
   return /^[1-9]\d*$/.test(text);
}

function Editor_fortable() {
   var rows = prompt('请输入表格的行数：', '');
   if (!Editor_isCount(rows)) return;
   var cols = prompt('请输入表格的列数：', '');
   if (!Editor_isCount(cols)) return;
   var row = '<tr>' + new Array(+cols + 1).join('<td>&nbsp;</td>') + '</tr>';
   Editor_insertHTML('<table border="1" cellspacing="0" cellpadding="3">' + new Array(+rows + 1).join(row) + '</table>');
}

// The table cell that holds the caret, or null outside a table.
function Editor_cell() {
   var sel = Editor_doc().getSelection();
   var node = sel.rangeCount ? sel.getRangeAt(0).startContainer : null;
   while (node && node.nodeName != 'TD' && node.nodeName != 'TH') node = node.parentNode;
   return node;
}

function Editor_InsertRow() {
   var cell = Editor_cell();
   if (!cell) return;
   var row = cell.parentNode, added = row.parentNode.insertRow(row.sectionRowIndex + 1);
   for (var i = 0; i < row.cells.length; i++) added.insertCell(-1).innerHTML = '&nbsp;';
}

function Editor_DeleteRow() {
   var cell = Editor_cell();
   if (cell) cell.parentNode.parentNode.removeChild(cell.parentNode);
}

function Editor_InsertColumn() {
   var cell = Editor_cell();
   if (!cell) return;
   var rows = cell.closest('table').rows;
   for (var i = 0; i < rows.length; i++)
      rows[i].insertCell(Math.min(cell.cellIndex + 1, rows[i].cells.length)).innerHTML = '&nbsp;';
}

function Editor_DeleteColumn() {
   var cell = Editor_cell();
   if (!cell) return;
   var rows = cell.closest('table').rows, index = cell.cellIndex;
   for (var i = 0; i < rows.length; i++)
      if (rows[i].cells.length > index) rows[i].deleteCell(index);
}

function Editor_media(title, type) {
   var url = prompt(title, '');
   if (!url) return;
   var embed = Editor_doc().createElement('embed');
   embed.setAttribute('src', url);
   embed.setAttribute('type', type);
   embed.setAttribute('width', '400');
   embed.setAttribute('height', '300');
   Editor_insertHTML(embed.outerHTML);
}

function Editor_forswf() {
   Editor_media('请输入 Flash 文件地址：', 'application/x-shockwave-flash');
}

function Editor_forwmv() {
   Editor_media('请输入 Windows Media 文件地址：', 'application/x-mplayer2');
}

function Editor_forrm() {
   Editor_media('请输入 Real Media 文件地址：', 'audio/x-pn-realaudio-plugin');
}

function Editor_color(cmd) {
   var color = prompt('请输入颜色（颜色名称或 #rrggbb）：', '');
   if (color) FormatText(cmd, color);
}

function Editor_foreColor() {
   Editor_color('foreColor');
}

function Editor_backColor() {
   Editor_color('hiliteColor');
}

function Editor_specialtype(open, close) {
   var sel = Editor_doc().getSelection(), holder = Editor_doc().createElement('div');
   if (sel.rangeCount) holder.appendChild(sel.getRangeAt(0).cloneContents());
   Editor_insertHTML(open + holder.innerHTML + close);
}

function Editor_code() {
   Editor_specialtype('<div class=code>', '</div>');
}

function insertSpecialChar() {
   var list = '';
   for (var i = 0; i < Editor_specialChars.length; i++) list += ' ' + (i + 1) + '.' + Editor_specialChars.charAt(i);
   var pick = prompt('请输入要插入的特殊符号的序号：\n' + list, '');
   if (Editor_isCount(pick) && pick <= Editor_specialChars.length)
      FormatText('insertText', Editor_specialChars.charAt(pick - 1));
}

function Editor_replace() {
   var find = prompt('请输入要查找的文字：', '');
   if (!find) return;
   var by = prompt('请输入替换为的文字：', '');
   if (!by) return;
   var walker = Editor_doc().createTreeWalker(Editor_doc().body, NodeFilter.SHOW_TEXT);
   while (walker.nextNode()) walker.currentNode.nodeValue = walker.currentNode.nodeValue.split(find).join(by);
}

// Strips what word processors paste: comments (an <?xml ...> in HTML is parsed as one), prefixed
// tags such as <o:p>, class, style and lang attributes, and span and font tags; text stays.
function Editor_CleanCode() {
   (function clean(node) {
      for (var child = node.firstChild, next; child; child = next) {
         next = child.nextSibling;
         if (child.nodeType == 8) node.removeChild(child);
         if (child.nodeType != 1) continue;
         clean(child);
         if (/^(span|font)$|:/i.test(child.nodeName)) {
            while (child.firstChild) node.insertBefore(child.firstChild, child);
            node.removeChild(child);
         } else {
            child.removeAttribute('class');
            child.removeAttribute('style');
            child.removeAttribute('lang');
         }
      }
   })(Editor_doc().body);
}

function Editor_setMode(mode) {
   if (mode == 2 && canusehtml != '1') return;
   var body = Editor_doc().body;
   if (mode == 2) {
      body.textContent = body.innerHTML;
      body.style.whiteSpace = 'pre-wrap';
      body.style.fontFamily = 'monospace';
   } else {
      body.innerHTML = body.innerText;
      body.style.whiteSpace = body.style.fontFamily = '';
   }
   Editor_bTextMode = mode;
   document.getElementById('Editor_TabDesign').className = mode == 1 ? 'Editor_TabOn' : 'Editor_TabOff';
   document.getElementById('Editor_TabHtml').className = mode == 2 ? 'Editor_TabOn' : 'Editor_TabOff';
}

function Editor_View() {
   var preview = window.open('', '_blank');
   preview.document.write('<html><head><meta charset="utf-8"><title>预览</title></head><body>' + Editor_getHTML() + '</body></html>');
   preview.document.close();
}

function Editor_Size(delta) {
   var container = document.getElementById('Editor_Container'), height = container.offsetHeight + delta;
   if (height > 0) container.style.height = height + 'px';
}

function Editor_help() {
   alert('DXTB 编辑器帮助\n\n'
      + '编辑：所见即所得地编辑内容。\n'
      + '预览：在新窗口中查看当前内容。\n'
      + '代码：直接编辑 HTML 源代码。\n\n'
      + '工具栏按钮的用途见鼠标停留时的提示；选择文字后再点按钮，即对所选文字生效。\n'
      + '插入行、删除行、插入列、删除列：先把光标放在表格的单元格中。\n'
      + '右下角的减号、加号：缩小、增大编辑区的高度。');
}
