/*
 * Renders a browser rich-text editor as one block of HTML and script and carries its content
 * across postbacks. Render writes a hidden textarea named with the control's UniqueID that holds
 * the HTML-encoded Text, followed by three toolbar rows, an iframe editing surface and the mode
 * tabs. The stylesheet, images and scripts are all loaded from the Path directory. On postback the
 * framework hands the textarea's posted value to LoadPostData, which stores it and, when it
 * differs, leads to RaisePostDataChangedEvent raising TextChanged. View state carries only the
 * text, so Width, Height and Path must be set on every request.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DXControls
{
	/// <summary>
	/// Implements IPostBackDataHandler so the form value posted under this control's UniqueID,
	/// which is the textarea's name, is routed back to LoadPostData.
	/// </summary>
	public class DXTB:System.Web.UI.WebControls.WebControl,INamingContainer,IPostBackDataHandler
	{
      /// <summary>
      /// Overrides the base property but keeps its own field, so the value is used only where
      /// Render writes it into the outer table's width attribute; with the default 600 pixels,
      /// Unit's text form makes that width="600px".
      /// </summary>
      [DefaultValue(1)]
      [Description("DXTB多功能编辑器的宽度")]
      public override Unit Width
      {
         get { return _width; }
         set
         {
            _width = value;
         }
      }

      /// <summary>
      /// Like Width, backed by its own field and written only into the outer table's height
      /// attribute, for example height="300px" with the default.
      /// </summary>
      [DefaultValue(1)]
      [Description("DXTB多功能编辑器的高度")]
      public override Unit Height
      {
         get { return _height; }
         set
         {
            _height = value;
         }
      }

      /// <summary>
      /// Editor content as markup. It is rendered into the hidden textarea, restored from view
      /// state and then overwritten by the posted value. A null value renders an empty textarea,
      /// because string concatenation treats null as empty.
      /// </summary>
      [DefaultValue(1)]
      [Description("DXTB多功能编辑器的内容")]
      public string Text
      {
         get { return _text; }
         set
         {
            _text = value;
         }
      }

      /// <summary>
      /// Prefixed with "/" to build every resource URL, so the default "dxtb" yields
      /// "dxtb/editor.css" and "dxtb/images/cut.gif". These are relative URLs resolved by the
      /// browser against the page's address.
      /// </summary>
      [DefaultValue(1)]
      [Description("DXTB多功能编辑器的资源目录")]
      public string Path
      {
         get { return _path; }
         set { _path = value; }
      }

      /// <summary>
      /// Builds all markup in one StringBuilder and writes it once. The base Render is not called,
      /// so no wrapping tag and none of the base styling properties are emitted. Order matters: the
      /// globals and editor.js come before the markup, and main.js comes after it, so that script
      /// runs once the elements above it exist.
      /// </summary>
      protected override void Render(HtmlTextWriter output)
      {
       System.Text.StringBuilder sb = new System.Text.StringBuilder();

       // Declared ahead of editor.js so both globals already exist when that script executes.
       sb.Append("<script language=\"javascript\">var Editor_bIsIE5=document.all;var canusehtml='1';</script>");
       sb.Append("<link rel=\"STYLESHEET\" type=\"text/css\" href=\""+_path+"/editor.css\">");
       sb.Append("<Script Src=\""+_path+"/editor.js\"></Script>");

       // The name is UniqueID, the same key LoadPostData reads back. HtmlEncode turns a Text of
       // "<b>hi</b>" into "&lt;b&gt;hi&lt;/b&gt;", and the browser decodes it so the textarea's
       // value is the original markup.
       sb.Append("<textarea rows=2 style=\"display:none;width=0 height=0\" name=\"" + this.UniqueID + "\">" + HttpUtility.HtmlEncode(_text) + "</textarea>");
            
       // The element ids here and below are fixed strings, not derived from UniqueID or ClientID.
       sb.Append("<table width=\"" + _width + "\" height=\"" + _height + "\" border=0 cellpadding=3 cellspacing=0 class=\"Editor_Body\" id=\"Editor_Container\">");
       sb.Append("<tr>");
       sb.Append("<td>");
       // First toolbar row holds four drop-downs, each handing its choice to a script function by
       // name.
       sb.Append("<table cellpadding=0 cellspacing=0 width=\"100%\" style=\"border-collapse: collapse\" bordercolor=\"#111111\">");
       sb.Append("<tr id=\"ExtToolbar0\">");
       sb.Append("<td width=\"25%\">");
       // The first option has no value attribute and acts as the label; the other options pass a
       // block tag such as "<H1>" to Editor_doSelectClick.
       sb.Append("<select id=\"Editor_formatSelect\" class=\"Editor_TBGen\" onChange=\"Editor_doSelectClick('FormatBlock',this)\">");
       sb.Append("<option>段落格式</option><option value=\"<P>\">普通格式 <option value=\"<H1>\">标题 1 <option value=\"<H2>\">标题 2 ");
       sb.Append("<option value=\"<H3>\">标题 3 <option value=\"<H4>\">标题 4 <option value=\"<H5>\">标题 5 <option value=\"<H6>\">标题 6 "); 
       sb.Append("<option value=\"<H7>\">标题 7 <option value=\"<PRE>\">已编排格式 <option value=\"<ADDRESS>\">地址 ");
       sb.Append("</select></td>");
       sb.Append("<td width=\"25%\">");
       // Passes the selected option's value, a font family name, to FormatText with the 'fontname'
       // command.
       sb.Append("<select language=\"javascript\" class=\"Editor_TBGen\" id=\"FontName\" onChange=\"FormatText ('fontname',this[this.selectedIndex].value);\">");
       sb.Append("<option class=\"heading\" selected>字体 <option value=\"宋体\">宋体 <option value=\"黑体\">黑体 <option value=\"楷体_GB2312\">楷体 ");
       sb.Append("<option value=\"仿宋_GB2312\">仿宋 <option value=\"隶书\">隶书 <option value=\"幼圆\">幼圆 <option value=\"新宋体\">新宋体 ");
       sb.Append("<option value=\"细明体\">细明体 <option value=\"Arial\">Arial <option value=\"Arial Black\">Arial Black <option value=\"Arial Narrow\">Arial Narrow ");
       sb.Append("<option value=\"Bradley Hand ITC\">Bradley Hand ITC <option value=\"Brush Script\tMT\">Brush Script MT <option value=\"Century Gothic\">Century Gothic ");
       sb.Append("<option value=\"Comic Sans MS\">Comic Sans MS <option value=\"Courier\">Courier <option value=\"Courier New\">Courier New <option value=\"MS Sans Serif\">MS Sans Serif ");
       sb.Append("<option value=\"Script\">Script <option value=\"System\">System <option value=\"Times New Roman\">Times New Roman <option value=\"Viner Hand ITC\">Viner Hand ITC ");
       sb.Append("<option value=\"Verdana\">Verdana <option value=\"Wide Latin\">Wide Latin <option value=\"Wingdings\">Wingdings</option>");
       sb.Append("</select></td>");
       sb.Append("<td width=\"25%\" align=\"center\">");
       // Offers sizes 1 to 7, passed as strings to FormatText with the 'fontsize' command.
       sb.Append("<select language=\"javascript\" class=\"Editor_TBGen\" id=\"FontSize\" onChange=\"FormatText('fontsize',this[this.selectedIndex].value);\">");
       sb.Append("<option class=\"heading\" selected>字号 <option value=\"1\">1 <option value=\"2\">2 <option value=\"3\">3 "); 
       sb.Append("<option value=\"4\">4 <option value=\"5\">5 <option value=\"6\">6 <option value=\"7\">7</option>");
       sb.Append("</select></td>");
       sb.Append("<td width=\"25%\" align=\"center\">");
       // The first 100 option is selected initially, and 100 appears again further down the list.
       // The select passes itself, not a value, to doZoom.
       sb.Append("<select id=\"Zoom\" class=\"Editor_TBGen\" onChange=\"doZoom(this)\" >");
       sb.Append("<option value=\"100\">100% <option value=\"50\">50% <option value=\"75\">75% <option value=\"100\">100% ");
       sb.Append("<option value=\"125\">125% <option value=\"150\">150% <option value=\"175\">175% <option value=\"200\">200%</option>");
       sb.Append("</select>");
       sb.Append("</td>");
       sb.Append("</tr>");
       sb.Append("</table>");
       // Second toolbar row. Each cell acts as a button: clicking calls a script command, the
       // mouse handlers swap between the Editor_Btn and Editor_BtnMouseOverUp classes, and the
       // icon comes from Path/images.
       sb.Append("<table cellpadding=0 cellspacing=0 width=\"100%\" style=\"border-collapse: collapse\" bordercolor=\"#111111\">");
       sb.Append("<tr class=\"yToolbar\" id=\"ExtToolbar1\">");
       sb.Append("<td class=\"Editor_Btn\" title=\"全选\" onClick=\"FormatText('selectAll');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/selectAll.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"剪切\" onClick=\"FormatText('cut');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/cut.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"复制\" onClick=\"FormatText('copy');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/copy.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"粘贴\" onClick=\"FormatText('paste');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/paste.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"撤消\" onClick=\"FormatText('undo');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/undo.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"恢复\" onClick=\"FormatText('redo');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/redo.gif\" width=\"16\" height=\"16\"> </td>");
       // The link and image buttons call Editor_UserDialog with a command name instead of calling
       // FormatText directly.
       sb.Append("<td class=\"Editor_Btn\" title=\"插入超级链接\" onClick=\"Editor_UserDialog('CreateLink');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/wlink.gif\" width=\"18\" height=\"18\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"去掉超级链接\" onClick=\"FormatText('Unlink');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/unlink.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"插入图片\" onClick=\"Editor_UserDialog('InsertImage');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/img.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"插入水平线\" onClick=\"FormatText('InsertHorizontalRule', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/hr.gif\" width=\"16\" height=\"16\"> </td>");
       // This cell and the four after it call separate table helpers for inserting a table and
       // inserting or deleting rows and columns.
       sb.Append("<td class=\"Editor_Btn\" title=\"插入表格\" onClick=\"Editor_fortable();ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/table.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"插入行\" onClick=\"Editor_InsertRow();ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/insertrow.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"删除行\" onClick=\"Editor_DeleteRow();ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/deleterow.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"插入列\" onClick=\"Editor_InsertColumn();ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/insertcolumn.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"删除列\" onClick=\"Editor_DeleteColumn();ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/deletecolumn.gif\" width=\"16\" height=\"16\"> </td>");
       // The media buttons each call their own insert function, for Flash, Windows Media and Real
       // Media in that order.
       sb.Append("<td class=\"Editor_Btn\" title=\"插入Flash\" onClick=\"Editor_forswf();ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/swf.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"插入Windows Media\" onClick=\"Editor_forwmv();ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/wmv.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"插入Real Media\" onClick=\"Editor_forrm();ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/rm.gif\" width=\"16\" height=\"16\"> </td>");
       // The two colour cells carry ids, forecolor and backcolor, so script can locate them.
       sb.Append("<td id=\"forecolor\" name=forecolor class=\"Editor_Btn\" title=\"字体颜色\" onClick=\"Editor_foreColor();\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/fgcolor.gif\" width=\"16\" height=\"16\" ></td>");
       sb.Append("<td id=\"backcolor\" class=\"Editor_Btn\" title=\"字体背景颜色\" onClick=\"Editor_backColor();ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/fbcolor.gif\" width=\"16\" height=\"16\"></td>");
       sb.Append("</tr>");
       sb.Append("</table>");
       // Third toolbar row: character styles, alignment, lists, indentation and the quote, code,
       // replace, special-character, clean-up and help tools.
       sb.Append("<table cellpadding=0 cellspacing=0 width=\"100%\" style=\"border-collapse: collapse\" bordercolor=\"#111111\">");
       sb.Append("<tr id=\"ExtToolbar2\">");
       sb.Append("<td class=\"Editor_Btn\" title=\"加粗\" onClick=\"FormatText('bold', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/bold.gif\" width=\"16\" height=\"16\"></td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"斜体\" onClick=\"FormatText('italic', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/italic.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"下划线\" onClick=\"FormatText('underline', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/underline.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"上标\" onClick=\"FormatText('superscript', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/superscript.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"下标\" onClick=\"FormatText('subscript', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/subscript.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"删除线\" onClick=\"FormatText('strikethrough', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/strikethrough.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"取消格式\" onClick=\"FormatText('RemoveFormat', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/removeFormat.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"左对齐\" name=\"Justify\" onClick=\"FormatText('justifyleft', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/aleft.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"居中\" name=\"Justify\" onClick=\"FormatText('justifycenter', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/center.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"右对齐\" name=\"Justify\" onClick=\"FormatText('justifyright', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/aright.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"编号\" onClick=\"FormatText('insertorderedlist', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/numlist.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"项目符号\" onClick=\"FormatText('insertunorderedlist', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/bullist.gif\" width=\"16\" height=\"16\"> </td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"减少缩进量\" onClick=\"FormatText('outdent', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/outdent.gif\" width=\"16\" height=\"16\"></td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"增加缩进量\" onClick=\"FormatText('indent', '');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/indent.gif\" width=\"16\" height=\"16\"></td>");
       // Passes an opening and a closing tag, so the selection is wrapped in a div with class
       // quote.
       sb.Append("<td class=\"Editor_Btn\" title=\"插入引用\" onClick=\"Editor_specialtype('<div class=quote>','</div>');ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/quote.gif\" width=\"16\" height=\"16\"></td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"插入代码\" onClick=\"Editor_code();ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/code.gif\" width=\"16\" height=\"16\"></td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"替换\" onClick=\"Editor_replace();\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/replace.gif\" width=\"16\" height=\"16\"></td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"插入特殊符号\" onClick=\"insertSpecialChar();\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/specialchar.gif\" width=\"21\" height=\"21\" ></td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"清理代码\" onClick=\"Editor_CleanCode();ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/cleancode.gif\" width=\"16\" height=\"16\"></td>");
       sb.Append("<td class=\"Editor_Btn\" title=\"帮助\" onClick=\"Editor_help();ondrag='return false;'\" onMouseOver=this.className='Editor_BtnMouseOverUp'; onMouseOut=this.className='Editor_Btn' width=\"5%\"><img class=\"Editor_Ico\" src=\""+_path+"/images/Help.gif\" width=\"16\" height=\"16\"></td>");
       sb.Append("</tr>");
       sb.Append("</table>");
       // Ends the outer row that holds all three toolbar tables.
       sb.Append("</tr>");
       sb.Append("<tr>");
       // The cell takes 100% height so the iframe below fills the space the outer table leaves
       // after the toolbars and tabs.
       sb.Append("<td height=\"100%\" id=PostiFrame>");
       // Emitted with no src, so Text reaches the page only through the hidden textarea; onblur
       // calls TransValue whenever the frame loses focus.
       sb.Append("<iframe class=\"Editor_Composition\" id=\"Editor_Composition\" marginheight=\"5\" marginwidth=\"5\" width=\"100%\" height=\"100%\" onblur=\"TransValue()\"></iframe>");
       sb.Append("</td>");
       sb.Append("</tr>");
       sb.Append("<tr>");
       sb.Append("<td>");
       sb.Append("<table cellpadding=0 cellspacing=0 border=0 width='100%'>");
       sb.Append("<tr>");
       // The cell holds a full-width space character that serves as a left spacer.
       sb.Append("<td width='10'>\u3000</td>");
       // The design tab calls Editor_setMode(1) only when Editor_bTextMode is not already 1, so
       // clicking the active tab does nothing. It starts with the Editor_TabOn class while the
       // other two tabs start Off.
       sb.Append("<td class=\"Editor_TabOn\" id=\"Editor_TabDesign\" onClick=\"if (Editor_bTextMode!=1) {Editor_setMode(1);}\" width='60' style=\"cursor: pointer;\"><img src=\""+_path+"/images/mode.design.gif\" align=\"absmiddle\" width=21 height=20>&nbsp;编辑</td>");
       sb.Append("<td style=\"width:10px\"></td>");
       // Unlike the other two tabs, preview calls Editor_View on every click with no mode check.
       sb.Append("<td class=\"Editor_TabOff\" id=\"Editor_TabView\" onClick=\"Editor_View();\" width='60' style=\"cursor: pointer;\"><img src=\""+_path+"/images/mode.view.gif\" align=\"absmiddle\" width=20 height=20>&nbsp;预览 </td>");
       sb.Append("<td style=\"width:10px\"></td>");
       // Same guard as the design tab, using mode 2.
       sb.Append("<td class=\"Editor_TabOff\" id=\"Editor_TabHtml\" onClick=\"if (Editor_bTextMode!=2) {Editor_setMode(2);}\" width='60' style=\"cursor: pointer;\"><img src=\""+_path+"/images/mode.html.gif\" align=\"absmiddle\" width=21 height=20>&nbsp;代码</td>");
       // The two links call Editor_Size with -300 and +300 to shrink and enlarge the editor.
       sb.Append("<td align='right'><a href=\"javascript:Editor_Size(-300)\">");
       sb.Append("<img src=\""+_path+"/images/minus.gif\" border='0' width=\"20\" height=\"20\"></a> <a href=\"javascript:Editor_Size(300)\">");
       sb.Append("<img src=\""+_path+"/images/plus.gif\" border='0' width=\"20\" height=\"20\"></a></td>");
       sb.Append("<td width='20'></td>");
       sb.Append("</tr>");
       sb.Append("</table>"); 
       sb.Append("</td>");
       sb.Append("</tr>");
       sb.Append("</table>");

       // Emitted after the markup, so getElementsByName finds the textarea written above. Index 0
       // takes the first element carrying that name.
       sb.Append("<script language=\"javascript\">var EditorName=document.getElementsByName(\"" + this.UniqueID + "\")[0];</script>");
       // Loaded last, after EditorName is assigned and every element with a fixed id is in the
       // page.
       sb.Append("<Script Src=\""+_path+"/main.js\"></Script>");
       

       // All of the markup is written in a single call after it has been assembled.
       output.Write(sb.ToString());
      }

      /// <summary>
      /// Replaces the base view state with the text alone. Because base.SaveViewState is not
      /// called, no base WebControl state is saved, and Width, Height and Path are not kept either.
      /// </summary>
      protected override object SaveViewState()
      {
         return _text;
      }


      /// <summary>
      /// Assumes the state is what SaveViewState returned, a string or null. The base LoadViewState
      /// is not called, matching SaveViewState.
      /// </summary>
      protected override void LoadViewState(object state)
      {
         _text = (string)state;
      }

      /// <summary>
      /// Called by the framework only after LoadPostData has returned true; it forwards to
      /// OnTextChanged with empty event data.
      /// </summary>
      public void RaisePostDataChangedEvent()
      {
         OnTextChanged(EventArgs.Empty);
      }

      /// <summary>
      /// Raises TextChanged. If no handler is attached the null check skips the call, so nothing
      /// happens.
      /// </summary>
      public void OnTextChanged(EventArgs e)
      {
         if(TextChanged!=null)
            TextChanged(this,e);
      }

      /// <summary>
      /// Compares the posted value with _text, which by now holds the view-state value, using an
      /// ordinal, case-sensitive test. For example, view state "a" and posted "b" store "b" and
      /// return true, so TextChanged fires; posted "a" returns false. A missing key yields null,
      /// which is stored and reported as a change.
      /// </summary>
      public bool LoadPostData(string postDataKey,System.Collections.Specialized.NameValueCollection postData)
      {
         string postValue=postData[postDataKey];  
         if(postValue==null||_text!=postValue)
         {
            _text = postValue;
            return true;
         }
         else
            return false;
      }

      /// <summary>
      /// Raised through OnTextChanged when a postback brings text that differs from the saved text.
      /// </summary>
      public event EventHandler TextChanged;
      /// <summary>
      /// An int converts to a pixel Unit, so this field starts at 600 pixels.
      /// </summary>
      Unit _width=600;
      /// <summary>
      /// Starts at 300 pixels.
      /// </summary>
      Unit _height=300;
      /// <summary>
      /// Null until it is set, restored from view state or loaded from posted data.
      /// </summary>
      string _text;
      /// <summary>
      /// Relative resource directory used as the prefix in every URL that Render builds.
      /// </summary>
      string _path="dxtb";
    }
}
