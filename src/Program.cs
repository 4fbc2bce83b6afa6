/*
 * Starts the bot. After UI setup, an update check and config loading, it logs its version, trims
 * the log, optimizes the database and refreshes the watermarks. It then starts the database and
 * traffic watchers and hands control to Utils.StartNotificationSvc. Both watchers are disposed
 * once that call returns.
 */
using System.Threading;

namespace VARAC_Bot
{
    internal static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            ApplicationConfiguration.Initialize();

            Utils.CheckUpdates();

            // Stops at once when the config fails to load, because every later step reads
            // Utils.Config.
            if (!Utils.LoadConfig())
            { 
                return;
            }

            // Falls back to 0.0.0 when the assembly has no version.
            Version varacBotVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version 
                                      ?? new Version("0.0.0");
            Utils.Log("Main", $"Bot V{varacBotVersion} started");

            Utils.CleanupLog();
            Utils.Log("Main", "Log cleaned");

            Utils.OptimizeDb();
            Utils.Log("Main", "Db Optimized");

            Utils.UpdateLastEvents(); // Make sure all data is up-to-date. Do not notify latest events already on the database
            Utils.Log("Main", "Last events updated");

            // The watchers start only after the watermarks are refreshed, so their first checks
            // compare against current times.
            FileSystemWatcher databaseTracker = Monitor.CreateFileTracker();
            Utils.Log("Main", "Database tracker started");

            FileSystemWatcher trafficTracker = TrafficMonitor.CreateFileTracker();
            Utils.Log("Main", "Traffic tracker started");

            Utils.StartNotificationSvc();

            databaseTracker.Dispose();
            trafficTracker.Dispose();

            Utils.Log("Main", "Bot finished");
        }
    }
}
