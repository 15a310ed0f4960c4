// Stand-in for the video management system's client SDK (VideoOS.Platform.Login).
using System;
using System.Net;

namespace VideoOS.Platform.Login
{
    public static class Util
    {
        /// <summary>A cache that holds the user's credential for the server's URI and the given scheme
        /// ("Basic" or "Negotiate").</summary>
        public static CredentialCache BuildCredentialCache(Uri uri, string user, string password, string authenticationType)
        {
            CredentialCache cache = new CredentialCache();
            cache.Add(uri, authenticationType, new NetworkCredential(user, password));
            return cache;
        }
    }

    public class LoginSettings
    {
    }

    public static class LoginSettingsCache
    {
        /// <summary>The settings of a logged-in server, null for any other.</summary>
        public static LoginSettings GetLoginSettings(string serverUri)
        {
            return SDK.Site.LoggedIn.ContainsKey(new Uri(serverUri)) ? new LoginSettings() : null;
        }
    }
}
