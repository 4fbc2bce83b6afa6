using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using VARAC_Bot.Models;

namespace VARAC_Bot
{
    /// <summary>
    /// Settings, log, databases, tray icon and the helpers that the monitors share. The settings
    /// file, the log and the bot's database lie beside the program.
    /// </summary>
    internal static class Utils
    {
        public enum Events { VMail, CQ, Beacon, Broadcast, Relay }

        public static Dictionary<string, string> Config = new();

        /// <summary>
        /// Where the newest published version is read from (App.config, key UpdateUrl); empty means
        /// no check.
        /// </summary>
        internal static string UpdateUrl = ConfigurationManager.AppSettings["UpdateUrl"] ?? "";

        /// <summary>
        /// How long the station's own beacons and CQs may stay away before the bot warns.
        /// </summary>
        internal static TimeSpan BeaconPeriod = TimeSpan.FromHours(1);

        private static readonly string ConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VARAC_Bot.cfg");
        private static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VARAC_Bot.log");
        private const string LogTimeFormat = "yyyy-MM-dd HH:mm:ss";
        private static readonly object LogLock = new();

        private static readonly System.Threading.Timer BeaconTimer = new(BeaconMissing);

        private static readonly NotifyIcon TrayIcon = new()
        {
            Icon = (Icon)new ComponentResourceManager(typeof(FrmConfig)).GetObject("$this.Icon"),
            Text = "VarAC Bot",
        };

        /// <summary>
        /// A window of the thread that starts the bot, so that balloons asked for by the watchers'
        /// threads are shown by the thread that runs the message loop.
        /// </summary>
        private static readonly Control UiThread = CreateUiThreadControl();

