using System;

namespace OpcDbGateway
{
    /// <summary>
    /// The one OPC server of the site, created by Global.asax from the server URL in web.config.
    /// </summary>
    public class GatewayOPCServer : Opc.Da.Server
    {
        public GatewayOPCServer(String url) : base(url)
        {
        }

        /// <summary>
        /// Connects when not connected; returns whether the server is connected.
        /// </summary>
        public Boolean ReconnectIfNeeded()
        {
            if (GetStatus() == false)
            {
                Connect();
            }
            return GetStatus();
        }
    }
}
