/*
 * Connects to a video recorder through a plug-in provider DLL and writes its camera list to an XML
 * file. Main reads the switches parsed by Global and loads the provider named by /provider through
 * CreateProviderInstance. It then logs in, fetches cameras for the given connection id, and writes
 * each camera with any presets to the path in /ListCameras before logging out. A missing switch,
 * an unloadable provider or a failed login ends the run early.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using VideoPlusInterface;
using System.Reflection;

namespace MilestoneService
{
    class Program
    {
        static void Main(string[] args)
        {
            Global.ParseCommandLine("console");

            string IPAddress, User, Password,ListCameras, Domain, Provider, Authentication, connectionid;
            // All eight switches must be present, authentication included; a switch given without
            // a value still passes, because GetParam returns "true" (or "" for password).
            string[] switches = { "ip", "user", "password", "ListCameras", "domain", "provider", "authentication", "connectionid" };
            foreach (string str in switches)
            {
                if (Global.param[str] == null)
                {
                    Console.WriteLine("Missing parameter:" + str);
                    Console.ReadKey();
                    return;
                }
            }

            IPAddress = Global.param["ip"].ToString();
            User = Global.param["user"].ToString();    
            Password = Global.param["password"].ToString();    
            ListCameras = Global.param["ListCameras"].ToString();
            Domain = Global.param["domain"].ToString();
            Provider = Global.param["provider"].ToString();
            connectionid = Global.param["connectionid"].ToString();
            

            Authentication = "";
            if (Global.param["authentication"] != null)
            {
                Authentication = Global.param["authentication"].ToString();
            }

            INVRProvider ivp = null;

            // The upper-cased name forms the DLL file name, so /provider abc loads VPlusABCImp.dll
            // from the application directory.
            Provider = Provider.ToUpper();
            if (Provider != "")
            {
                ivp = CreateProviderInstance(Provider);

            }
            
            if (ivp == null)
            {
                MessageBox.Show("Cannot find the dll file \"VPlus" + Provider + "Imp.dll\" corresponding to the DVR. Please make sure that the DVR name is correct.");
                Application.Exit();
                return;
            }

            // The provider is initialized, logged in, then asked for cameras, all under the same
            // connection id that is later used to read ConnectionCameraNames and to log out.
            ivp.Initialize();

            var builder = new System.Text.StringBuilder();
            // A failed login returns without calling Logout, and it waits for a key so the message
            // stays visible.
            if (!ivp.Login(connectionid, IPAddress, User, Password, Domain, Authentication))
            {
                builder.AppendFormat("Failed to connected to {0}", IPAddress);                
                Console.WriteLine(builder);
                Console.WriteLine("");
                Console.WriteLine("Press any key");
                Console.ReadKey();  
                return;
            }
            builder.AppendFormat("Connected to {0}", IPAddress);
            ivp.FetchCamerasFromServer(connectionid);

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();


            System.Xml.XmlNode docNode = doc.CreateNode(System.Xml.XmlNodeType.XmlDeclaration, "", "");
            doc.AppendChild(docNode);

            System.Xml.XmlElement data = doc.CreateElement("", "data", "");
            doc.AppendChild(data);

            // The camera table is looked up under the same connection id that was passed to
            // FetchCamerasFromServer.
            Dictionary<string, string> cameraNames = ivp.ConnectionCameraNames[connectionid];

            // The output has the shape <data><Camera ID=".." Name=".."><Preset ID=".."
            // Name=".."/></Camera></data>, with one Camera per key and Preset children only when
            // HasPresets is true.
            foreach (string id in cameraNames.Keys)
            {

                System.Xml.XmlElement camera = doc.CreateElement("", "Camera", "");
                System.Xml.XmlAttribute cameraAttr = doc.CreateAttribute("ID");
                cameraAttr.Value = id;
                camera.SetAttributeNode(cameraAttr);
                cameraAttr = doc.CreateAttribute("Name");
                cameraAttr.Value = cameraNames[id];
                camera.SetAttributeNode(cameraAttr);

                if (ivp.HasPresets(id))
                {
                    Dictionary<String, String> presets = ivp.GetCameraPresets(id);
                    foreach (KeyValuePair<String, String> kvp in presets)
                    {
                        System.Xml.XmlElement preset = doc.CreateElement("", "Preset", "");
                        System.Xml.XmlAttribute presetAttr = doc.CreateAttribute("ID");
                        presetAttr.Value = kvp.Key;
                        preset.SetAttributeNode(presetAttr);
                        presetAttr = doc.CreateAttribute("Name");
                        presetAttr.Value = kvp.Value;
                        preset.SetAttributeNode(presetAttr);
                        camera.AppendChild(preset);

                    }                    
                }
                data.AppendChild(camera);
            }
            
            try
            {
                // ListCameras is the output path; if the switch had no value it holds the string
                // "true", so the file is named true. A save failure is only printed, and Logout
                // still runs.
                doc.Save(ListCameras);
            }            
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }         

            
            ivp.Logout(connectionid);

        }


        /// <summary>
        /// Creates the Provider Instance for the DVR.
        /// </summary>
        /// <param name="provider">the upper-cased provider name that the DLL name is built from</param>
        public static INVRProvider CreateProviderInstance(string provider)
        {
            // Loads VPlus{provider}Imp.dll from the base directory and creates the first type
            // found that implements INVRProvider, using Activator, so that type needs a
            // parameterless constructor.
            try
            {
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                Assembly assembly = Assembly.LoadFrom(baseDirectory + "VPlus" + provider + "Imp.dll");

                Type providerType = null;
                if (assembly != null)
                {
                    foreach (Type t in assembly.GetTypes())
                    {
                        Type[] ints = t.GetInterfaces();
                        foreach (Type intType in ints)
                        {
                            if (intType == typeof(INVRProvider))
                            {
                                providerType = t;
                                break;
                            }
                        }

                        if (providerType != null)
                            break;
                    }


                    // Returns null when no type implements the interface; any exception from
                    // loading, listing types or construction also becomes null, which Main reports
                    // as a missing DLL.
                    if (providerType != null)
                    {
                        return (INVRProvider)Activator.CreateInstance(providerType);
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
