/*
 * Shows a live status panel for a soft PLC reached through an OPC DA gateway server kept in
 * application state, and lets the user start or stop the controller and switch two logging modes
 * on or off. Every page load and every tick of Timer1 builds a list of twenty-two item IDs from
 * Constants and reads them all in one call to GatewayOPCServer.Read. Each good-quality result then
 * sets a label's text, a warning's visibility, or which button of a start/stop pair is shown. The
 * button handlers each write one boolean item and do not update the page themselves. ASP.NET runs
 * Page_Load before a click handler, so the page returned after a click shows values read before
 * the write, and the change appears on the next load or tick.
 */
using System;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Principal;
using Opc;
using Opc.Da;
using System.Windows.Forms;
using System.Web.Configuration;
using System.Web.SessionState;
using OpcDbGateway;

public partial class system_diagnostics : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Load the page or its event 
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        
        // Convert.ToInt32 returns 0 when the timer_interval setting is missing, because the
        // AppSettings indexer gives null. It throws a FormatException when the text is not a whole
        // number: for example "5000" gives 5000, while "5s" fails the whole request.
        Timer1.Interval = System.Convert.ToInt32(WebConfigurationManager.AppSettings["timer_interval"]);

        // The read runs on every request, first visit and postback alike, so a timer tick reads
        // the server twice: once here and again in Timer1_Tick.
        ReadAllOpcItems();
    }

    // timer event
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        // Repeats the read that Page_Load already did for this postback, so each control ends up
        // showing the later of the two results.
        ReadAllOpcItems();                
    }

    // start soft PLC
    protected void btnStartOpcServer_Click(object sender, EventArgs e)
    {
        // Only sends the command. Button visibility for this response was already set by the read
        // in Page_Load, before the write happened.
        StartSoftPLC();
    }

    // stop soft PLC
    protected void btnStopOpcServer_Click(object sender, EventArgs e)
    {
        // Sends the stop command only; the Start button appears after a later read reports
        // PlcStatus as anything other than "1".
        StopSoftPLC();
    }

    /// <summary>
    /// Writes true to the TraceLog item. The Started/Stopped text and buttons change only on the
    /// next read, because this handler does not read again.
    /// </summary>
    protected void btnStartTraceLogging_Click(object sender, EventArgs e)
    {
        ProcessTraceLogging(true);
    }
    
    /// <summary>
    /// Writes false to the same TraceLog item that ReadAllOpcItems reads back to decide which
    /// logging button to show.
    /// </summary>
    protected void btnStopTraceLogging_Click(object sender, EventArgs e)
    {
        ProcessTraceLogging(false);
    }

    /// <summary>
    /// Writes true to the TimeLog item; as with trace logging, the display updates only on a later
    /// read.
    /// </summary>
    protected void btnStartTimeLogging_Click(object sender, EventArgs e)
    {
        ProcessTimeLogging(true);
    }

    /// <summary>
    /// Writes false to TimeLog, which ReadAllOpcItems then shows as "Stopped" once it reads the
    /// value back.
    /// </summary>
    protected void btnStopTimeLogging_Click(object sender, EventArgs e)
    {
        ProcessTimeLogging(false);
    }

    /// <summary>
    /// read the values of the system status 
    /// </summary>
    protected Boolean ReadAllOpcItems()
    {
        // Builds the request, reads every item in one server call, then updates the controls. It
        // returns true whatever the read produced, so the result tells a caller nothing. The
        // server object comes from application state and is shared by all requests. If it was
        // never stored there, the cast yields null and the Read call throws a
        // NullReferenceException.
        Item item = null;

        // OpcDbGateway.GatewayOPCServer
        GatewayOPCServer opcServer = (GatewayOPCServer)Application["opc_server"];

        // Create item objects and set the item names.(system status)
        List<Item> itemList = new List<Item>();
        // CreateNewOpcItem always returns true, so each of the twenty-two checks below adds its
        // item and the list always holds all of them, in this order. A new status item needs both
        // an entry here and a matching case in the switch further down; without the case, its
        // result is read but ignored.
        if (CreateNewOpcItem(Constants.PlcStatus, out item))
        {
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.PlcStopReason, out item))
        {
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.PlcLastErrorDescription, out item))
        {
            itemList.Add(item);
        }

        item = null;
        // PlcPeriodCounter, PlcPeriodMeasured and the four PlcCycle items live under the "PLC
        // Cycle" folder of the item IDs. PlcPeriod, added next, is under System.Control instead.
        if (CreateNewOpcItem(Constants.PlcPeriodCounter, out item))
        {            
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.PlcPeriod, out item))
        {
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.PlcPeriodMeasured, out item))
        {
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.PlcCycleMax, out item))
        {
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.PlcCycleMin, out item))
        {            
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.PlcCycleLimitCounter, out item))
        {
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.PlcCycleLimitPercent, out item))
        {
            itemList.Add(item);
        }

        item = null;
        // The two queue sizes are shown as their raw ToString text, for example a value 12 becomes
        // "12".
        if (CreateNewOpcItem(Constants.SyncQueueSize, out item))
        {
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.AsyncQueueSize, out item))
        {
            itemList.Add(item);
        }

        item = null;
        // Used-space items come in pairs: a number shown as text, and a FULL flag that only
        // switches a warning's visibility.
        if (CreateNewOpcItem(Constants.PlcUsedLogsSpace, out item))
        {
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.PlcLogsFULL, out item))
        {
            itemList.Add(item);
        }
        
        item = null;
        if (CreateNewOpcItem(Constants.PlcUsedReportsSpace, out item))
        {
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.PlcReportsFULL, out item))
        {
            itemList.Add(item);
        }

        item = null;
        // If these time values arrive as DateTime, ToString formats them with the current culture
        // of the request thread, so the shown format can differ between servers.
        if (CreateNewOpcItem(Constants.LocalTime, out item))
        {
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.PlcSystemTime, out item))
        {
            itemList.Add(item);
        }
        
        item = null;
        if (CreateNewOpcItem(Constants.PlcAvailVirtualMemory, out item))
        {
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.PlcVirtualMemoryLOW, out item))
        {
            itemList.Add(item);
        }

        item = null;
        // TraceLog and TimeLog are the same IDs that ProcessTraceLogging and ProcessTimeLogging
        // write, so the page reads back the state it sets.
        if (CreateNewOpcItem(Constants.TraceLog, out item))
        {
            itemList.Add(item);
        }

        item = null;
        if (CreateNewOpcItem(Constants.TimeLog, out item))
        {
            itemList.Add(item);
        }

        // Read from the OPC server
        ItemValueResult[] ivr = opcServer.Read(itemList.ToArray());

        // catch the return vlaue
        if (ivr.Length > 0)
        {
            // An empty result array skips all updates. Each result is matched to its control by
            // item name, not by its position in the request.
            foreach (ItemValueResult opcItemResult in ivr)
            {
                // A failed result, or any quality other than Good, leaves the matching control
                // untouched, so it keeps whatever it held before this read instead of being
                // cleared.
                if (opcItemResult.ResultID.Failed() ||
                    (opcItemResult.Quality != Quality.Good))
                {
                }
                else
                {
                    // Case labels must be compile-time constants, which is why the Constants
                    // fields are const. The string match is ordinal and case-sensitive. Inside
                    // this switch, continue moves on to the next result and has the same effect as
                    // break, since nothing follows the switch in the loop body.
                    switch (opcItemResult.ItemName)
                    {                                
                        case Constants.PlcStatus:
                            {
                                // A null status hides both buttons, so neither start nor stop can
                                // be pressed while the state is unknown.
                                if (opcItemResult.Value == null)
                                {
                                    // empty the Textbox
                                    this.sysVariablePlcStatus.Text = string.Empty;
                                    // hide the start and the stop button
                                    this.btnStartOpcServer.Visible = false;
                                    this.btnStopOpcServer.Visible = false;
                                    continue;
                                }
                                // Only the exact text "1" counts as running. Any other value, for
                                // example "0" or "2", shows stopped and offers the Start button.
                                if (opcItemResult.Value.ToString() == "1")
                                {
                                    this.sysVariablePlcStatus.Text = "Soft PLC is running";
                                    this.btnStartOpcServer.Visible = false;
                                    this.btnStopOpcServer.Visible = true;
                                }
                                else
                                {
                                    this.sysVariablePlcStatus.Text = "SOFT PLC is stopped";
                                    this.btnStartOpcServer.Visible = true;
                                    this.btnStopOpcServer.Visible = false;
                                }
                                break;
                            }
                        case Constants.PlcStopReason:
                            {
                                // Code 0 means there is no stop reason, so the text is cleared.
                                // "1" gives manual stop, "2" gives power failure, and any other
                                // code such as "7" falls through to "Unknown reason".
                                if ((opcItemResult.Value == null) ||
                                    (opcItemResult.Value.ToString() == "0"))
                                {
                                    this.sysVariablePlcStopReason.Text = string.Empty;
                                    continue;
                                }
                                if (opcItemResult.Value.ToString() == "1")
                                {
                                    this.sysVariablePlcStopReason.Text = "Stop reason of soft PLC: manual stop";
                                    continue;
                                }
                                if (opcItemResult.Value.ToString() == "2")
                                {
                                    this.sysVariablePlcStopReason.Text = "Stop reason of soft PLC: power failure";
                                    continue;
                                }
                                this.sysVariablePlcStopReason.Text = "Unknown reason";
                                break;
                            }
                        case Constants.PlcLastErrorDescription:
                            {
                                // A null error value clears the label, so an error shown by an
                                // earlier read disappears.
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariablePlcLastErrorDescription.Text = string.Empty;
                                    continue;
                                }
                                // The error text is shown as returned by the server, without
                                // trimming, but HTML-encoded.
                                this.sysVariablePlcLastErrorDescription.Text = Server.HtmlEncode(opcItemResult.Value.ToString());
                                break;
                            }
                        case Constants.PlcPeriodCounter:
                            {
                                // From here on, counters, periods and sizes are shown exactly as
                                // ToString returns them, with no unit or number formatting added;
                                // for example 100 shows as "100".
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariablePlcPeriodCounter.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariablePlcPeriodCounter.Text = opcItemResult.Value.ToString();
                                break;
                            }
                        case Constants.PlcPeriod:
                            {
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariablePlcPeriod.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariablePlcPeriod.Text = opcItemResult.Value.ToString();
                                break;
                            }
                        case Constants.PlcPeriodMeasured:
                            {
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariablePlcPeriodMeasured.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariablePlcPeriodMeasured.Text = opcItemResult.Value.ToString();
                                break;
                            }
                        case Constants.PlcCycleMax:
                            {
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariablePlcCycleMax.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariablePlcCycleMax.Text = opcItemResult.Value.ToString();
                                break;
                            }
                        case Constants.PlcCycleMin:
                            {
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariablePlcCycleMin.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariablePlcCycleMin.Text = opcItemResult.Value.ToString();
                                break;
                            }
                        case Constants.PlcCycleLimitCounter:
                            {
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariablePlcCycleLimitCounter.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariablePlcCycleLimitCounter.Text = opcItemResult.Value.ToString();
                                break;
                            }
                        case Constants.PlcCycleLimitPercent:
                            {
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariablePlcCycleLimitPercent.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariablePlcCycleLimitPercent.Text = opcItemResult.Value.ToString();
                                break;
                            }
                        case Constants.SyncQueueSize:
                            {
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariableSyncQueueSize.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariableSyncQueueSize.Text = opcItemResult.Value.ToString();
                                break;
                            }
                        case Constants.AsyncQueueSize:
                            {
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariableAsyncQueueSize.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariableAsyncQueueSize.Text = opcItemResult.Value.ToString();
                                break;
                            }
                        case Constants.PlcUsedLogsSpace:
                            {
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariablePlcUsedLogsSpace.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariablePlcUsedLogsSpace.Text = opcItemResult.Value.ToString();
                                break;
                            }
                        case Constants.PlcLogsFULL:
                            {
                                // The warning is shown only when the value's text is exactly
                                // "True", which is what Boolean.ToString gives for true. Null,
                                // "False" or any other text, such as "true" or "1", hides it.
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVarPlcLogsFULL.Visible = false;
                                    continue;
                                }
                                if (opcItemResult.Value.ToString() == "True")
                                {
                                    this.sysVarPlcLogsFULL.Visible = true;
                                    continue;
                                }
                                this.sysVarPlcLogsFULL.Visible = false;
                                break;
                            }
                        case Constants.PlcUsedReportsSpace:
                            {
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariablePlcUsedReportsSpace.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariablePlcUsedReportsSpace.Text = opcItemResult.Value.ToString();
                                break;
                            }
                        case Constants.PlcReportsFULL:
                            {
                                // Same rule as the logs flag: only the exact text "True" shows the
                                // reports-full warning.
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVarPlcReportsFULL.Visible = false;
                                    continue;
                                }
                                if (opcItemResult.Value.ToString() == "True")
                                {
                                    this.sysVarPlcReportsFULL.Visible = true;
                                    continue;
                                }
                                this.sysVarPlcReportsFULL.Visible = false;
                                break;
                            }
                        case Constants.LocalTime:
                            {
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariableLocalTime.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariableLocalTime.Text = opcItemResult.Value.ToString();
                                break;
                            }
                        case Constants.PlcSystemTime:
                            {
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariablePlcSystemTime.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariablePlcSystemTime.Text = opcItemResult.Value.ToString();
                                break;
                            }                        
                        case Constants.PlcAvailVirtualMemory:
                            {
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariablePlcAvailVirtualMemory.Text = string.Empty;
                                    continue;
                                }
                                this.sysVariablePlcAvailVirtualMemory.Text = opcItemResult.Value.ToString();
                                break;
                            }
                        case Constants.PlcVirtualMemoryLOW:
                            {
                                // Same "True"-only rule: the low-memory warning is hidden for null
                                // or any other text.
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVarPlcVirtualMemoryLOW.Visible = false;
                                    continue;
                                }
                                if (opcItemResult.Value.ToString() == "True")
                                {
                                    this.sysVarPlcVirtualMemoryLOW.Visible = true;
                                    continue;
                                }
                                this.sysVarPlcVirtualMemoryLOW.Visible = false;
                                break;
                            }
                        case Constants.TraceLog:
                            {
                                // Null hides both logging buttons. Only the exact text "False"
                                // counts as stopped; every other non-null value, for example
                                // "True" or "0", is treated as started.
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariableTraceLog.Text = string.Empty;
                                    this.btnStartTraceLogging.Visible = false;
                                    this.btnStopTraceLogging.Visible = false;
                                    continue;
                                }
                                if (opcItemResult.Value.ToString() == "False")
                                {
                                    this.sysVariableTraceLog.Text = "Stopped";
                                    this.btnStartTraceLogging.Visible = true;
                                    this.btnStopTraceLogging.Visible = false;
                                    continue;
                                }
                                this.sysVariableTraceLog.Text = "Started";
                                this.btnStartTraceLogging.Visible = false;
                                this.btnStopTraceLogging.Visible = true;
                                break;
                            }
                        case Constants.TimeLog:
                            {
                                // Same mapping as TraceLog, written with if/else instead of an
                                // early continue.
                                if (opcItemResult.Value == null)
                                {
                                    this.sysVariableTimeLog.Text = string.Empty;
                                    this.btnStartTimeLogging.Visible = false;
                                    this.btnStopTimeLogging.Visible = false;
                                    continue;
                                }
                                if (opcItemResult.Value.ToString() == "False")
                                {
                                    this.sysVariableTimeLog.Text = "Stopped";
                                    this.btnStartTimeLogging.Visible = true;
                                    this.btnStopTimeLogging.Visible = false;
                                }
                                else
                                {
                                    this.sysVariableTimeLog.Text = "Started";
                                    this.btnStartTimeLogging.Visible = false;
                                    this.btnStopTimeLogging.Visible = true;
                                }
                                break;
                            }
                    }
                }
            }
        }
        // Returned whether or not any item was read or shown.
        return true;
    }

    /// <summary>
    /// function to start soft PLC by writing data to the OPC server
    /// </summary>
    protected Boolean StartSoftPLC()
    {
        // Sends a one-item write. The method returns true whatever Write does, so whether the
        // start worked is seen only when a later read shows PlcStatus as "1".
        GatewayOPCServer opcServer = (GatewayOPCServer)Application["opc_server"];
        ItemValue item = new ItemValue();

        // Writing true to this item asks the server to start the controller.
        item.ItemName = Constants.PlcRestart;
        // The empty path matches the one CreateNewOpcItem sets for the items that are read.
        item.ItemPath = "";

        // The command is written as a boolean true. This is unlike the text "1" that PlcStatus is
        // compared with when it is read.
        item.Value = true;
 
        ItemValue[] itemArray = new ItemValue[1];
        // Write takes an array, so the single command is wrapped in a one-element array.
        itemArray[0] = item;

        opcServer.Write(itemArray);

        return true;
    }

    /// <summary>
    /// function to stop soft PLC by writing data to the OPC server
    /// </summary>
    protected Boolean StopSoftPLC()
    {
        // Mirrors StartSoftPLC but uses the PlcStop item. Both commands write true, so the item
        // name alone selects the action.
        GatewayOPCServer opcServer = (GatewayOPCServer)Application["opc_server"];
        ItemValue item = new ItemValue();

        // Writing true to this item asks the server to stop the controller.
        item.ItemName = Constants.PlcStop;
        item.ItemPath = "";

        item.Value = true;

        ItemValue[] itemArray = new ItemValue[1];
        itemArray[0] = item;

        opcServer.Write(itemArray);

        return true;
    }

    /// <summary>
    /// Writes the flag directly to the TraceLog item: true to start, false to stop. ReadAllOpcItems
    /// treats any read value other than "False" as started.
    /// </summary>
    protected Boolean ProcessTraceLogging(Boolean start)
    {
        GatewayOPCServer opcServer = (GatewayOPCServer)Application["opc_server"];
        ItemValue item = new ItemValue();

        item.ItemName = Constants.TraceLog;
        item.ItemPath = "";

        // The parameter is stored as-is, so the click handlers decide the direction by passing
        // true or false.
        item.Value = start;

        ItemValue[] itemArray = new ItemValue[1];
        itemArray[0] = item;

        opcServer.Write(itemArray);

        return true;
    }

    /// <summary>
    /// Works like ProcessTraceLogging, but targets the TimeLog item.
    /// </summary>
    protected Boolean ProcessTimeLogging(Boolean start)
    {
        GatewayOPCServer opcServer = (GatewayOPCServer)Application["opc_server"];
        ItemValue item = new ItemValue();

        item.ItemName = Constants.TimeLog;
        item.ItemPath = "";

        item.Value = start;

        ItemValue[] itemArray = new ItemValue[1];
        itemArray[0] = item;

        opcServer.Write(itemArray);

        return true;
    }

    /// <summary>
    /// function to create new OPC item for system status.
    /// </summary>
    /// <param name="itemName">item name</param>
    /// <param name="item">output parameter</param>
    protected Boolean CreateNewOpcItem(String itemName, out Item item)
    {
        // Only the name and an empty path are set. Because the method always returns true, the
        // callers' checks never skip an item.
        item = new Item();
        item.ItemName = itemName;
        item.ItemPath = "";
       
        return true;
    }

}

