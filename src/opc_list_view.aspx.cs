/*
 * Lists the leaf items of the OPC server kept in application state as table rows and refreshes
 * them on a timer. Page_Load checks that the server exists and is connected. LoadData then walks
 * the address space from the root, with BrowseChildNodes recursing into branches, and collects
 * leaf items into monitorItems. ReadAllValues reads that list in one call and appends one row per
 * result, after which the timer is re-enabled so each tick repeats the whole browse and read.
 * Failures go through ShowErrorMessage, which hides the table and stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Web.Configuration;
using Opc;
using Opc.Da;

public partial class opc_list_view : System.Web.UI.Page
{
    /// <summary>
    /// Default browse filters, reused for the root browse and for every recursive child browse.
    /// </summary>
    private Opc.Da.BrowseFilters m_filters = new Opc.Da.BrowseFilters();
    /// <summary>
    /// Items collected during one browse pass. The list is cleared at the start of each LoadData so
    /// a refresh does not repeat items from an earlier pass, and a new page instance is created for
    /// each request anyway.
    /// </summary>
    private List<Opc.Da.Item> monitorItems = new List<Opc.Da.Item>();

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // The server object sits in application state and is shared across sessions; a missing
            // entry gives null here and the not-found message.
            OpcDbGateway.GatewayOPCServer server = (OpcDbGateway.GatewayOPCServer)Application["opc_server"];
            if (server != null)
            {
                if (server.ReconnectIfNeeded() == true)
                {  
                    //Always reload the data once the page has been loaded
                    Timer1.Enabled  = false;
                    // The interval comes from the timer_interval app setting, in milliseconds;
                    // text that is not an integer throws and lands in the catch below, which keeps
                    // the timer off.
                    Timer1.Interval = System.Convert.ToInt32(WebConfigurationManager.AppSettings["timer_interval"]);
                    LoadData();
                }
                else
                {
                    ShowErrorMessage(String.Format("Selected OPC Server '{0}' is not connected!", server.Name));
                }
            }
            else
            {
                ShowErrorMessage("Selected OPC server is not found!");
            }

        }
        catch (Exception ex)
        {
            Timer1.Enabled = false;
            ShowErrorMessage(String.Format("Error by browsing OPC Server! Internal error: {0}", ex.Message));
        }
    }

    /// <summary>
    /// Swaps the table for the error text box and asks the panel to refresh. The timer is stopped,
    /// so after an error the page stops refreshing until Page_Load and LoadData run again.
    /// </summary>
    protected void ShowErrorMessage(String errorText)
    {
        ErrorUpdatePanel.Visible      = true;
        Timer1.Enabled                = false;
        Table1.Visible                = false;
        ErrorTextBox.Text             = errorText;
        ErrorUpdatePanel.Update();
    }

    /// <summary>
    /// Rebuilds the table on each call: clears old rows, re-browses the whole address space and
    /// re-reads every value. The timer is off while this runs and is switched on only when the root
    /// browse returns elements, so a tick does not fire in the middle of a reload. Returns true on
    /// every path.
    /// </summary>
    protected bool LoadData()
    {
        try
        {
            ErrorUpdatePanel.Visible      = false;
            Table1.Visible                = true;
            Timer1.Enabled                = false;
            
            // Remove previous rows
            while (Table1.Rows.Count > 1)
            {
                // Removing at index 1 repeatedly keeps the first row of the table, which is not
                // built here, and drops all value rows from the previous pass.
                Table1.Rows.RemoveAt(1);
            }

            OpcDbGateway.GatewayOPCServer server = (OpcDbGateway.GatewayOPCServer)Application["opc_server"];

            Opc.Da.BrowsePosition position = null;
            
            // A null identifier browses from the root of the server's address space. The
            // continuation position is ignored, so only the elements returned by this single call
            // are used.
            Opc.Da.BrowseElement[] elements = server.Browse(
                null, 
                m_filters, 
                out position); 
            
            monitorItems.Clear();

            if (elements != null)
            {                
                Opc.Da.Item item;

                foreach (Opc.Da.BrowseElement element in elements)
                {
                    // A branch is descended into but is not itself added, even if it is also
                    // flagged as an item; only leaf elements flagged as items are monitored.
                    if (element.HasChildren)
                    {
                        BrowseChildNodes(server, element);
                    }
                    else if (element.IsItem)
                    {
                        item = new Opc.Da.Item();
                        item.ItemName = element.ItemName;
                        item.ItemPath = element.ItemPath;                        
                        monitorItems.Add(item);
                    }
                }

                // All collected items are read once, after the full recursive walk has finished.
                ReadAllValues(server);
                Timer1.Enabled = true;
            }
            else
            {
                ShowErrorMessage("There are no OPC items available.");
            }
        }
        catch (Exception ex)
        {
            ShowErrorMessage(String.Format("Error by browsing OPC Server! Internal error: {0}", ex.Message));
        }

        return true;
    }

    protected bool BrowseChildNodes(Opc.Da.Server server, Opc.Da.BrowseElement parent)
    {
        try
        {
            Opc.Da.BrowsePosition position = null;

            Opc.ItemIdentifier itemId = new Opc.ItemIdentifier(parent.ItemPath, parent.ItemName);

            Opc.Da.BrowseElement[] elements = server.Browse(
                itemId,
                m_filters,
                out position);

            if (elements != null)
            {                
                Opc.Da.Item item;

                foreach (Opc.Da.BrowseElement element in elements)
                {
                    if (element.HasChildren)
                    {
                        BrowseChildNodes(server, element);
                    }
                    else if (element.IsItem)
                    {
                        item = new Opc.Da.Item();
                        item.ItemName = element.ItemName;
                        item.ItemPath = element.ItemPath;
                        monitorItems.Add(item);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ShowErrorMessage(String.Format("Error by browsing OPC Server! Internal error: {0}", ex.Message));
        }
        return true;
    }

    protected bool ReadAllValues(Opc.Da.Server server)
    {
        try
        {
            // Copies the list into the array form that Read takes.
            Opc.Da.Item[] items = new Opc.Da.Item[monitorItems.Count];
            for (int i = 0; i < monitorItems.Count; i++)
            {
                items[i] = monitorItems[i];
            }
            // One Read call covers all items. Results are handled in the returned order, and a
            // null entry is skipped so it adds no row.
            Opc.Da.ItemValueResult[] results = server.Read(items);

            foreach (Opc.Da.ItemValue value in results)
            {
                if (value != null)
                {
                    TableRow tableRow = new TableRow();
                    
                    // ItemName
                    TableCell tableCellName = new TableCell();
                    // Name and value are HTML-encoded because they come from the server and end up
                    // in cell markup; the quality text is written as is.
                    tableCellName.Text = Server.HtmlEncode(value.ItemName);
                    
                    // Value
                    TableCell tableCellValue = new TableCell();
                    
                    // Quality
                    TableCell tableCellQuality = new TableCell();

                    // Only a quality equal to Good shows its value. Any other quality leaves the
                    // value cell blank and colours the whole row red, so a bad item appears as
                    // name, empty cell, quality text in red.
                    if (value.Quality == Opc.Da.Quality.Good)
                    {
                        // A Good result whose Value is null throws here, which ends the loop and
                        // shows the read error instead of the table.
                        tableCellValue.Text   = Server.HtmlEncode(value.Value.ToString());
                        tableCellQuality.Text = value.Quality.ToString();
                    }
                    else
                    {
                        tableCellValue.Text   = String.Empty;
                        tableCellQuality.Text = value.Quality.ToString();
                        tableRow.ForeColor = System.Drawing.Color.Red;
                    }

                    tableRow.Cells.Add(tableCellName);
                    tableRow.Cells.Add(tableCellValue);
                    tableRow.Cells.Add(tableCellQuality);
            
                    Table1.Rows.Add(tableRow);
                }
            }
        }
        catch (Exception ex)
        {
            ShowErrorMessage(String.Format("Error by reading OPC item!. Internal error: {0}", ex.Message));
        }
        return true;
    }

    /// <summary>
    /// Each tick repeats the full browse and read; LoadData turns the timer back on at its end.
    /// </summary>
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        LoadData();
    }
}
