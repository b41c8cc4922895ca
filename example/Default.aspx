<%@ Page Language="C#" ValidateRequest="false" %>
<%@ Register Assembly="DXControls" Namespace="DXControls" TagPrefix="dx" %>
<script runat="server">
void Page_Load(object sender, EventArgs e)
{
   if (!IsPostBack)
      Editor.Text = "<p>欢迎使用 <b>DXTB</b> 编辑器。</p>";
}

void Editor_TextChanged(object sender, EventArgs e)
{
   Posted.Text = Server.HtmlEncode(Editor.Text);
}
</script>
<html>
<head><meta charset="utf-8"><title>DXTB 示例</title></head>
<body>
<form runat="server">
<dx:DXTB ID="Editor" runat="server" OnTextChanged="Editor_TextChanged" />
<p><asp:Button ID="Submit" runat="server" Text="提交" /></p>
<p>提交的内容：<asp:Label ID="Posted" runat="server" EnableViewState="false" /></p>
</form>
</body>
</html>
