using System;
using System.Collections.Generic;

namespace VideoPlusInterface
{
    /// <summary>
    /// Raised by a provider when a camera's signal changes; status is a text such as "SIGNAL STOP".
    /// </summary>
    public delegate void CameraEventDelegate(object sender, DateTime time, string cameraID, string status);

    /// <summary>
    /// A camera-system provider, loaded by MilestoneService from VPlus&lt;PROVIDER&gt;Imp.dll. Its state is
    /// kept per connection ID.
    /// </summary>
    public interface INVRProvider
    {
        Dictionary<string, Dictionary<string, string>> ConnectionCameraNames { get; }
        event CameraEventDelegate CameraEvent;

        void Initialize();
        void SetConfiguration(Dictionary<string, string> configuration);
        bool Login(string connectionID, string IPAddress, string User, string Password, string Domain, string Authentication);
        bool Logout(string connectionID);
        Dictionary<string, string> FetchCamerasFromServer(string connectionID);
        string GetCameraName(string cameraID);
        Dictionary<string, string> GetCameraPresets(string cameraID);
        bool HasPresets(string CameraID);
        bool HasMicrophone(string cameraID);
        void StartRecording(string CameraID);
        void StopRecording(string CameraID);
        IVideoPanel GenerateVideoPanel(string cameraID);
        void GetCameraStatus(string cameraID, ref bool record, ref bool status);
    }
}
