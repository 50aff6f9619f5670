using System;
using System.IO;
using System.Management;

namespace Encryption
{
    /// <summary>
    /// The machine's fingerprint: processor id and system volume serial number.
    /// </summary>
    public class MachineCode
    {
        /// <summary>
        /// Processor id (WMI Win32_Processor.ProcessorId, e.g. "BFEBFBFF000506E3"); "" where WMI gives none.
        /// </summary>
        public string GetCInfo()
        {
            try
            {
                using (ManagementClass mc = new ManagementClass("Win32_Processor"))
                {
                    foreach (ManagementObject mo in mc.GetInstances())
                    {
                        object id = mo.Properties["ProcessorId"].Value;
                        if (id != null)
                        {
                            return id.ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// Serial number of the system volume as a decimal number (e.g. "3340058474"); "" where WMI gives none.
        /// </summary>
        public string GetHDid()
        {
            try
            {
                string drive = Path.GetPathRoot(Environment.SystemDirectory).TrimEnd(Path.DirectorySeparatorChar);
                using (ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + drive + "\""))
                {
                    object serial = disk["VolumeSerialNumber"];
                    if (serial != null)
                    {
                        return Convert.ToUInt32(serial.ToString(), 16).ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
            return "";
        }
    }
}
