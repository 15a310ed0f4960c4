// Stand-in for the video management system's client SDK (VideoOS.Platform.SDK.Proxy.Central): the
// server's status feed. Site.ReportDeviceStatus plays the server reporting that a device changed.
using System;
using System.Collections.Generic;
using VideoOS.Platform.SDK.Config;

namespace VideoOS.Platform.SDK.Proxy.Central
{
    public class Central
    {
        readonly Uri serverUri;
        SiteServer server;

        /// <summary>The feed of the logged-in server at this URI.</summary>
        public Central(Uri serverUri)
        {
            this.serverUri = serverUri;
        }

        public enum DeviceType { VideoInChannel }
        public enum DeviceStatus { UnitOK, CameraFault, CameraNotResponding, MotionDetected }

        public class CentralDevice
        {
            public string guid;
            public string Name;
            public DeviceType DeviceType;
            public DeviceStatus DeviceStatus;
        }

        public class DeviceEventArgs : EventArgs
        {
            public CentralDevice Device;
            public DeviceStatus Status;
            public DateTime Time;
        }

        public class SystemStatusEventArgs : EventArgs { }
        public class CameraStatisticsEventArgs : EventArgs { }

        public delegate void DeviceEventHandler(object sender, DeviceEventArgs e);
        public delegate void SystemStatusEventHandler(object sender, SystemStatusEventArgs e);
        public delegate void CameraStatisticsEventHandler(object sender, CameraStatisticsEventArgs e);

        public event DeviceEventHandler DeviceEvent;
        /// <summary>
        /// This stub never raises SystemStatusUpdated or CameraStatisticsUpdated, and
        /// SystemInfoUpdateInterval has no effect; the SDK raises both as the server sends status.
        /// </summary>
        public event SystemStatusEventHandler SystemStatusUpdated;
        public event CameraStatisticsEventHandler CameraStatisticsUpdated;
        public event ConnectionStateChangedEventHandler ConnectionStateChanged;

        public int SystemInfoUpdateInterval { get; set; }
        public ConnectStates ConnectionState { get; private set; }
        public List<CentralDevice> Devices { get; private set; } = new List<CentralDevice>();

        /// <summary>Connects to the server when it is logged in; otherwise the feed stays closed.</summary>
        public void Open()
        {
            if (Site.LoggedIn.TryGetValue(serverUri, out server))
            {
                server.Feeds.Add(this);
                Devices = server.Devices;
                SetState(ConnectStates.Open);
            }
        }

        public void Close()
        {
            if (server != null)
                server.Feeds.Remove(this);
            server = null;
            SetState(ConnectStates.Closed);
        }

        void SetState(ConnectStates state)
        {
            ConnectionState = state;
            if (ConnectionStateChanged != null)
                ConnectionStateChanged(this, new ConnectionStateChangedEventArgs { ConnectionState = state });
        }

        internal void Report(CentralDevice device)
        {
            if (DeviceEvent != null)
                DeviceEvent(this, new DeviceEventArgs { Device = device, Status = device.DeviceStatus, Time = DateTime.Now });
        }
    }
}
