/*
 * Turns the process command line into a shared table of named switches. ParseCommandLine must run
 * first: it stores the argument text in commandline, which GetParam splits on '/' to find each
 * switch, and the results go into param for other code to read.
 */
using System;
using System.Collections;

namespace MilestoneService
{
    class Global
    {
        public static Hashtable param = new Hashtable();
        public static string commandline = "";

        public static void ParseCommandLine(string type)
        {
            if (type == "console")
            {
                int pos1 = System.Environment.CommandLine.IndexOf("exe");
                commandline = (pos1 + 5 <= System.Environment.CommandLine.Length) ? System.Environment.CommandLine.Substring(pos1 + 5) : "";
            }


            param["ip"] = GetParam("ip");
            param["user"] = GetParam("user");
            param["password"] = GetParam("password");
            param["ListCameras"] = GetParam("ListCameras");
            param["domain"] = GetParam("domain");
            param["provider"] = GetParam("provider");
            param["authentication"] = GetParam("authentication");
            string connid = GetParam("connectionid");
            if (connid != null)
                connid = connid.Replace("\"", "");
            param["connectionid"] = connid;
        }

        public static string GetParam(string strParam)
        {
            string[] pieces = commandline.Split('/');
            // Matching is by prefix, so the first piece starting with the name wins, and its value
            // is everything after its first space, trimmed.
            foreach (string p in pieces)
                if (p.StartsWith(strParam))
                {
                    int pos = p.IndexOf(' ');
                    string strvalue = "";
                    if (pos >= 0)
                    {
                        strvalue = (p.Length > (pos + 1)) ? p.Substring(pos + 1) : "";
                        strvalue = strvalue.Trim();
                    }

                    if (string.IsNullOrEmpty(strvalue))
                    {
                        // A switch given without a value counts as a flag reading "true", except
                        // password, which becomes an empty string.
                        return (strParam == "password") ? "" : "true";
                    }
                    
                    return strvalue;
                }
            return null;
        }
    }
}