        /// <summary>
        /// Reads the settings file into Config. With no settings yet the Bot Configuration dialog
        /// opens; false when it is closed without Save.
        /// </summary>
        public static bool LoadConfig()
        {
            if (!File.Exists(ConfigFile))
            {
                using FrmConfig frm = new();
                return frm.ShowDialog() == DialogResult.OK;
            }

            foreach (string line in File.ReadAllLines(ConfigFile))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    Config[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
            return true;
        }

        public static void SaveConfig()
        {
            File.WriteAllLines(ConfigFile, Config.Select(c => $"{c.Key}={c.Value}"));
        }

        /// <summary>
        /// Tells the user when the published version is newer than the running one. A failed check
        /// is logged and the start goes on.
        /// </summary>
        public static void CheckUpdates()
        {
            if (string.IsNullOrEmpty(UpdateUrl)) return;

            try
            {
                using WebClient client = new();
                Version latest = new(client.DownloadString(UpdateUrl).Trim());
                Version current = Assembly.GetExecutingAssembly().GetName().Version;
                if (latest > current)
                {
                    string text = $"A new version of the bot is available: V{latest} (running V{current})";
                    Log("Utils.CheckUpdates", text);
                    SendNotification(ToolTipIcon.Info, text);
                }
            }
            catch (Exception ex)
            {
                Log("Utils.CheckUpdates", $"Update check failed: {ex.Message}");
            }
        }

        public static void Log(string source, string text)
        {
            string time = DateTime.Now.ToString(LogTimeFormat, CultureInfo.InvariantCulture);
            lock (LogLock)
            {
                File.AppendAllText(LogFile, $"{time} [{source}] {text}{Environment.NewLine}");
            }
        }

        /// <summary>
        /// Drops the log entries older than seven days. A line with no date of its own belongs to
        /// the entry above it (messages with line breaks).
        /// </summary>
        public static void CleanupLog()
        {
            lock (LogLock)
            {
                if (!File.Exists(LogFile)) return;

                DateTime oldest = DateTime.Now.AddDays(-7);
                bool keep = true;
                List<string> kept = new();
                foreach (string line in File.ReadAllLines(LogFile))
                {
                    if (line.Length >= LogTimeFormat.Length &&
                        DateTime.TryParseExact(line.Substring(0, LogTimeFormat.Length), LogTimeFormat,
                            CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime time))
                    {
                        keep = time >= oldest;
                    }
                    if (keep) kept.Add(line);
                }
                File.WriteAllLines(LogFile, kept);
            }
        }

        public static VaracDbContext GetVaracDatabase() => new();

        public static VaracBotDbContext GetVaracBotDatabase() => new();

        /// <summary>
        /// Creates the bot's database when it is missing, then compacts it.
        /// </summary>
        public static void OptimizeDb()
        {
            using VaracBotDbContext database = GetVaracBotDatabase();
            database.Database.EnsureCreated();
            database.Database.ExecuteSqlRaw("VACUUM");
        }

        /// <summary>
        /// Sets each event's watermark to the newest time already in the main program's database,
        /// with the same filters as the monitor, so that what is there at start is not sent.
        /// </summary>
        public static void UpdateLastEvents()
        {
            using VaracDbContext varacDatabase = GetVaracDatabase();
            using VaracBotDbContext varacBotDatabase = GetVaracBotDatabase();

            Dictionary<Events, DateTime?> newest = new()
            {
                [Events.VMail] = varacDatabase.VaracVmails.Where(v => v.Folder_Id == 1).Max(v => v.Creation_Time),
                [Events.CQ] = varacDatabase.VaracCqframes.Where(c => c.Cqframe_Type_Id == 1).Max(c => c.Cqframe_Time),
                [Events.Beacon] = varacDatabase.VaracCqframes.Where(c => c.Cqframe_Type_Id == 2).Max(c => c.Cqframe_Time),
                [Events.Broadcast] = varacDatabase.VaracBroadcasts.Max(b => b.BroadcastTime),
                [Events.Relay] = varacDatabase.VaracRelays.Max(r => r.RelayNotificationTime),
            };

            foreach (KeyValuePair<Events, DateTime?> item in newest)
            {
                VaracBotLastEvent? lastEvent = varacBotDatabase.LastEvents.Find(item.Key.ToString());
                if (lastEvent == null)
                {
                    lastEvent = new VaracBotLastEvent { Event = item.Key.ToString() };
                    varacBotDatabase.LastEvents.Add(lastEvent);
                }
                lastEvent.LastTime = item.Value;
            }
            varacBotDatabase.SaveChanges();
        }

        /// <summary>
        /// A value from VarAC.ini in the configured folder; empty when it is not there.
        /// </summary>
        public static string GetVarACConfig(string section, string key)
        {
            string filePath = Path.Combine(Config["VaracPath"], "VarAC.ini");
            if (!File.Exists(filePath)) return "";

            using FileStream stream = new(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            using StreamReader reader = new(stream);

            string currentSection = "";
            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine()!.Trim();
                if (line.StartsWith('[') && line.EndsWith(']'))
                {
                    currentSection = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }

                int split = line.IndexOf('=');
                if (split > 0 && currentSection.Equals(section, StringComparison.OrdinalIgnoreCase) &&
                    line.Substring(0, split).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(split + 1).Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// Great-circle distance from the station's own locator to the given one, as "1234 km";
        /// empty when either locator cannot be read.
        /// </summary>
        public static string CalculateDistance(string locator)
        {
            if (!TryLocatorToPosition(GetVarACConfig("MY_INFO", "Mylocator"), out double lat1, out double lon1) ||
                !TryLocatorToPosition(locator, out double lat2, out double lon2))
            {
                return "";
            }

            const double EarthRadiusKm = 6371;
            double toRadians = Math.PI / 180;
            double a = Math.Pow(Math.Sin((lat2 - lat1) * toRadians / 2), 2) +
                       Math.Cos(lat1 * toRadians) * Math.Cos(lat2 * toRadians) *
                       Math.Pow(Math.Sin((lon2 - lon1) * toRadians / 2), 2);
            double km = 2 * EarthRadiusKm * Math.Asin(Math.Sqrt(a));
            return $"{Math.Round(km):0} km";
        }

        /// <summary>
        /// The centre of a Maidenhead square of 2, 4, 6 or 8 characters: letter pairs (A-R, then
        /// A-X) and digit pairs alternate, each dividing the square above it.
        /// </summary>
        private static bool TryLocatorToPosition(string locator, out double lat, out double lon)
        {
            lat = -90;
            lon = -180;
            locator = locator.Trim().ToUpperInvariant();
            if (locator.Length < 2 || locator.Length > 8 || locator.Length % 2 != 0) return false;

            double lonSize = 360, latSize = 180;
            for (int i = 0; i < locator.Length; i += 2)
            {
                bool letters = i % 4 == 0;
                int divisions = i == 0 ? 18 : letters ? 24 : 10;
                char origin = letters ? 'A' : '0';
                int x = locator[i] - origin, y = locator[i + 1] - origin;
                if (x < 0 || x >= divisions || y < 0 || y >= divisions) return false;

                lonSize /= divisions;
                latSize /= divisions;
                lon += x * lonSize;
                lat += y * latSize;
            }
            lon += lonSize / 2;
            lat += latSize / 2;
            return true;
        }

        public static string GeneratePIN()
        {
            return new Random().Next(0, 1000000).ToString("D6");
        }

        /// <summary>
        /// Feeds the watch over the station's own beacons: the bot warns when BeaconPeriod passes
        /// without another call.
        /// </summary>
        public static void BeaconMonitor()
        {
            BeaconTimer.Change(BeaconPeriod, System.Threading.Timeout.InfiniteTimeSpan);
        }

        public static void DisableBeaconMonitor()
        {
            BeaconTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }

        private static void BeaconMissing(object? state)
        {
            string emoji = char.ConvertFromUtf32(0x26A0);
            Telegram.SendMessage($"{emoji} No beacon or CQ from {GetVarACConfig("MY_INFO", "Mycall")} " +
                                 $"has been seen in the last {BeaconPeriod.TotalMinutes} minutes");
        }

        /// <summary>
        /// Shows the tray icon with its menu and runs the message loop until Exit.
        /// </summary>
        public static void StartNotificationSvc()
        {
            ContextMenuStrip menu = new();
            menu.Items.Add("Configuration", null, (_, _) =>
            {
                using FrmConfig frm = new();
                frm.ShowDialog();
            });
            menu.Items.Add("Exit", null, (_, _) => Application.Exit());
            TrayIcon.ContextMenuStrip = menu;
            TrayIcon.Visible = true;

            Application.Run();

            TrayIcon.Visible = false;
            TrayIcon.Dispose();
            menu.Dispose();
        }

        /// <summary>
        /// A balloon on the tray icon; the icon is shown for it when the message loop has not
        /// started yet.
        /// </summary>
        public static void SendNotification(ToolTipIcon icon, string text)
        {
            if (UiThread.InvokeRequired)
            {
                UiThread.BeginInvoke(new Action(() => SendNotification(icon, text)));
                return;
            }
            TrayIcon.Visible = true;
            TrayIcon.ShowBalloonTip(5000, "VarAC Bot", text, icon);
        }

        private static Control CreateUiThreadControl()
        {
            Control control = new();
            _ = control.Handle;
            return control;
        }
    }
}
