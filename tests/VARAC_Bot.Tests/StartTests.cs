/*
 * Checks two start-up steps through their visible effect, the log file beside the test assembly.
 * CheckUpdates is pointed at a file URL or a closed port, and CleanupLog is given a hand-written
 * log.
 */
using System.Globalization;
using Xunit;

namespace VARAC_Bot.Tests
{
    /// <summary>
    /// What Program.Main does before the watchers start: the update check and the log cleanup.
    /// </summary>
    public class StartTests
    {
        private static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VARAC_Bot.log");

        private static string CheckUpdatesAgainst(string url)
        {
            // Deleting the log first means the returned text comes from this check alone; an empty
            // result means nothing was logged.
            File.Delete(LogFile);
            Utils.UpdateUrl = url;
            try
            {
                Utils.CheckUpdates();
            }
            finally
            {
                // This is reset in finally so a failing check cannot leave later tests pointed at
                // this address.
                Utils.UpdateUrl = "";
            }
            return File.Exists(LogFile) ? File.ReadAllText(LogFile) : "";
        }

        [Fact]
        public void UpdateCheckTellsANewerVersionOnlyAndLogsAFailure()
        {
            string published = Path.GetTempFileName();
            try
            {
                Version running = typeof(Utils).Assembly.GetName().Version;

                // A version one minor step above the running assembly must be announced; the same
                // version, written next, must log nothing.
                File.WriteAllText(published, $"{running.Major}.{running.Minor + 1}.0\n");
                Assert.Contains($"A new version of the bot is available: V{running.Major}.{running.Minor + 1}.0", CheckUpdatesAgainst(new Uri(published).AbsoluteUri));

                File.WriteAllText(published, running.ToString());
                Assert.Equal("", CheckUpdatesAgainst(new Uri(published).AbsoluteUri));

                // Port 1 on loopback refuses the connection, which drives the failure path.
                Assert.Contains("[Utils.CheckUpdates] Update check failed", CheckUpdatesAgainst("http://127.0.0.1:1/version"));
            }
            finally
            {
                File.Delete(published);
            }
        }

        [Fact]
        public void CleanupLogDropsEntriesOlderThanSevenDays()
        {
            string old = DateTime.Now.AddDays(-8).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            string recent = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            // The second line of each entry has no timestamp, so it must go with its entry:
            // dropped with the 8-day-old entry and kept with the 6-day-old one.
            File.WriteAllLines(LogFile, new[]
            {
                $"{old} [Telegram.SendMessage] Sending message: old", "old second line",
                $"{recent} [Telegram.SendMessage] Sending message: recent", "recent second line",
            });

            Utils.CleanupLog();

            Assert.Equal(new[] { $"{recent} [Telegram.SendMessage] Sending message: recent", "recent second line" }, File.ReadAllLines(LogFile));
        }
    }
}
