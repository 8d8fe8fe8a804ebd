/*
 * Extension methods that read a log file's kind, date and numeric suffix from its name, laid out
 * as parts separated by underscores. Each method falls back to a default (Unknown,
 * DateTime.MinValue or 0) rather than failing on a name that does not match.
 */
using System;
using System.Globalization;

namespace MegaTron.Service.Support
{
    public static class LogFileTypeExtension
    {
        /// <summary>
        /// The prefix selects the family and the ending selects plain or encrypted, e.g.
        /// "gpnc_x.log" gives Gpnc and "gpnc_x.enc" gives GpncEncrypted. "fab" ignores the ending,
        /// and any other start stays Unknown. The test uses the whole string, so a leading
        /// directory stops any match.
        /// </summary>
        public static LogFileType GetFromLogFilePath(this string path)
        {
            LogFileType type = LogFileType.Unknown;

            if (path.StartsWith("fab"))
            {
                type = LogFileType.FabVuelous;
            }
            else if (path.StartsWith("gpnc"))
            {
                if (path.EndsWith("log"))
                {
                    type = LogFileType.Gpnc;
                }
                else
                {
                    type = LogFileType.GpncEncrypted;
                }
            }
            else if (path.StartsWith("megatron"))
            {
                if (path.EndsWith("log"))
                {
                    type = LogFileType.MegaTron;
                }
                else
                {
                    type = LogFileType.MegaTronEncrypted;
                }
            }

            return type;
        }

        /// <summary>
        /// The second part must be exactly eight digits in yyyyMMdd form; "megatron_x.log" yields
        /// "x.log", which fails and leaves MinValue.
        /// </summary>
        public static DateTime GetTimestampFromPath(this string path)
        {
            DateTime timestamp = DateTime.MinValue;

            var filename = path.Split('_');

            if (filename.Length > 1)
            {
                try
                {
                    if (DateTime.TryParseExact(filename[1], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime time))
                    {
                        timestamp = time;
                    }
                }
                catch
                {
                }
            }

            return timestamp;
        }

        /// <summary>
        /// "megatron_d_3" gives 3, but in "megatron_d_3.log" the third part is "3.log", which fails
        /// int.TryParse and gives 0.
        /// </summary>
        public static int GetExtensionFromPath(this string path)
        {
            int extension = 0;

            var filename = path.Split('_');

            if (filename.Length > 2)
            {
                try
                {
                    if (int.TryParse(filename[2], out int extensionCount))
                    {
                        extension = extensionCount;
                    }
                }
                catch
                {
                }
            }

            return extension;
        }
    }
}
