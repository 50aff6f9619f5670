// Stand-in for Encryption.MachineCode, the hardware fingerprint that RegisterGenerator.RegisterCode.GetHardID reads:
// a device the program does not rebuild, so this plain replacement reads this machine's identifiers instead of the
// Windows ones (processor id and system volume serial number). It is not the product's own code.
using System;
using System.IO;
using System.Text;

namespace Encryption
{
    public class MachineCode
    {
        /// <summary>
        /// The first processor's signature from /proc/cpuinfo (family, model, stepping or implementer, architecture,
        /// variant, part, revision), each value in hex; "" where the file is missing.
        /// </summary>
        public string GetCInfo()
        {
            string[] keys = { "cpu family", "model", "stepping", "CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision" };
            StringBuilder id = new StringBuilder();
            try
            {
                foreach (string line in File.ReadLines("/proc/cpuinfo"))
                {
                    if (line.Trim() == "" && id.Length > 0)
                    {
                        break;
                    }
                    string[] field = line.Split(':');
                    if (field.Length == 2 && Array.IndexOf(keys, field[0].Trim()) >= 0)
                    {
                        string value = field[1].Trim();
                        id.Append((value.StartsWith("0x") ? Convert.ToInt32(value, 16) : int.Parse(value)).ToString("X"));
                    }
                }
            }
            catch (Exception)
            {
            }
            return id.ToString();
        }

        /// <summary>
        /// The system's installation id (/etc/machine-id) in place of the volume serial number: its first 32 bits as a
        /// decimal number (e.g. "3340058474"); "" where the file is missing.
        /// </summary>
        public string GetHDid()
        {
            try
            {
                return Convert.ToUInt32(File.ReadAllText("/etc/machine-id").Substring(0, 8), 16).ToString();
            }
            catch (Exception)
            {
            }
            return "";
        }
    }
}
