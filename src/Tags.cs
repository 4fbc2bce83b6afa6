/*
 * Holds four static tag sets, one per notification kind, filled from VarAC_alert_tags.conf in the
 * configured folder. ReadConfig clears the sets and parses each comma-separated line. It adds the
 * line's first field to every set whose flag is "1" among the four '|' parts of the fifth field.
 * Monitor reads the sets after each reload.
 */
namespace VARAC_Bot
{
    internal class Tags
    {
        /// <summary>
        /// These sets are shared static state that ReadConfig refills in place, and a HashSet drops
        /// duplicate tags.
        /// </summary>
        public static HashSet<string> Beacons = [];
        public static HashSet<string> Cqs = [];

        public static HashSet<string> Broadcasts = [];

        public static HashSet<string> Vmails = [];

        public static void ReadConfig()
        {
            string filePath = Path.Combine(Utils.Config["VaracPath"], "VarAC_alert_tags.conf");

            // The sets are cleared before reading, so a missing or unreadable file leaves them all
            // empty, and the failure is logged. With the tag filter on, every item is then dropped.
            Beacons.Clear();
            Cqs.Clear();
            Broadcasts.Clear();
            Vmails.Clear();

            // FileShare.ReadWrite lets the file be read while another process still holds it open
            // for writing.
            try
            {
                using FileStream stream = new(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                using StreamReader reader = new(stream);

                while (!reader.EndOfStream)
                {
                    ParseLine(reader.ReadLine());
                }

                reader.Close();
            }
            catch (Exception ex)
            {
                Utils.Log("Tags.ReadConfig", ex.Message);
            }

        }

        /// <summary>
        /// Expects a comma-separated line with the tag in field 0 and four '|' flags in field 4. A
        /// line with fewer than five fields is skipped.
        /// </summary>
        private static void ParseLine(string? line)
        {

            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            var split = line.Split(',');

            if (split.Length < 5) return;

            // For example, "AB1CD,x,x,x,1|0|0|1" adds "AB1CD" to Beacons and Vmails, and fields 1
            // to 3 are not used.
            if (IsBeacon(split[4]))
            {
                Beacons.Add(split[0]);
            }

            if (IsCq(split[4]))
            {
                Cqs.Add(split[0]);
            }

            if (IsBroadcast(split[4]))
            {
                Broadcasts.Add(split[0]);
            }

            if (IsVmail(split[4]))
            {
                Vmails.Add(split[0]);
            }
        
        }


        private static bool IsBeacon(string flags)
        {
            string[] split = flags.Split('|');

            if (split == null) return false;

            // The flags must be exactly four parts, in the order beacon, CQ, broadcast, vmail.
            // Only "1" counts as set, so "1|1|1" or " 1|0|0|0" sets nothing.
            if (split.Length != 4) return false;

            return split[0].Equals("1");
        }

        private static bool IsCq(string flags)
        {
            string[] split = flags.Split('|');

            if (split == null) return false;

            if (split.Length != 4) return false;

            return split[1].Equals("1");
        }

        private static bool IsBroadcast(string flags)
        {
            string[] split = flags.Split('|');

            if (split == null) return false;

            if (split.Length != 4) return false;

            return split[2].Equals("1");
        }

        private static bool IsVmail(string flags)
        {
            string[] split = flags.Split('|');

            if (split == null) return false;

            if (split.Length != 4) return false;

            return split[3].Equals("1");
        }

    }
}
