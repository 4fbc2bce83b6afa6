/*
 * Gives each test its own folder with the main program's settings, alert tags, an empty traffic
 * log and a database built from the schema script. It also starts a local Bot API server whose
 * output is captured as text. The constructor then fills Utils.Config and resets the bot's own
 * database and watermark before any tracker starts. Parallel runs are off because Utils.Config,
 * Utils.BeaconPeriod, the environment variable and the log file are shared.
 */
using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;
using TelegramServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VARAC_Bot.Tests
{
    /// <summary>
    /// A main-program folder laid from stubs/varac, the stand-in Telegram server, and the bot's
    /// settings and database made ready as Program.Main makes them.
    /// </summary>
    internal sealed class Station : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "varac-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The server writes here through a synchronized wrapper, and Split reads it on the test
        /// thread.
        /// </summary>
        private readonly StringWriter sent = new();
        private readonly BotApiServer server;

        public Station(params (string Key, string Value)[] settings)
        {
            string stubs = Path.Combine(FindRepoRoot(), "stubs", "varac");
            Directory.CreateDirectory(Folder);
            File.Copy(Path.Combine(stubs, "VarAC.ini"), Path.Combine(Folder, "VarAC.ini"));
            File.Copy(Path.Combine(stubs, "VarAC_alert_tags.conf"), Path.Combine(Folder, "VarAC_alert_tags.conf"));
            File.WriteAllText(Path.Combine(Folder, "VarAC_traffic.log"), "");
            Execute(File.ReadAllText(Path.Combine(stubs, "VarAC.sql")));

            // Binding to port 0 lets the system pick a free port, which is released and handed to
            // the server.
            TcpListener probe = new(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new BotApiServer(port, "test_bot", TextWriter.Synchronized(sent));
            server.Start();
            Environment.SetEnvironmentVariable("TELEGRAM_BOT_API_URL", $"http://127.0.0.1:{port}");

            Utils.Config = new()
            {
                ["VaracPath"] = Folder, ["Token"] = "42:secret", ["UserID"] = BotApiServer.UserId.ToString(),
                ["VmailNotifications"] = "true", ["CQNotifications"] = "true", ["BeaconNotifications"] = "true",
                ["BroadcastNotifications"] = "true", ["RelayNotifications"] = "true", ["ConnectionNotifications"] = "true",
                ["CqTagFilter"] = "false", ["BeaconTagFilter"] = "false", ["BroadcastTagFilter"] = "false", ["VmailTagFilter"] = "false",
            };
            // These are applied after the defaults, so a test's pairs win.
            foreach (var (key, value) in settings) Utils.Config[key] = value;

            // Removes the bot database left by an earlier test, so OptimizeDb and UpdateLastEvents
            // run on a fresh one.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VARAC_Bot.db"));
            Utils.OptimizeDb();
            Utils.UpdateLastEvents();
        }

        public void Post(string text) => server.Post(text);

        /// <summary>Acts as the main program writing its database.</summary>
        public void Execute(string sql)
        {
            using SqliteConnection connection = new($"Data Source={Path.Combine(Folder, "VarAC.db")}");
            connection.Open();
            using SqliteCommand command = new(sql, connection);
            command.ExecuteNonQuery();
        }

        public void AppendTraffic(string line) =>
            File.AppendAllText(Path.Combine(Folder, "VarAC_traffic.log"), line + Environment.NewLine);

        /// <summary>
        /// The messages that the bot sent, once at least <paramref name="count"/> have arrived
        /// (or the wait is over) and nothing more came for a while.
        /// </summary>
        public string[] Messages(int count, double settleSeconds = 1.5)
        {
            // After 15 seconds it returns whatever has arrived, so a missing message shows up as a
            // short array rather than a hang. The settle sleep then catches extra messages such as
            // resends.
            DateTime end = DateTime.Now.AddSeconds(15);
            while (Split().Length < count && DateTime.Now < end) Thread.Sleep(100);
            Thread.Sleep(TimeSpan.FromSeconds(settleSeconds));
            return Split();
        }

        /// <summary>
        /// The marker must carry the same id that was set as UserID. RemoveEmptyEntries drops the
        /// empty piece before the first marker, and TrimEnd strips line breaks from the end of each
        /// message.
        /// </summary>
        private string[] Split() =>
            sent.ToString().Split(new[] { "sendMessage to 1001: " }, StringSplitOptions.RemoveEmptyEntries)
                .Select(m => m.TrimEnd('\r', '\n')).ToArray();

        public void Dispose()
        {
            server.Stop();
            Directory.Delete(Folder, true);
        }

        internal static string FindRepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar))!;
            return dir;
        }
    }
}
