using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Xunit;

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site>
{
}

/// <summary>
/// The built site, stubs/ and start.sh copied into a temporary folder and served there on a port
/// of its own; tests arrange the server's state by editing that copy of opc_server.xml.
/// </summary>
public class Site : IDisposable
{
    private readonly String m_root = Path.Combine(Path.GetTempPath(), "opc-site-" + Guid.NewGuid().ToString("N"));
    private readonly String m_original;
    private readonly Process m_process;
    private readonly HttpClient m_client = new HttpClient { Timeout = TimeSpan.FromSeconds(120) };

    public Site()
    {
        String repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "start.sh")))
        {
            repo = Path.GetDirectoryName(repo);
        }
        Copy(Path.Combine(repo, "src"), Path.Combine(m_root, "src"));
        Copy(Path.Combine(repo, "stubs"), Path.Combine(m_root, "stubs"));
        File.Copy(Path.Combine(repo, "start.sh"), Path.Combine(m_root, "start.sh"));
        m_original = File.ReadAllText(ServerFile);

        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Int32 port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        m_client.BaseAddress = new Uri("http://127.0.0.1:" + port + "/");

        ProcessStartInfo start = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = m_root };
        start.Environment["PORT"] = port.ToString();
        m_process = Process.Start(start);
        for (Int32 i = 0; i < 240 && !Answers(); i++)
        {
            Thread.Sleep(500);
        }
    }

    public String ServerFile
    {
        get { return Path.Combine(m_root, "stubs", "opc_server.xml"); }
    }

    /// <summary>Puts back the shipped opc_server.xml.</summary>
    public void Reset()
    {
        File.WriteAllText(ServerFile, m_original);
    }

    public XElement Item(String name)
    {
        return Item(XDocument.Load(ServerFile), name);
    }

    public void SetItem(String name, String value)
    {
        XDocument document = XDocument.Load(ServerFile);
        Item(document, name).Value = value;
        document.Save(ServerFile);
    }

    private static XElement Item(XDocument document, String name)
    {
        return document.Root.Elements("item").Single(e => (String)e.Attribute("name") == name);
    }

    public String Get(String page)
    {
        return m_client.GetStringAsync(page).Result;
    }

    /// <summary>
    /// Posts the form of a page as the browser would: every hidden, text and enabled field,
    /// and the given pairs (an event target and argument, or the clicked button).
    /// </summary>
    public String Post(String page, String html, params String[] pairs)
    {
        Dictionary<String, String> form = new Dictionary<String, String>();
        foreach (Match input in Regex.Matches(html, "<input [^>]*>"))
        {
            String tag = input.Value;
            if (!tag.Contains("type=\"submit\"") && !tag.Contains("disabled"))
            {
                form[Attribute(tag, "name")] = WebUtility.HtmlDecode(Attribute(tag, "value") ?? "");
            }
        }
        for (Int32 i = 0; i < pairs.Length; i += 2)
        {
            form[pairs[i]] = pairs[i + 1];
        }
        return m_client.PostAsync(page, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
    }

    /// <summary>The text of an input of the page, null when the page does not render it.</summary>
    public static String Input(String html, String name)
    {
        String tag = InputTag(html, name);
        return tag != "" ? WebUtility.HtmlDecode(Attribute(tag, "value") ?? "") : null;
    }

    /// <summary>The whole tag of an input of the page, empty when the page does not render it.</summary>
    public static String InputTag(String html, String name)
    {
        return Regex.Match(html, "<input [^>]*name=\"" + name + "\"[^>]*>").Value;
    }

    public static String Attribute(String tag, String name)
    {
        Match value = Regex.Match(tag, " " + name + "=\"([^\"]*)\"");
        return value.Success ? value.Groups[1].Value : null;
    }

    public void Dispose()
    {
        m_process.Kill(true);
        m_process.WaitForExit();
        Directory.Delete(m_root, true);
    }

    private Boolean Answers()
    {
        try
        {
            return m_client.GetAsync("opc_list_view.aspx").Result.IsSuccessStatusCode;
        }
        catch (AggregateException)
        {
            return false;
        }
    }

    private static void Copy(String from, String to)
    {
        foreach (String directory in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
        {
            Directory.CreateDirectory(directory.Replace(from, to));
        }
        Directory.CreateDirectory(to);
        foreach (String file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            File.Copy(file, file.Replace(from, to));
        }
    }
}
