// Stand-in for the video management system's client SDK (VideoOS.Platform): only the types and
// members that VPlusMilestoneImp calls. The items come from the site file that Site loads.
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Platform.Messaging;

namespace VideoOS.Platform
{
    public static class Kind
    {
        public static readonly Guid Server = new Guid("5a0c4b1e-8a33-4c8e-9d55-1f0f2a6b7c01");
        public static readonly Guid Camera = new Guid("5a0c4b1e-8a33-4c8e-9d55-1f0f2a6b7c02");
        public static readonly Guid Microphone = new Guid("5a0c4b1e-8a33-4c8e-9d55-1f0f2a6b7c03");
        public static readonly Guid Preset = new Guid("5a0c4b1e-8a33-4c8e-9d55-1f0f2a6b7c04");
        public static readonly Guid PlaybackController = new Guid("5a0c4b1e-8a33-4c8e-9d55-1f0f2a6b7c05");
    }

    public enum ItemHierarchy { SystemDefined }
    public enum FolderType { No, UserDefined }
    public enum HasChildren { No, Yes }
    public enum HasRelated { No, Yes }

    public class ServerId
    {
        public Guid Id { get; set; }
    }

    public class FQID
    {
        public ServerId ServerId { get; set; }
        public Guid Kind { get; set; }
        public FolderType FolderType { get; set; }
        public Guid ObjectId { get; set; }
        public string ObjectIdString { get { return ObjectId.ToString(); } }
    }

    public class Item
    {
        internal readonly List<Item> Children = new List<Item>();
        internal readonly List<Item> Related = new List<Item>();

        public string Name { get; set; }
        public FQID FQID { get; set; }
        public HasChildren HasChildren { get { return Children.Count > 0 ? HasChildren.Yes : HasChildren.No; } }
        public HasRelated HasRelated { get { return Related.Count > 0 ? HasRelated.Yes : HasRelated.No; } }

        public List<Item> GetChildren() { return new List<Item>(Children); }
        public List<Item> GetRelated() { return new List<Item>(Related); }
    }

    public class Configuration
    {
        public static readonly Configuration Instance = new Configuration();

        /// <summary>The logged-in servers, with the site's folders and cameras (the camera hierarchy) under them.</summary>
        public List<Item> GetItemsByKind(Guid kind, ItemHierarchy hierarchy)
        {
            // Both arguments are ignored in this stub, which always returns the logged-in servers'
            // items. The SDK's method instead uses the kind to choose the items it returns.
            return SDK.Site.LoggedIn.Values.Select(server => server.Item).ToList();
        }
    }

    public class EnvironmentManager
    {
        public static readonly EnvironmentManager Instance = new EnvironmentManager();

        public void SendMessage(Message message, FQID destination)
        {
            // The stub ignores the message's Data and only prints a line for each logged-in server
            // that has the camera, unlike the SDK, which sends the message to its destination.
            SDK.Site.Deliver(message.MessageId, destination.ObjectId);
        }
    }
}