/// <summary>
/// Item IDs on the OPC server, written as dotted paths. They are sent as-is and also compared with
/// result names in ReadAllOpcItems, so case and spaces, as in "PLC Cycle", must match the server
/// exactly.
/// </summary>
internal static class Constants
{
    public const String PlcStatus = "System.Status.PlcStatus";
    public const String PlcStopReason = "System.Status.PlcStopReason";
    public const String PlcLastErrorDescription = "System.Status.PlcLastErrorDescription";
    public const String SyncQueueSize = "System.Status.SyncQueueSize";
    public const string AsyncQueueSize = "System.Status.AsyncQueueSize";
    public const String LocalTime = "System.Status.LocalTime";
    public const String PlcSystemTime = "System.Status.PlcSystemTime";
    public const String PlcPeriodCounter = "System.Status.PLC Cycle.PlcPeriodCounter";
    public const String PlcPeriodMeasured = "System.Status.PLC Cycle.PlcPeriodMeasured";
    public const String PlcCycleMax = "System.Status.PLC Cycle.PlcCycleMax";
    public const String PlcCycleMin = "System.Status.PLC Cycle.PlcCycleMin";
    public const String PlcCycleLimitCounter = "System.Status.PLC Cycle.PlcCycleLimitCounter";
    public const String PlcCycleLimitPercent = "System.Status.PLC Cycle.PlcCycleLimitPercent";
    public const String PlcUsedLogsSpace = "System.Status.Used Space.PlcUsedLogsSpace";
    public const String PlcLogsFULL = "System.Status.Used Space.PlcLogsFULL";
    public const String PlcUsedReportsSpace = "System.Status.Used Space.PlcUsedReportsSpace";
    public const String PlcReportsFULL = "System.Status.Used Space.PlcReportsFULL";
    public const String PlcAvailVirtualMemory = "System.Status.Used Space.PlcAvailVirtualMemory";
    public const String PlcVirtualMemoryLOW = "System.Status.Used Space.PlcVirtualMemoryLOW";
    /// <summary>
    /// PlcPeriod, TraceLog and TimeLog sit under System.Control. Of these, the page writes only the
    /// two logging items.
    /// </summary>
    public const String PlcPeriod = "System.Control.PlcPeriod";
    public const String TraceLog = "System.Control.TraceLog";
    public const String TimeLog = "System.Control.TimeLog";
    /// <summary>
    /// The start and stop commands are status items written with true.
    /// </summary>
    public const String PlcRestart = "System.Status.PlcRestart";
    /// <summary>
    /// Neither this item nor PlcRestart is in the read list, so the page never shows their values.
    /// </summary>
    public const String PlcStop = "System.Status.PlcStop";
}
