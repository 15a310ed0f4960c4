// Stand-in for the video management system's client SDK (VideoOS.Platform.SDK.Proxy.Central): the
// server's status feed.
using System;
using System.Collections.Generic;
using VideoOS.Platform.SDK.Config;

namespace VideoOS.Platform.SDK.Proxy.Central
{
    public class Central
    {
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
        public event SystemStatusEventHandler SystemStatusUpdated;
        public event CameraStatisticsEventHandler CameraStatisticsUpdated;
        public event ConnectionStateChangedEventHandler ConnectionStateChanged;

        public int SystemInfoUpdateInterval { get; set; }
        public ConnectStates ConnectionState { get; private set; }
        public List<CentralDevice> Devices { get; private set; } = new List<CentralDevice>();

        public void Open()
        {
        }

        public void Close()
        {
        }
    }
}
