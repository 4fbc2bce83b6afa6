using System;

namespace VARAC_Bot
{
    internal class TrafficMonitor
    {
        /// <summary>
        /// Shared across change events; it controls which line a disconnect message reports.
        /// </summary>
        static int disconnectCounter = 0;
        public static FileSystemWatcher CreateFileTracker()
        {
            string? mainDir = Utils.Config["VaracPath"];

            FileSystemWatcher trafficWatcher = new()
            {
                Path = mainDir,
                Filter = "VarAC_traffic.log",

            };

            trafficWatcher.Changed += OnChanged;
            trafficWatcher.Error += OnError;
            trafficWatcher.Disposed += OnDispose;
            trafficWatcher.EnableRaisingEvents = true;
            return trafficWatcher;
        }

        /// <summary>
        /// Connection alerts look only at the log's last line, so a write that adds several lines
        /// reports only the last one.
        /// </summary>
        private static void OnChanged(object sender, FileSystemEventArgs e)
        {
            Utils.Log("TrafficMonitor.OnChanged", $"Fired by {e.ChangeType}");

            if (Utils.Config["ConnectionNotifications"].Equals("true"))
            {
                ParseTrafficLog();
            }

        }

        private static void OnDispose(object sender, EventArgs e)
        {
            Utils.Log("TrafficMonitor.OnDispose", $"The tracker is Dead!!!! {e}");
        }

        private static void OnError(object sender, ErrorEventArgs e)
        {
            Utils.Log("TrafficMonitor.OnError", e.GetException().Message);
        }

        private static void ParseTrafficLog()
        {
            string filePath = Path.Combine(Utils.Config["VaracPath"], "VarAC_traffic.log");

            string secondLineText = "";
            string firstLineText = "";

            using FileStream stream = new(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            using StreamReader reader = new(stream);

            // The whole file is read to keep the last two lines: firstLineText is the last line,
            // secondLineText the one before it.
            while (!reader.EndOfStream)
            {
                secondLineText = firstLineText;
                firstLineText = reader.ReadLine();
            }
            reader.Close();

            if(string.IsNullOrEmpty(firstLineText))
            {
                return; 
            }

            if (string.IsNullOrEmpty(secondLineText))
            {
                secondLineText = "";
            }

            // A normal line is "<time> - <event>", and anything with another number of " - " parts
            // is ignored.
            string[] firstLineSplit = firstLineText.Split(" - ");
            string[] secondLineSplit = secondLineText.Split(" - ");

            if (firstLineSplit.Length != 2)
            {
                return; // Log file not on normal state
            }

            if (string.IsNullOrWhiteSpace(firstLineSplit[1]))
            {
                return; // Log file not on normal state
            }

            if (firstLineSplit[1].StartsWith("CONNECTED TO"))
            {
                Telegram.SendMessage(char.ConvertFromUtf32(0x1F50C) + " " + firstLineSplit[1]);
                Utils.DisableBeaconMonitor(); // Do not feed back loop my own beacons when connected
            }

            if (firstLineSplit[1].StartsWith("DISCONNECTED FROM"))
            {
                string emojiDisconnect = char.ConvertFromUtf32(0x1F50C);
                string emojiNewConnect = char.ConvertFromUtf32(0x1F4C4);
                // Alternates on each disconnect event, because the watcher may fire twice for one
                // disconnect. Even counts send the disconnect line; odd counts send the line
                // before it, or the disconnect line when that one is not a normal line.
                Telegram.SendMessage(disconnectCounter++ % 2 == 0 || secondLineSplit.Length != 2 ? emojiDisconnect + " " + firstLineSplit[1] : emojiNewConnect +" " + secondLineSplit[1]);
                Utils.BeaconMonitor(); // Feed back loop again my own beacons when disconnected
            }

        }

    }
}
