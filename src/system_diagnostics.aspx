<%@ Page Language="C#" AutoEventWireup="true" CodeFile="system_diagnostics.aspx.cs" Inherits="system_diagnostics" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>System diagnostics</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Timer ID="Timer1" runat="server" OnTick="Timer1_Tick" />
        <table>
            <tr>
                <td>Soft PLC status:</td>
                <td><asp:Label ID="sysVariablePlcStatus" runat="server" /></td>
                <td>
                    <asp:Button ID="btnStartOpcServer" runat="server" Text="Start soft PLC" OnClick="btnStartOpcServer_Click" />
                    <asp:Button ID="btnStopOpcServer" runat="server" Text="Stop soft PLC" OnClick="btnStopOpcServer_Click" />
                </td>
            </tr>
            <tr><td>Stop reason:</td><td><asp:Label ID="sysVariablePlcStopReason" runat="server" /></td></tr>
            <tr><td>Last error:</td><td><asp:Label ID="sysVariablePlcLastErrorDescription" runat="server" /></td></tr>
            <tr><td>Period counter:</td><td><asp:Label ID="sysVariablePlcPeriodCounter" runat="server" /></td></tr>
            <tr><td>Period:</td><td><asp:Label ID="sysVariablePlcPeriod" runat="server" /></td></tr>
            <tr><td>Measured period:</td><td><asp:Label ID="sysVariablePlcPeriodMeasured" runat="server" /></td></tr>
            <tr><td>Cycle max:</td><td><asp:Label ID="sysVariablePlcCycleMax" runat="server" /></td></tr>
            <tr><td>Cycle min:</td><td><asp:Label ID="sysVariablePlcCycleMin" runat="server" /></td></tr>
            <tr><td>Cycle limit counter:</td><td><asp:Label ID="sysVariablePlcCycleLimitCounter" runat="server" /></td></tr>
            <tr><td>Cycle limit percent:</td><td><asp:Label ID="sysVariablePlcCycleLimitPercent" runat="server" /></td></tr>
            <tr><td>Sync queue size:</td><td><asp:Label ID="sysVariableSyncQueueSize" runat="server" /></td></tr>
            <tr><td>Async queue size:</td><td><asp:Label ID="sysVariableAsyncQueueSize" runat="server" /></td></tr>
            <tr>
                <td>Used logs space:</td>
                <td><asp:Label ID="sysVariablePlcUsedLogsSpace" runat="server" /></td>
                <td><asp:Label ID="sysVarPlcLogsFULL" runat="server" ForeColor="Red" Visible="false" Text="Logs space is FULL!" /></td>
            </tr>
            <tr>
                <td>Used reports space:</td>
                <td><asp:Label ID="sysVariablePlcUsedReportsSpace" runat="server" /></td>
                <td><asp:Label ID="sysVarPlcReportsFULL" runat="server" ForeColor="Red" Visible="false" Text="Reports space is FULL!" /></td>
            </tr>
            <tr>
                <td>Available virtual memory:</td>
                <td><asp:Label ID="sysVariablePlcAvailVirtualMemory" runat="server" /></td>
                <td><asp:Label ID="sysVarPlcVirtualMemoryLOW" runat="server" ForeColor="Red" Visible="false" Text="Virtual memory is LOW!" /></td>
            </tr>
            <tr><td>Local time:</td><td><asp:Label ID="sysVariableLocalTime" runat="server" /></td></tr>
            <tr><td>Soft PLC system time:</td><td><asp:Label ID="sysVariablePlcSystemTime" runat="server" /></td></tr>
            <tr>
                <td>Trace logging:</td>
                <td><asp:Label ID="sysVariableTraceLog" runat="server" /></td>
                <td>
                    <asp:Button ID="btnStartTraceLogging" runat="server" Text="Start trace logging" OnClick="btnStartTraceLogging_Click" />
                    <asp:Button ID="btnStopTraceLogging" runat="server" Text="Stop trace logging" OnClick="btnStopTraceLogging_Click" />
                </td>
            </tr>
            <tr>
                <td>Time logging:</td>
                <td><asp:Label ID="sysVariableTimeLog" runat="server" /></td>
                <td>
                    <asp:Button ID="btnStartTimeLogging" runat="server" Text="Start time logging" OnClick="btnStartTimeLogging_Click" />
                    <asp:Button ID="btnStopTimeLogging" runat="server" Text="Stop time logging" OnClick="btnStopTimeLogging_Click" />
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
