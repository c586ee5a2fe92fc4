/*
 * Exercises the diagnostics page against the shared site: each test restores the shipped server
 * file, changes single items in it with SetItem or by posting buttons, then reads the page back
 * and checks label texts and which buttons are rendered. The "site" collection shares one Site
 * instance, and xUnit runs the tests of a collection one at a time, so they can all edit one
 * server file.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class DiagnosticsTests
{
    private readonly Site m_site;

    public DiagnosticsTests(Site site)
    {
        m_site = site;
        // The server file is shared by every test class of the collection, and earlier tests write
        // to it, so each test starts from the shipped copy.
        m_site.Reset();
    }

    private static String Label(String html, String id)
    {
        // The id is placed into the pattern unescaped; the result is null when no span with that
        // id is rendered, which the check on sysVarPlcLogsFULL relies on.
        Match label = Regex.Match(html, "<span id=\"" + id + "\"[^>]*>([^<]*)</span>");
        return label.Success ? label.Groups[1].Value : null;
    }

    private static Boolean HasButton(String html, String name)
    {
        // A button counts as present when any tag carries its name attribute, so this tells
        // whether the page rendered it at all.
        return html.Contains("name=\"" + name + "\"");
    }

    [Fact]
    public void ShowsTheStatusItemsByThePageRules()
    {
        String html = m_site.Get("system_diagnostics.aspx");

        // These first expectations rest on the values in the shipped opc_server.xml.
        Assert.Equal("Soft PLC is running", Label(html, "sysVariablePlcStatus"));
        Assert.True(HasButton(html, "btnStopOpcServer") && !HasButton(html, "btnStartOpcServer"));
        Assert.Equal("", Label(html, "sysVariablePlcStopReason"));
        Assert.Equal("123456", Label(html, "sysVariablePlcPeriodCounter"));
        Assert.Null(Label(html, "sysVarPlcLogsFULL"));
        Assert.Equal("Stopped", Label(html, "sysVariableTraceLog"));
        Assert.True(HasButton(html, "btnStartTraceLogging") && !HasButton(html, "btnStopTraceLogging"));
        Assert.Equal("Stopped", Label(html, "sysVariableTimeLog"));

        // With PlcStatus set to 0, the page is expected to show the stopped text and swap the stop
        // button for the start button.
        m_site.SetItem("System.Status.PlcStatus", "0");
        m_site.SetItem("System.Status.Used Space.PlcLogsFULL", "True");
        m_site.SetItem("System.Control.TraceLog", "True");
        m_site.SetItem("System.Control.TimeLog", "True");
        // The angle brackets check that the page HTML-encodes the description, as the later
        // assertion on &lt;Block1&gt; expects.
        m_site.SetItem("System.Status.PlcLastErrorDescription", "Overflow in <Block1>");
        html = m_site.Get("system_diagnostics.aspx");

        Assert.Equal("SOFT PLC is stopped", Label(html, "sysVariablePlcStatus"));
        Assert.True(HasButton(html, "btnStartOpcServer") && !HasButton(html, "btnStopOpcServer"));
        Assert.NotNull(Label(html, "sysVarPlcLogsFULL"));
        Assert.Equal("Started", Label(html, "sysVariableTraceLog"));
        Assert.True(HasButton(html, "btnStopTraceLogging") && !HasButton(html, "btnStartTraceLogging"));
        Assert.Equal("Started", Label(html, "sysVariableTimeLog"));
        Assert.True(HasButton(html, "btnStopTimeLogging") && !HasButton(html, "btnStartTimeLogging"));
        Assert.Equal("Overflow in &lt;Block1&gt;", Label(html, "sysVariablePlcLastErrorDescription"));

        // Each pair is a PlcStopReason value and the label expected for it; 7 has no text of its
        // own and falls back to "Unknown reason".
        String[][] reasons =
        {
            new[] { "1", "Stop reason of soft PLC: manual stop" },
            new[] { "2", "Stop reason of soft PLC: power failure" },
            new[] { "7", "Unknown reason" }
        };
        foreach (String[] reason in reasons)
        {
            m_site.SetItem("System.Status.PlcStopReason", reason[0]);
            Assert.Equal(reason[1], Label(m_site.Get("system_diagnostics.aspx"), "sysVariablePlcStopReason"));
        }
    }

    [Fact]
    public void ButtonsWriteTheCommandsAndTheNextReadShowsTheNewState()
    {
        String html = m_site.Get("system_diagnostics.aspx");
        // Post sends the scraped form plus the clicked button's name and value; the click is
        // checked only through the item it writes in the server file.
        m_site.Post("system_diagnostics.aspx", html, "btnStopOpcServer", "Stop soft PLC");
        Assert.Equal("True", m_site.Item("System.Status.PlcStop").Value);

        // The page is fetched again after PlcStatus changes, so the posted form comes from a page
        // that renders the start button.
        m_site.SetItem("System.Status.PlcStatus", "0");
        html = m_site.Get("system_diagnostics.aspx");
        m_site.Post("system_diagnostics.aspx", html, "btnStartOpcServer", "Start soft PLC");
        Assert.Equal("True", m_site.Item("System.Status.PlcRestart").Value);

        // The same start, tick, stop, tick cycle runs for trace and then time logging, each post
        // feeding the returned page into the next one.
        foreach (String item in new[] { "Trace", "Time" })
        {
            html = m_site.Post("system_diagnostics.aspx", html, "btnStart" + item + "Logging", "Start");
            Assert.Equal("True", m_site.Item("System.Control." + item + "Log").Value);

            // Posting Timer1 as the event target imitates the timer's postback, which rereads the
            // items so the label shows the value just written.
            html = m_site.Post("system_diagnostics.aspx", html, "__EVENTTARGET", "Timer1", "__EVENTARGUMENT", "");
            Assert.Equal("Started", Label(html, "sysVariable" + item + "Log"));

            html = m_site.Post("system_diagnostics.aspx", html, "btnStop" + item + "Logging", "Stop");
            Assert.Equal("False", m_site.Item("System.Control." + item + "Log").Value);

            html = m_site.Post("system_diagnostics.aspx", html, "__EVENTTARGET", "Timer1", "__EVENTARGUMENT", "");
            Assert.Equal("Stopped", Label(html, "sysVariable" + item + "Log"));
        }
    }
}
