/*
 * Checks the tree page: nodes are selected by posting the tree's own postback argument, then the
 * item fields, read-only handling, writes through Button1, a failed write, and names with special
 * characters are checked.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

[Collection("site")]
public class TreeTests
{
    private const String Level = "Process.Tank.Level";

    private readonly Site m_site;

    public TreeTests(Site site)
    {
        m_site = site;
        m_site.Reset();
    }

    // A click on the tree node with this text, as its link posts it back
    private String Select(String html, String nodeText)
    {
        // The link's argument is "sel|" plus digits and underscores, with quotes encoded as &#39;;
        // the node text is matched unescaped, and when nothing matches the posted argument is
        // empty.
        String argument = Regex.Match(html, "__doPostBack\\(&#39;TreeView1&#39;,&#39;(sel\\|[0-9_]+)&#39;\\)\">" + nodeText + "<").Groups[1].Value;
        return m_site.Post("opc_tree.aspx", html, "__EVENTTARGET", "TreeView1", "__EVENTARGUMENT", argument);
    }

    [Fact]
    public void FirstClickOnAWritableLeafShowsTheItemAndWritesItsNewValue()
    {
        String html = Select(m_site.Get("opc_tree.aspx"), "Level");

        // Input gives null when ErrorTextBox is not rendered at all, so null means no error is
        // shown.
        Assert.Null(Site.Input(html, "ErrorTextBox"));
        Assert.Equal(Level, Site.Input(html, "item_name"));
        Assert.Equal("Good", Site.Input(html, "quality"));
        Assert.NotEmpty(Site.Input(html, "timestamp"));
        Assert.Equal("42.5", Site.Input(html, "item_value"));
        Assert.Equal("System.Double", Site.Input(html, "data_type"));
        Assert.Equal("readWritable", Site.Input(html, "access_right"));
        Assert.NotNull(Site.Input(html, "Button1"));

        // The given item_value replaces the scraped field value, and the Button1 pair stands for
        // the click on Write.
        html = m_site.Post("opc_tree.aspx", html, "item_value", "12.5", "Button1", "Write");

        Assert.Null(Site.Input(html, "ErrorTextBox"));
        Assert.Equal("12.5", m_site.Item(Level).Value);
    }

    [Fact]
    public void AReadableItemIsReadOnlyAndABranchClearsTheFields()
    {
        String html = Select(m_site.Get("opc_tree.aspx"), "Capacity");

        Assert.Equal("100", Site.Input(html, "item_value"));
        // An item whose access is "readable" is expected to get a readonly value field and no
        // write button.
        Assert.Contains("readonly", Site.InputTag(html, "item_value"));
        Assert.Null(Site.Input(html, "Button1"));

        // The branch is selected from the page just returned, so the posted view state matches the
        // tree as it now is.
        html = Select(html, "Tank");

        Assert.Equal("", Site.Input(html, "item_name"));
        Assert.Contains("disabled", Site.InputTag(html, "item_value"));
        Assert.Null(Site.Input(html, "Button1"));
    }

    [Fact]
    public void AValueThatDoesNotConvertShowsTheWriteErrorAndKeepsTheItem()
    {
        String html = Select(m_site.Get("opc_tree.aspx"), "Level");
        // "abc" cannot become a System.Double, so the error is expected and the file keeps 42.5.
        html = m_site.Post("opc_tree.aspx", html, "item_value", "abc", "Button1", "Write");

        Assert.StartsWith("Error by writting the new value for OPC item!", Site.Input(html, "ErrorTextBox"));
        Assert.Equal("42.5", m_site.Item(Level).Value);
    }

    [Fact]
    public void ANodeShowsItsBrowseNameAsTextAndReadsTheItemByItsOwnName()
    {
        XDocument document = XDocument.Load(m_site.ServerFile);
        // The added name holds angle brackets, spaces and a slash, so the Pump node's text must be
        // HTML-encoded and the leaf "Flow m3/h" must still read its item by the full name, giving
        // 3.5.
        document.Root.Add(new XElement("item", new XAttribute("name", "Process.Pump <P1>.Flow m3/h"), new XAttribute("type", "System.Double"),
            new XAttribute("access", "readable"), new XAttribute("quality", "Good"), "3.5"));
        document.Save(m_site.ServerFile);

        String html = m_site.Get("opc_tree.aspx");
        Assert.Contains(">Pump &lt;P1&gt;</a>", html);

        html = Select(html, "Flow m3/h");
        Assert.Equal("3.5", Site.Input(html, "item_value"));
    }
}
