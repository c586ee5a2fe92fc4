<%@ Application Language="C#" %>
<%@ Import Namespace="System.Web.Configuration" %>

<script runat="server">

    // Create and connect the one OPC server of the site
    protected void Application_Start(object sender, EventArgs e)
    {
        OpcDbGateway.GatewayOPCServer server = new OpcDbGateway.GatewayOPCServer(WebConfigurationManager.AppSettings["opc_server_url"]);
        server.ReconnectIfNeeded();
        Application["opc_server"] = server;
    }

</script>
