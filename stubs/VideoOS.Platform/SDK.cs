// Stand-in for the video management system's client SDK (VideoOS.Platform.SDK) and for its server,
// which Site plays from the site file that the environment variable VIDEOOS_SITE names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using VideoOS.Platform.SDK.Proxy.Central;

namespace VideoOS.Platform.SDK
{
    public static class Environment
    {
        static readonly Dictionary<Uri, CredentialCache> added = new Dictionary<Uri, CredentialCache>();

        /// <summary>Reads the site file anew.</summary>
        public static void Initialize()
        {
            Site.Load(System.Environment.GetEnvironmentVariable("VIDEOOS_SITE"));
        }

        /// <summary>The flag is not used by the stand-in.</summary>
        public static void AddServer(Uri uri, CredentialCache credentials, bool flag)
        {
            added[uri] = credentials;
        }

        /// <summary>Logs an added URI in when its host is in the site and its Basic or Negotiate
        /// credential matches that server's user and password (a Negotiate one also the server's
        /// domain, where the site gives one); anything else leaves it logged out.</summary>
        public static void Login(Uri uri, bool flag)
        {
            CredentialCache credentials;
            SiteServer server;
            if (added.TryGetValue(uri, out credentials) && Site.Servers.TryGetValue(uri.Host, out server))
            {
                NetworkCredential basic = credentials.GetCredential(uri, "Basic");
                NetworkCredential credential = basic ?? credentials.GetCredential(uri, "Negotiate");
                if (credential != null && credential.UserName == server.User && credential.Password == server.Password
                    && (basic != null || server.Domain == null || credential.Domain == server.Domain))
                    Site.LoggedIn[uri] = server;
            }
        }

        public static bool IsLoggedIn(Uri uri)
        {
            return Site.LoggedIn.ContainsKey(uri);
        }

        public static void Logout(Uri uri)
        {
            Site.LoggedIn.Remove(uri);
        }

        public static void RemoveServer(Uri uri)
        {
            added.Remove(uri);
        }
    }

    /// <summary>
    /// The server's part. A site file reads
    /// &lt;site&gt;&lt;server host user password [domain]&gt;&lt;folder name&gt;&lt;camera id name status&gt;&lt;preset id name/&gt;&lt;microphone id name/&gt;&lt;/camera&gt;&lt;/folder&gt;&lt;/server&gt;&lt;/site&gt;,
    /// folders nesting and cameras standing in a server or a folder. A camera's presets become its
    /// children and its microphones its related items. A camera's status is a Central.DeviceStatus,
    /// UnitOK when left out.
    /// </summary>
    public static class Site
    {
        static readonly Dictionary<string, Guid> kinds = new Dictionary<string, Guid>
        {
            { "server", Kind.Server }, { "folder", Kind.Camera }, { "camera", Kind.Camera },
            { "preset", Kind.Preset }, { "microphone", Kind.Microphone },
        };

        internal static Dictionary<string, SiteServer> Servers = new Dictionary<string, SiteServer>();
        internal static readonly Dictionary<Uri, SiteServer> LoggedIn = new Dictionary<Uri, SiteServer>();

        internal static void Load(string path)
        {
            Servers = new Dictionary<string, SiteServer>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(path))
                return;
            foreach (XElement server in XDocument.Load(path).Root.Elements("server"))
            {
                Servers[(string)server.Attribute("host")] = new SiteServer
                {
                    User = (string)server.Attribute("user"),
                    Password = (string)server.Attribute("password"),
                    Domain = (string)server.Attribute("domain"),
                    Item = ToItem(server, new ServerId { Id = Guid.NewGuid() }),
                    Devices = server.Descendants("camera").Select(camera => new Central.CentralDevice
                    {
                        guid = new Guid(camera.Attribute("id").Value).ToString(),
                        Name = (string)camera.Attribute("name"),
                        DeviceType = Central.DeviceType.VideoInChannel,
                        DeviceStatus = (Central.DeviceStatus)Enum.Parse(typeof(Central.DeviceStatus), (string)camera.Attribute("status") ?? "UnitOK"),
                    }).ToList(),
                };
            }
        }

        /// <summary>The server at this host reports that one of its cameras changed to this status:
        /// every open status feed of that server raises DeviceEvent.</summary>
        public static void ReportDeviceStatus(string host, string cameraId, Central.DeviceStatus status)
        {
            SiteServer server = Servers[host];
            Central.CentralDevice device = server.Devices.First(d => d.guid == cameraId);
            device.DeviceStatus = status;
            foreach (Central feed in server.Feeds.ToList())
                feed.Report(device);
        }

        /// <summary>Carries a command to the camera on the logged-in server that has it.</summary>
        internal static void Deliver(string messageId, Guid cameraId)
        {
            foreach (SiteServer server in LoggedIn.Values.Distinct().Where(s => s.Devices.Any(d => d.guid == cameraId.ToString())))
                Console.WriteLine("{0}: {1} to camera {2}", server.Item.Name, messageId, cameraId);
        }

        static Item ToItem(XElement element, ServerId serverId)
        {
            XAttribute id = element.Attribute("id");
            Item item = new Item
            {
                Name = (string)(element.Attribute("name") ?? element.Attribute("host")),
                FQID = new FQID
                {
                    ServerId = serverId,
                    Kind = kinds[element.Name.LocalName],
                    FolderType = element.Name == "folder" ? FolderType.UserDefined : FolderType.No,
                    ObjectId = id == null ? Guid.NewGuid() : new Guid(id.Value),
                },
            };
            foreach (XElement child in element.Elements())
                (child.Name == "microphone" ? item.Related : item.Children).Add(ToItem(child, serverId));
            return item;
        }
    }

    internal class SiteServer
    {
        public string User;
        public string Password;
        public string Domain;
        public Item Item;
        public List<Central.CentralDevice> Devices;
        public readonly List<Central> Feeds = new List<Central>();
    }
}
