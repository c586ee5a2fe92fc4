/*
 * Checks the list view page: every item in the server file gets a row with its value and quality,
 * a timer postback shows changed values in a single rebuilt table, and a missing or empty server
 * file gives an error text instead of the table.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class ListViewTests
{
    private readonly Site m_site;

    public ListViewTests(Site site)
    {
        m_site = site;
        m_site.Reset();
    }

    private static Match Row(String html, String itemName)
    {
        // Group 1 is the red style (empty when absent), and groups 2 and 3 are the value and
        // quality cells; the name is escaped because item names hold dots and spaces.
        return Regex.Match(html, "<tr( style=\"color:Red;\")?>\\s*<td>" + Regex.Escape(itemName) + "</td><td>([^<]*)</td><td>([^<]*)</td>");
    }

    [Fact]
    public void ListsEveryItemWithValueAndQualityAndReloadsOnTimerTick()
    {
        String html = m_site.Get("opc_list_view.aspx");

        Assert.Contains("<th>Item</th><th>Value</th><th>Quality</th>", html);
        foreach (String name in System.Xml.Linq.XDocument.Load(m_site.ServerFile).Root.Elements("item").Select(e => (String)e.Attribute("name")))
        {
            Assert.True(Row(html, name).Success, name);
        }
        Match level = Row(html, "Process.Tank.Level");
        Assert.Equal(new[] { "", "42.5", "Good" }, new[] { level.Groups[1].Value, level.Groups[2].Value, level.Groups[3].Value });
        Match temperature = Row(html, "Process.Tank.Temperature");
        // The shipped Temperature item has Bad quality and is expected as a red row with an empty
        // value.
        Assert.Equal(new[] { " style=\"color:Red;\"", "", "Bad" }, new[] { temperature.Groups[1].Value, temperature.Groups[2].Value, temperature.Groups[3].Value });

        m_site.SetItem("Process.Tank.Level", "7.25");
        m_site.SetItem("System.Status.PlcLastErrorDescription", "Overflow in <Block1>");
        html = m_site.Post("opc_list_view.aspx", html, "__EVENTTARGET", "Timer1", "__EVENTARGUMENT", "");

        Assert.Equal("7.25", Row(html, "Process.Tank.Level").Groups[2].Value);
        Assert.Equal("Overflow in &lt;Block1&gt;", Row(html, "System.Status.PlcLastErrorDescription").Groups[2].Value);
        // One header after the tick shows that the postback rebuilt the table rather than adding a
        // second one.
        Assert.Single(Regex.Matches(html, "<th>Item</th>"));
    }

    [Fact]
    public void ShowsAnErrorWhenTheServerIsNotConnectedOrHasNoItems()
    {
        // Without the file, Connect finds nothing, so the page reports the server URL as not
        // connected.
        File.Delete(m_site.ServerFile);
        String html = m_site.Get("opc_list_view.aspx");

        Assert.Equal("Selected OPC Server '../stubs/opc_server.xml' is not connected!", Site.Input(html, "ErrorTextBox"));
        Assert.DoesNotContain("<table id=\"Table1\"", html);

        // A file with no item elements connects but has nothing to list.
        File.WriteAllText(m_site.ServerFile, "<items />");
        html = m_site.Get("opc_list_view.aspx");

        Assert.Equal("There are no OPC items available.", Site.Input(html, "ErrorTextBox"));
        Assert.DoesNotContain("<table id=\"Table1\"", html);
    }
}
