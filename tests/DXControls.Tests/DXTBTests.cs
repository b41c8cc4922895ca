/*
 * xUnit tests for the DXTB editor control. They cover three things: the rendered markup, how
 * post-back data is detected as a change, and carrying Text across instances through view state.
 * Rendering is checked by matching substrings of the markup that RenderControl writes into a
 * string.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace DXControls.Tests
{
   public class DXTBTests
   {
      static string Render(DXTB editor)
      {
         var text = new StringWriter();
         editor.RenderControl(new HtmlTextWriter(text));
         return text.ToString();
      }

      [Fact]
      public void RenderTakesResourcesFromPathSizeFromUnitsAndEncodesText()
      {
         var editor = new DXTB { ID = "ed", Text = "a</textarea><b>" };
         string html = Render(editor);
         // Replacing "Src" with "src" lets the check pass whichever case the attribute name is
         // written in; dxtb/ is the default resource folder.
         Assert.Contains("src=\"dxtb/editor.js\"", html.Replace("Src", "src"));
         // Width and Height are not set here, so 600px by 300px are the defaults.
         Assert.Contains("width=\"600px\" height=\"300px\"", html);
         // The textarea is named after the ID and its text is HTML-encoded, so a closing tag
         // inside Text cannot end the element early.
         Assert.Contains("name=\"ed\">a&lt;/textarea&gt;&lt;b&gt;</textarea>", html);
         Assert.Contains("document.getElementsByName(\"ed\")[0]", html);

         editor.Path = "/res/editor";
         editor.Width = Unit.Percentage(100);
         html = Render(editor);
         // Once Path is set, no markup refers to the default folder.
         Assert.DoesNotContain("dxtb/", html);
         Assert.Contains("href=\"/res/editor/editor.css\"", html);
         Assert.Contains("src=\"/res/editor/images/bold.gif\"", html);
         Assert.Contains("width=\"100%\"", html);
      }

      [Fact]
      public void PostBackReportsAChangeOnlyWhenThePostedTextDiffers()
      {
         var editor = new DXTB { ID = "ed", Text = "<p>x</p>" };
         int changed = 0;
         editor.TextChanged += (s, e) => changed++;

         Assert.False(editor.LoadPostData("ed", new NameValueCollection { { "ed", "<p>x</p>" } }));
         Assert.Equal(0, changed);

         Assert.True(editor.LoadPostData("ed", new NameValueCollection { { "ed", "<p>y</p>" } }));
         Assert.Equal("<p>y</p>", editor.Text);
         // TextChanged fires from RaisePostDataChangedEvent, not from LoadPostData.
         editor.RaisePostDataChangedEvent();
         Assert.Equal(1, changed);

         // A post with no entry for the key still counts as a change and leaves Text null.
         Assert.True(editor.LoadPostData("ed", new NameValueCollection()));
         Assert.Null(editor.Text);
      }

      // SaveViewState and LoadViewState are protected; the page calls them through the control.
      class PageSide : DXTB
      {
         public object SaveState() { return SaveViewState(); }
         public void LoadState(object state) { LoadViewState(state); }
      }

      [Fact]
      public void ViewStateCarriesTextToAFreshControl()
      {
         // The state goes to a separate instance, so Text can only arrive through view state.
         object state = new PageSide { Text = "<p>saved</p>" }.SaveState();
         var fresh = new PageSide();
         fresh.LoadState(state);
         Assert.Equal("<p>saved</p>", fresh.Text);
      }
   }
}
