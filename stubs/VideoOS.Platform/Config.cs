// Stand-in for the video management system's client SDK (VideoOS.Platform.SDK.Config).
using System;

namespace VideoOS.Platform.SDK.Config
{
    public enum ConnectStates { Closed, Open }

    public class ConnectionStateChangedEventArgs : EventArgs
    {
        public ConnectStates ConnectionState { get; set; }
    }

    public delegate void ConnectionStateChangedEventHandler(object sender, ConnectionStateChangedEventArgs e);
}
