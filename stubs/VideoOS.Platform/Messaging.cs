// Stand-in for the video management system's client SDK (VideoOS.Platform.Messaging): the messages
// that EnvironmentManager.SendMessage carries.
namespace VideoOS.Platform.Messaging
{
    public static class MessageId
    {
        public static class Control
        {
            public const string StartRecordingCommand = "Control.StartRecordingCommand";
            public const string StopRecordingCommand = "Control.StopRecordingCommand";
        }
    }

    public class Message
    {
        public Message(string messageId)
        {
            MessageId = messageId;
        }

        public string MessageId { get; private set; }
        public object Data { get; set; }
    }
}
