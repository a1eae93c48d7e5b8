// Stand-in for the Unity engine: SystemInfo.deviceUniqueIdentifier, a stable id of this machine.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        static string id;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id == null)
                {
                    string seed = null;
                    foreach (string f in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
                        if (seed == null && File.Exists(f)) seed = File.ReadAllText(f).Trim();
                    if (string.IsNullOrEmpty(seed)) seed = Environment.MachineName;
                    id = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
                }
                return id;
            }
        }
    }
}
