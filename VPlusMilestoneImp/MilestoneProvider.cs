/*
 * Connects to video recording servers through the VideoOS Platform SDK and answers camera queries
 * for the INVRProvider interface. Login registers a server URI with credentials, logs in, and
 * opens a Central status feed whose device events update per-camera link state and raise
 * CameraEvent. FetchCamerasFromServer needs a prior successful Login for the same connectionID: it
 * walks the server's item tree to fill the shared camera, preset and microphone maps that the
 * name, preset, recording and panel methods read. The maps are shared across connections and keyed
 * by connectionID or camera object ID string, and Logout removes one connection's entries, closes
 * its panels and unregisters its server.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Timers;
using System.Net;
using VideoPlusInterface;
using VideoOS.Platform;
using VideoOS.Platform.Login;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.SDK.Config;
using System.Reflection;


using VideoOS.Platform.SDK.Proxy.Central;
using System.Net.Sockets;

namespace VPlusMilestoneImp
{
    public class MilestoneProvider : INVRProvider
    {
        /// <summary>
        /// Maps each connectionID to the server URI registered for it; RegisterServer adds to it
        /// and Logout reads it to log out and unregister the server.
        /// </summary>
        Dictionary<string, System.Uri> NVRUris = new Dictionary<string, System.Uri>();
        
        /// <summary>
        /// Set by the most recent RegisterServer and read straight after by Login, so the two calls
        /// must stay in that order for each connection.
        /// </summary>
        private string hostManagementService;
        private System.Uri myURI;
        /// <summary>
        /// Camera object ID string to its SDK item, shared by all connections; the first connection
        /// to report an ID owns it.
        /// </summary>
        Dictionary<string, Item> allCameras = new Dictionary<string, Item>();

        /// <summary>
        /// connectionID to a map of camera object ID string to camera name, filled by
        /// FetchCamerasFromServer and emptied per connection by Logout.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> m_ConnectionCameraNames = new Dictionary<string, Dictionary<string, string>>();
        public Dictionary<string, Dictionary<string, string>> ConnectionCameraNames
        {
            get { return m_ConnectionCameraNames; }
            set { m_ConnectionCameraNames = value; }
        }
        /// <summary>
        /// Each panel created by GenerateVideoPanel with the connectionID of its camera, so Logout
        /// can close the panels of that connection.
        /// </summary>
        private Dictionary<IVideoPanel, string> mPanelList = new Dictionary<IVideoPanel, string>();


        /// <summary>
        /// Host part of the login address (see GetOnlyIP) to connectionID; FetchCamerasFromServer
        /// matches server item names against these keys.
        /// </summary>
        private Dictionary<string, string> NVRUniqueID = new Dictionary<string, string>();
        /// <summary>
        /// Camera object ID string to the microphone item related to that camera.
        /// </summary>
        public Dictionary<string, Item> microphoneID = new Dictionary<string, Item>();
        /// <summary>
        /// Camera object ID string to its presets, each preset ID mapped to its display name and
        /// FQID; a camera appears here only with at least one preset.
        /// </summary>
        private Dictionary<string, Dictionary<string, KeyValuePair<string, FQID>>> CameraPresets = new Dictionary<string, Dictionary<string, KeyValuePair<string, FQID>>>();
        /// <summary>
        /// Scratch map for the camera FindAllCameras is currently reading.
        /// </summary>
        private Dictionary<string, KeyValuePair<string, FQID>> myCameraPresets;

        /// <summary>
        /// Status feed of the latest login; InitCentral works on it and Logout reuses it for the
        /// connection being closed.
        /// </summary>
        VideoOS.Platform.SDK.Proxy.Central.Central _central;
        /// <summary>
        /// Each connection's status feed by connectionID.
        /// </summary>
        Dictionary<string, VideoOS.Platform.SDK.Proxy.Central.Central> centrals = new Dictionary<string, VideoOS.Platform.SDK.Proxy.Central.Central>();


        /// <summary>
        /// Per-camera state kept from the status feed; linked is the value GetCameraStatus reports.
        /// </summary>
        private class CameraStatus
        {
            public string cameraID;
            public bool recording;
            public bool linked;

            public CameraStatus(string id,  bool record, bool link)
            {
                linked = link;
                recording = record;
                cameraID = id;
            }
        }
        /// <summary>
        /// Device GUID string to status, shared across connections and seeded by InitCentral.
        /// </summary>
        Dictionary<string, CameraStatus> camerasStatus = new Dictionary<string, CameraStatus>();
        
        string ServerName;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger
      (MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the name of a camera across all fetched connections, or an empty string when no
        /// connection has it.
        /// </summary>
        public string GetCameraName(string cameraID)
        {
            string connection="";
            return GetCameraName(cameraID, ref connection);
        }
        /// <summary>
        /// Searches connections in dictionary order and stops at the first one holding the ID,
        /// passing its connectionID out through connection, which is left unchanged when nothing
        /// matches.
        /// </summary>
        private string GetCameraName(string cameraID, ref string connection)
        {
            foreach (KeyValuePair<string, Dictionary<string, string>> kp in ConnectionCameraNames)
            {
                Dictionary<string, string> val = kp.Value;

                if (val.ContainsKey(cameraID))
                {
                    connection = kp.Key;
                    return val[cameraID];
                }
                
            }
            return "";

        }

        /// <summary>
        /// Subscribes the handlers to the current feed, opens it, and when the feed is open seeds a
        /// status for each video input device: linked is false for a device reporting CameraFault
        /// and true otherwise, and recording starts false.
        /// </summary>
        private void InitCentral()
        {
            _central.SystemInfoUpdateInterval = 0;
            _central.SystemStatusUpdated += new VideoOS.Platform.SDK.Proxy.Central.Central.SystemStatusEventHandler(_central_SystemStatusUpdated);
            _central.ConnectionStateChanged += new VideoOS.Platform.SDK.Config.ConnectionStateChangedEventHandler(_central_ConnectionStateChanged);
                
            _central.DeviceEvent += new VideoOS.Platform.SDK.Proxy.Central.Central.DeviceEventHandler(_central_DeviceEvent);
            _central.CameraStatisticsUpdated += new VideoOS.Platform.SDK.Proxy.Central.Central.CameraStatisticsEventHandler(_central_CameraStatisticsUpdated);
            _central.SystemInfoUpdateInterval = 1;
            _central.Open();
            // If the feed is not open right after Open, nothing is seeded, and GetCameraStatus
            // reports those cameras as not linked because DeviceEvent only updates seeded entries.
            if (_central.ConnectionState == VideoOS.Platform.SDK.Config.ConnectStates.Open)
            {
                
                string sD;
                   

                foreach (VideoOS.Platform.SDK.Proxy.Central.Central.CentralDevice CD in _central.Devices)
                {
                    sD = "InitialStatus";
                    if (CD.DeviceType == Central.DeviceType.VideoInChannel)
                    {
                        bool status;
                        if (CD.DeviceStatus == Central.DeviceStatus.CameraFault)
                            status = false;
                        else
                            status = true;
                        // A device that an earlier connection has seen too is seeded again.
                        camerasStatus[CD.guid.ToString()] = new CameraStatus(CD.guid.ToString(), false, status);
                        sD += CD.Name;
                        log.Debug(sD);
                    }
                }
            }        
        
        }

        private void _central_CameraStatisticsUpdated(object sender, VideoOS.Platform.SDK.Proxy.Central.Central.CameraStatisticsEventArgs e)
        {            
        }
        public event CameraEventDelegate CameraEvent;
        /// <summary>
        /// Turns feed device events into link state and CameraEvent notifications; the device GUID
        /// string is the same key InitCentral seeded.
        /// </summary>
        private void _central_DeviceEvent(object sender, VideoOS.Platform.SDK.Proxy.Central.Central.DeviceEventArgs e)
        {
            string s = e.Status.ToString();
            string g = e.Device.guid;
            string sD, camStatus;
            
            sD = e.Time.ToString();
            log.Debug("_central_DeviceEvent:: " + sD + " " + g+ " " + s);
           
                    
            camStatus = "";
            // Link state is only updated inside this check, so with no CameraEvent subscriber the
            // seeded values stay as they are.
            if (CameraEvent != null)
            {
                // The status enum name is matched lower-cased: CameraNotResponding marks the
                // camera unlinked and reports SIGNAL STOP, UnitOK marks it linked and reports
                // SIGNAL START, MotionDetected marks it linked without an event, and any other
                // status is ignored.
                switch (s.ToLower())
                {
                    case "cameranotresponding":
                         camStatus = "SIGNAL STOP";
                        if (camerasStatus.ContainsKey(g))
                            camerasStatus[g].linked = false;
                        
                        break;                    
                    case "unitok":
                        camStatus = "SIGNAL START";
                        if (camerasStatus.ContainsKey(g))
                            camerasStatus[g].linked = true;
                        break;
                    case "motiondetected":
                        if (camerasStatus.ContainsKey(g))
                            camerasStatus[g].linked = true;
                        break;

                }

                // Only the two signal cases raise the event, passing the event time, the device
                // GUID and the status text.
                if (camStatus != "")
                {
                    CameraEvent(this, e.Time, g, camStatus);
                }                
                
            }
        }

        private void _central_ConnectionStateChanged(object sender, VideoOS.Platform.SDK.Config.ConnectionStateChangedEventArgs e)
        {
        }
        private void _central_SystemStatusUpdated(object sender, VideoOS.Platform.SDK.Proxy.Central.Central.SystemStatusEventArgs e)
        {
        }


        private object PlaybackTimeChangedHandler(VideoOS.Platform.Messaging.Message message, VideoOS.Platform.FQID dest, VideoOS.Platform.FQID sender)
        {

            // The message data must be a DateTime; any other payload makes this cast throw
            // InvalidCastException.
            DateTime playbackTime = (DateTime)message.Data;

            // If a message from a playback controller it indecate with a different Kind on sender
            if (sender.Kind == VideoOS.Platform.Kind.PlaybackController)
            {
                // Replayed message form a Video Push Playback Controller
            }
            return null;
        }

        /// <summary>
        /// Initializes the SDK environment that RegisterServer and Login then use to add servers
        /// and log in.
        /// </summary>
        public void Initialize()
        {

            log.Info("MilestoneProvider Initialze called,");
            VideoOS.Platform.SDK.Environment.Initialize();
            log.Info("MilestoneProvider Initialzed");

        }
        /// <summary>
        /// The configuration passed in is ignored.
        /// </summary>
        public void SetConfiguration(Dictionary<string, string> configuration)
        {
        }
        /// <summary>
        /// Builds an http URI from the address, registers it with the SDK using Basic credentials
        /// when Authentication is basic in any letter case and a Negotiate domain credential
        /// otherwise, then records the URI for the connection.
        /// </summary>
        private void RegisterServer(string connectionID, string IPAddress, string User, string Password, string Domain, string Authentication)
        {
            // The scheme is prefixed to the raw address, so a host:port address becomes an http
            // URI with that host and port.
            string inputIP = @"http://" + IPAddress;
            hostManagementService = inputIP;
            if (!hostManagementService.StartsWith("http://"))
            {
                hostManagementService = "http://" + hostManagementService;
            }
            myURI = new Uri(hostManagementService);
            System.Net.CredentialCache myCache = new System.Net.CredentialCache();
            // A null Authentication throws here, which Login reports as false.
            if (Authentication.ToLower() == "basic")
            {

                myCache = VideoOS.Platform.Login.Util.BuildCredentialCache(myURI, User, Password, "Basic");
                VideoOS.Platform.SDK.Environment.AddServer(myURI, myCache,false);
            }
            else
            {
                NetworkCredential myNetworkCredential = new NetworkCredential(User, Password, Domain);
                myCache.Add(myURI, "Negotiate", myNetworkCredential);
                VideoOS.Platform.SDK.Environment.AddServer(myURI, myCache,false);
            }
            // Add throws if the connectionID is already registered; Login catches that and returns
            // false.
            NVRUris.Add(connectionID, myURI);
        }

        /// <summary>
        /// Returns true when the SDK reports the server logged in; any exception along the way,
        /// including a repeated connectionID or host, yields false.
        /// </summary>
        public bool Login(string connectionID, string IPAddress, string User, string Password, string Domain, string Authentication)
        {
            bool val;
            try
            {
                RegisterServer(connectionID, IPAddress, User, Password, Domain, Authentication);
                VideoOS.Platform.SDK.Environment.Login(myURI,false);

                VideoOS.Platform.Login.LoginSettings myLoginSettings = VideoOS.Platform.Login.LoginSettingsCache.GetLoginSettings(hostManagementService);
                bool isLoggedIn = VideoOS.Platform.SDK.Environment.IsLoggedIn(myURI);
                val = isLoggedIn;
                // On success the host is mapped to the connection, and a new status feed is stored
                // for the connection and initialized.
                if (isLoggedIn)
                {                    
                    NVRUniqueID.Add(GetOnlyIP(IPAddress), connectionID);
                    _central = new VideoOS.Platform.SDK.Proxy.Central.Central(myURI);
                    centrals[connectionID] = _central;
                    InitCentral();
                }
                else
                {
                    // A failed login unregisters the server and drops the URI so the connectionID
                    // can be used again.
                    VideoOS.Platform.SDK.Environment.RemoveServer(myURI);
                    NVRUris.Remove(connectionID);
                }
            }
            catch (Exception )
            {
                val = false;
            }
            return val;
        }

        /// <summary>
        /// Keeps the part of an address before its first colon, so host:8080 gives host; if a
        /// double slash remains, the text from it onward is kept. A null address is logged and
        /// returned as null.
        /// </summary>
        private string GetOnlyIP(string myIpAddress)
        {
            string result;
            try
            {
                if (myIpAddress.Contains(":"))
                {
                    int index = myIpAddress.IndexOf(":");
                    myIpAddress = myIpAddress.Substring(0, index);
                    
                }
                if (myIpAddress.ToLower().Contains(@"//"))
                {
                    int index = myIpAddress.IndexOf("//");
                    myIpAddress = myIpAddress.Substring(index);
                }                
            }
            catch (Exception e)
            {
                log.Error("MilestonePRovider::GetOnlyIP:: " + e.Message);
                
            }
            result = myIpAddress;
            return result;
        }
        /// <summary>
        /// Tears down one connection in order: status feed and its device statuses, camera, preset
        /// and microphone entries, open panels, host mapping, camera names, then SDK logout and
        /// server removal. Returns false when any step throws, with the steps before it already
        /// done.
        /// </summary>
        public bool Logout(string connectionID)
        {
            bool result;
            try
            {
                // The shared feed field is reused here; after this lookup and the close below it
                // is null whether or not the connection had a feed.
                centrals.TryGetValue(connectionID, out _central);
                centrals.Remove(connectionID);
                if (_central != null)
                {
                    // The statuses that this connection's feed seeded go with it.
                    foreach (VideoOS.Platform.SDK.Proxy.Central.Central.CentralDevice CD in _central.Devices)
                        camerasStatus.Remove(CD.guid.ToString());
                    _central.Close();
                    _central = null;
                }
                // A connection whose cameras were never fetched has none to forget.
                if (ConnectionCameraNames.ContainsKey(connectionID))
                foreach(KeyValuePair<string, string> kp in ConnectionCameraNames[connectionID])
                {
                    allCameras.Remove(kp.Key);
                    CameraPresets.Remove(kp.Key);
                    microphoneID.Remove(kp.Key);
                }
                // Panels are collected first because removing from mPanelList while enumerating it
                // would throw InvalidOperationException.
                List<IVideoPanel> toRemove = new List<IVideoPanel>();
                foreach (KeyValuePair<IVideoPanel, string> val in mPanelList)
                {
                    if (val.Value == connectionID)
                    {
                        val.Key.Close();
                        toRemove.Add(val.Key);
                    }
                }
                foreach (IVideoPanel panel in toRemove)
                {
                    mPanelList.Remove(panel);
                }
                toRemove.Clear();
                // Host keys are gathered before removal for the same reason as the panels above.
                List<string> tobeRemove = new List<string>();
                foreach (KeyValuePair<string, string> val in NVRUniqueID)
                {
                    if (val.Value == connectionID)
                    {
                        tobeRemove.Add(val.Key);
                    }
                }
                while (tobeRemove.Count > 0)
                {
                    string ip = tobeRemove[0];
                    NVRUniqueID.Remove(ip);
                    tobeRemove.Remove(ip);
                }
                ConnectionCameraNames.Remove(connectionID);
                // An unknown connectionID throws KeyNotFoundException here, so Logout returns
                // false after the cleanup above has run.
                System.Uri myURI = NVRUris[connectionID];
                VideoOS.Platform.SDK.Environment.Logout(myURI);
                VideoOS.Platform.SDK.Environment.RemoveServer(myURI);
                NVRUris.Remove(connectionID);
                result = true;
            }
            catch (Exception )
            {
                result  = false;
            }
            return result;
        }

        /// <summary>
        /// Returns camera object ID to name for the connection's server, and stores the same map
        /// under the connectionID.
        /// </summary>
        public Dictionary<string, string> FetchCamerasFromServer(string connectionID)
        {
            // Top-level system items are kept only when they are server items whose name equals a
            // host key mapped to this connectionID.
            List<Item> allNVRs = VideoOS.Platform.Configuration.Instance.GetItemsByKind(VideoOS.Platform.Kind.Camera, VideoOS.Platform.ItemHierarchy.SystemDefined);
            string st1 = "Server Count: " + allNVRs.Count + "\n";
            log.Debug(st1);

            Dictionary<string, string> connectionCameras = null;
            if (allNVRs.Count > 0)
            {
                List<Item> outNVRS = new List<Item>();
                foreach (Item item in allNVRs)
                {
                    string s1 = "Curent Item " + item.Name + "\n";
                    log.Debug(s1);

                    string gp;
                    if (NVRUniqueID.ContainsKey(item.Name))
                    {
                        gp = NVRUniqueID[item.Name];
                        if (item.FQID.Kind == Kind.Server)
                        {
                            if (gp == connectionID)
                            {
                                string s2 = "Curent Item added " + item.Name + "\n";
                                log.Debug(s2);
                                outNVRS.Add(item);
                            }
                        }
                    }
                }
                log.Debug("=============================================\n");
                foreach (Item NVR in outNVRS)
                {


                    List<Item> items = NVR.GetChildren();
                    log.Debug("For recoder " +
                        NVR.Name + " found children count : " +
                        items.Count);
                    // A new map is built per matching server; ConnectionCameraNames.Add throws
                    // ArgumentException if cameras are already stored for this connection, so
                    // fetching again needs a Logout first.
                    connectionCameras = new Dictionary<string, string>();
                    

                    FindAllCameras(connectionCameras, items, NVR.FQID.ServerId.Id, connectionID);
                    ConnectionCameraNames.Add(connectionID, connectionCameras);
                    log.Debug("----------------------------------------\n");
                    ServerName = NVR.Name;
                }
            }
            // Null when no server item matched.
            return connectionCameras;
        }

        /// <summary>
        /// Returns the camera item for a camera object ID; an unknown ID throws
        /// KeyNotFoundException.
        /// </summary>
        public Item GetFQID(string cameraID)
        {
            return allCameras[cameraID];
        }
        /// <summary>
        /// Walks the item tree depth-first: folders are recursed into, each non-folder camera not
        /// yet known is recorded with its microphone and presets, and other items are skipped. A
        /// camera ID already in allCameras, even from another connection, is left out of this
        /// connection's map.
        /// </summary>
        private void FindAllCameras(Dictionary<string, string> connectionCameras, List<Item> items, Guid recorderGuid, string connectionID)
        {
            log.Debug("FindAllCameras entered, items count:" +
                items.Count + "\n");
            foreach (Item item in items)
            {

                string sd0 = "Current Item:" + item.Name + "\n\n";
                log.Debug(sd0);
                if ((item.FQID.Kind == VideoOS.Platform.Kind.Camera) && (item.FQID.FolderType == FolderType.No))
                {
                    if (!allCameras.ContainsKey(item.FQID.ObjectId.ToString()))
                    {
                        allCameras[item.FQID.ObjectId.ToString()] = item;
                        connectionCameras[item.FQID.ObjectId.ToString()] = item.Name;

                        // If several related items are microphones, the last one read is kept.
                        if (item.HasRelated == VideoOS.Platform.HasRelated.Yes)
                        {
                            List<Item> list = new List<Item>();
                            list = item.GetRelated();
                            foreach (Item miconitem in list)
                            {
                                if (miconitem.FQID.Kind == VideoOS.Platform.Kind.Microphone)
                                {
                                    microphoneID[item.FQID.ObjectId.ToString()] = miconitem;
                                }
                            }
                        }
                        // Presets are read from the camera's children; each child becomes a preset
                        // keyed by its object ID string, and a repeated ID makes Add throw.
                        if ((item.HasChildren == VideoOS.Platform.HasChildren.Yes) || (item.HasRelated == VideoOS.Platform.HasRelated.Yes))
                        {
                            myCameraPresets = new Dictionary<string, KeyValuePair<string, FQID>>();

                            List<Item> list2 = new List<Item>();
                            list2 = item.GetChildren();
                            foreach (Item kp in list2)
                            {
                                string presetID = kp.FQID.ObjectIdString.ToString();
                                KeyValuePair<string, FQID> kv= new KeyValuePair<string, FQID>(kp.Name, kp.FQID);                                   
                                myCameraPresets.Add(presetID, kv);
                            }

                            // Cameras without presets get no entry, which is what HasPresets
                            // tests.
                            if (myCameraPresets.Count > 0)
                                CameraPresets.Add(item.FQID.ObjectId.ToString(),myCameraPresets);
                        }



                        Console.WriteLine("    -> having Camera {0} ", item.FQID.ObjectId);
                        Console.WriteLine("                     {0}", item.Name);
                    }
                }
                else if (item.FQID.FolderType != FolderType.No)
                {
                    log.Debug("Current Item is a folder. Call FindAllCameras again\n");
                    FindAllCameras(connectionCameras, item.GetChildren(), recorderGuid, connectionID);
                    
                }
            }
        }

        /// <summary>
        /// Returns the preset's FQID, or null when the camera has no presets or lacks that preset.
        /// </summary>
        public FQID GetPresetFQID(string cameraID, string presetID)
        {
            Dictionary<string, KeyValuePair<string, FQID>> presets = null;
            if (CameraPresets.ContainsKey(cameraID))
            {
                presets = CameraPresets[cameraID];
                if (presets.ContainsKey(presetID))
                {
                    return presets[presetID].Value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Returns preset ID to display name; a camera without presets throws KeyNotFoundException,
        /// so check HasPresets first.
        /// </summary>
        public Dictionary<string, string> GetCameraPresets(string cameraID)
        {
            Dictionary<string, string> presetIDForDisplay = new Dictionary<string, string>();
            Dictionary<string, KeyValuePair<string, FQID>> camPresets = CameraPresets[cameraID];


            foreach (KeyValuePair<string, KeyValuePair<string, FQID>> kp in camPresets)
            {
                string key = kp.Key;

                KeyValuePair<string, FQID> val = kp.Value;
                string val2 = val.Key;

                presetIDForDisplay.Add(key, val2);


            }
            return presetIDForDisplay;
        }

        /// <summary>
        /// Sends the start-recording control message to the camera's FQID; an unknown ID throws
        /// from GetFQID.
        /// </summary>
        public void StartRecording(string CameraID)
        {
            Item camItem = GetFQID(CameraID);
            EnvironmentManager.Instance.SendMessage(new Message(MessageId.Control.StartRecordingCommand), camItem.FQID);
        }
        /// <summary>
        /// Sends the stop-recording command the same way, with the same throw for an unknown ID.
        /// </summary>
        public void StopRecording(string CameraID)
        {
            Item camItem = GetFQID(CameraID);
            EnvironmentManager.Instance.SendMessage(new Message(MessageId.Control.StopRecordingCommand), camItem.FQID);
        }

        /// <summary>
        /// Creates a panel only for a camera of a fetched connection and ties it to that connection
        /// so Logout closes it; returns null otherwise, including when the camera's stored name is
        /// empty.
        /// </summary>
        public IVideoPanel GenerateVideoPanel(string cameraID)
        {
            string connectionID = "";
            if (GetCameraName(cameraID, ref connectionID) != "")
            {
                IVideoPanel panel = new MileStonePL(this);
                mPanelList.Add(panel, connectionID);
                return panel;
            }
            else
            {
                return null;
            }
        }
        public bool HasPresets(string CameraID)
        {
            return CameraPresets.ContainsKey(CameraID);
        }

        /// <summary>
        /// True only when FindAllCameras found a related microphone for the camera.
        /// </summary>
        public bool HasMicrophone(string cameraID)
        {
            return microphoneID.ContainsKey(cameraID);
        }

        /// <summary>
        /// status gets the link state from the feed, or false for a camera with no seeded status;
        /// record is set to false in every case.
        /// </summary>
        public void GetCameraStatus(string cameraID, ref bool record, ref bool status)
        {
            if (camerasStatus.ContainsKey(cameraID))
            {
                CameraStatus cs = camerasStatus[cameraID];
                status = cs.linked;
            }
            else
            {
                status = false;
            }
            record = false;
        }
    }
}
