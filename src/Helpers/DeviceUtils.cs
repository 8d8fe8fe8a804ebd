using Microsoft.Win32;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MegaTron.Helpers
{
    /// <summary>
    /// Facts about this machine.
    /// </summary>
    internal static class DeviceUtils
    {
        /// <summary>
        /// An id of this machine that stays the same from run to run (a hash of the system's machine id).
        /// </summary>
        public static string GetDeviceID()
        {
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(ReadMachineId() ?? Environment.MachineName))).ToString();
            }
        }

        private static string ReadMachineId()
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    return File.ReadAllText("/etc/machine-id").Trim();
                }

                using (var machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (var key = machine.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                {
                    return key?.GetValue("MachineGuid") as string;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
