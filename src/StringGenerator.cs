using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace Talnoren
{
    /// <summary>
    /// Lists the sent files, as text for the preview or as HTML links for the mail. At most
    /// maxLinkToPrint files are listed; 0 lists them all.
    /// </summary>
    public class StringGenerator
    {
        public int maxLinkToPrint;
        public string uploadLink;

        private readonly List<KeyValuePair<string, string>> links = new List<KeyValuePair<string, string>>();

        public void Reset()
        {
            // maxLinkToPrint is kept across Reset.
            links.Clear();
            uploadLink = "";
        }

        public void AddLink(string __url, string __name)
        {
            links.Add(new KeyValuePair<string, string>(__url, __name));
        }

        public string GenerateString()
        {
            StringBuilder builder = new StringBuilder();
            // Each name starts on a new line after "- ", so a non-empty result begins with a
            // newline; no links gives "".
            foreach (KeyValuePair<string, string> link in PrintedLinks())
                builder.Append("\n- ").Append(link.Value);
            return builder.ToString();
        }

        public string GenerateHtml()
        {
            StringBuilder builder = new StringBuilder();
            // The URL is attribute-encoded and the name HTML-encoded, so quotes or '<' in either
            // cannot break the markup. No links gives "<p></p>".
            foreach (KeyValuePair<string, string> link in PrintedLinks())
                builder.Append("<a href=\"").Append(HttpUtility.HtmlAttributeEncode(link.Key)).Append("\">")
                       .Append(HttpUtility.HtmlEncode(link.Value)).Append("</a><br>");
            return getHtmlParagraph(builder.ToString());
        }

        public static string getHtmlParagraph(string __content)
        {
            return "<p>" + __content + "</p>";
        }

        private IEnumerable<KeyValuePair<string, string>> PrintedLinks()
        {
            // A negative limit also lists every file.
            return maxLinkToPrint > 0 ? links.Take(maxLinkToPrint) : links;
        }
    }
}
