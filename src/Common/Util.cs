/*
 * Static helpers used by the business classes: a lowercase hex MD5 digest of a string, ordering
 * and fitting of time periods that may cross midnight, and a WMI lookup of MAC addresses. The time
 * helpers build on TimePeriod, which moves an end earlier than its start into the next day.
 */
using System;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace RalneVex.Common
{
    /// <summary>
    /// A collection of utility functions.
    /// </summary>
    public class Util
    {
        /// <summary>
        /// Creates the md5 key.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns></returns>
        public static string CreateMd5Key(string code)
        {
            var md5 = MD5.Create();
            var encoded = md5.ComputeHash(Encoding.Default.GetBytes(code));
            var md5Sb = new StringBuilder();
            foreach (var b in encoded)
            {
                // Each byte becomes two lowercase hex digits, so the 16-byte digest gives a
                // 32-character string.
                md5Sb.AppendFormat("{0:x2}", b);
            }
            return md5Sb.ToString();
        }

        internal static int SortTimePeriods(TimeSpan startTimePeriod, TimeSpan endTimePeriod, TimeSpan startFirstTime,
            TimeSpan endFirstTime, TimeSpan startSecondTime, TimeSpan endSecondTime)
        {
            var parentTimePeriod = new TimePeriod(startTimePeriod, endTimePeriod);
            var firstTime = new TimePeriod(startFirstTime, endFirstTime);
            var secondTime = new TimePeriod(startSecondTime, endSecondTime);
            // A period that starts before the parent starts is treated as after midnight and moved
            // one day later. Example: parent 22:00-06:00, first 23:00-23:30, second 01:00-01:30;
            // the second becomes 25:00-25:30, so the result is -1.
            if (firstTime.StartsBefore(parentTimePeriod))
            {
                firstTime += TimeSpan.FromDays(1);
            }
            if (secondTime.StartsBefore(parentTimePeriod))
            {
                secondTime += TimeSpan.FromDays(1);
            }
            return firstTime.CompareTo(secondTime);
        }

        internal static int TimeInsideTime(ref TimeSpan startFirstTime, ref TimeSpan endFirstTime, TimeSpan startSecondTime,
            TimeSpan endSecondTime)
        {
            var addDay = false;
            TimeSpan oneDay = TimeSpan.FromDays(1);
            // A second period whose end is not after its start is taken to run into the next day,
            // and addDay records this for the final step.
            if (startSecondTime >= endSecondTime)
            {
                endSecondTime += oneDay;
                addDay = true;
            }
            // An empty first period returns 1 before any ref argument changes.
            if (startFirstTime == endFirstTime)
            {
                return 1;
            }
            var addedStart = TimeSpan.Zero;
            var addedEnd = TimeSpan.Zero;
            if (startFirstTime > endFirstTime)
            {
                // This writes the ref end a day later, and the caller sees it whichever code is
                // returned.
                endFirstTime = endFirstTime + oneDay;
                addedStart = startFirstTime;
                addedEnd = endFirstTime;
            }
            else
            {
                if (addDay)
                {
                    addedStart = startFirstTime + oneDay;
                    addedEnd = endFirstTime + oneDay;
                }
            }
            var start = false;
            // When the first period starts earlier, the shifted copies decide the 2 and 3 results;
            // they stay zero when neither period wraps.
            if (startFirstTime < startSecondTime)
            {
                start = true;
                if (addedStart < startSecondTime)
                {
                    return 2;
                }
            }
            if ((endFirstTime > endSecondTime) && !start || (addedEnd > endSecondTime) && start)
            {
                return 3;
            }
            if (!addDay)
            {
                return 0;
            }
            // The ref arguments get the shifted times only when the second period wraps.
            startFirstTime = addedStart;
            endFirstTime = addedEnd;
            return 0;
        }

        internal static string GetMacAddress()
        {
            try
            {
                var managementScope = new ManagementScope("\\\\" + Environment.MachineName + "\\root\\cimv2");
                var query = new ObjectQuery(
                    "SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'TRUE'");
                using var searcher = new ManagementObjectSearcher(managementScope, query);
                using var managementObjects = searcher.Get();
                // Adapters with a null MAC value are dropped, and the rest are joined with
                // semicolons.
                var macAddresses = managementObjects.OfType<ManagementObject>()
                    .Where(managementObject => managementObject["MacAddress"] != null)
                    .Select(managementObject => managementObject["MACAddress"].ToString());
                return string.Join(";", macAddresses);
            }
            catch
            {
                // Any failure in the WMI query gives an empty string instead of an exception.
                return "";
            }
        }
    }
}
