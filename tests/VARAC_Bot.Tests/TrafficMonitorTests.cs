/*
 * Tests TrafficMonitor, which sends connection events appended to the traffic log, and the beacon
 * watch, which warns when the station's own beacons or CQs stop. Tests that shorten
 * Utils.BeaconPeriod restore it to one hour in finally, so later tests see no warning.
 */
using Xunit;

namespace VARAC_Bot.Tests
{
    /// <summary>
    /// Connection events from the traffic log, and the watch over the station's own beacons.
    /// </summary>
    public class TrafficMonitorTests
    {
        [Fact]
        public void ConnectionEventsAreSentAndAConnectStopsTheBeaconWatch()
        {
            using Station station = new();
            // Five seconds is shorter than the final wait below, so a watch left running would add
            // a warning to the list.
            Utils.BeaconPeriod = TimeSpan.FromSeconds(5);
            try
            {
                using FileSystemWatcher watcher = TrafficMonitor.CreateFileTracker();
                station.AppendTraffic("2026-01-01 10:00:00 - CONNECTED TO K1ABC");
                // A settle time of 0 returns as soon as the count is reached, so the next line is
                // appended right after the previous message arrives.
                station.Messages(1, 0);
                // The disconnect starts the watch; the connect that follows stops it.
                station.AppendTraffic("2026-01-01 10:05:00 - DISCONNECTED FROM K1ABC");
                station.Messages(2, 0);
                station.AppendTraffic("2026-01-01 10:05:30 - CONNECTED TO W2XYZ");
                station.Messages(3, 0);
                // A line with dashes but no connect or disconnect must send nothing.
                station.AppendTraffic("2026-01-01 10:06:00 - Some other event - with parts");

                // A fourth message never comes, so Messages waits its full 15 seconds plus 6 of
                // settling, well beyond the five-second period.
                Assert.Equal(new[]
                {
                    "\U0001F50C CONNECTED TO K1ABC",
                    "\U0001F50C DISCONNECTED FROM K1ABC",
                    "\U0001F50C CONNECTED TO W2XYZ",
                }, station.Messages(4, 6));
            }
            finally
            {
                Utils.BeaconPeriod = TimeSpan.FromHours(1);
            }
        }

        [Fact]
        public void DisconnectIsSentWhenNoEventStandsBeforeIt()
        {
            using Station station = new();
            using FileSystemWatcher watcher = TrafficMonitor.CreateFileTracker();
            // The log's only line, then a line after one of no event: one of the two falls on an
            // odd count, which would send the event before it.
            station.AppendTraffic("2026-01-01 10:05:00 - DISCONNECTED FROM K1ABC");
            station.Messages(1, 0);
            station.AppendTraffic("Session closed");
            station.Messages(1);
            station.AppendTraffic("2026-01-01 10:06:00 - DISCONNECTED FROM W2XYZ");

            Assert.Equal(new[]
            {
                "\U0001F50C DISCONNECTED FROM K1ABC",
                "\U0001F50C DISCONNECTED FROM W2XYZ",
            }, station.Messages(2));
        }

        [Fact]
        public void OwnCqIsNotSentButFeedsTheBeaconWatchWhichWarnsAfterItsPeriod()
        {
            using Station station = new();
            // Two seconds lets the warning arrive within the 15-second wait of Messages(1).
            Utils.BeaconPeriod = TimeSpan.FromSeconds(2);
            try
            {
                using FileSystemWatcher watcher = Monitor.CreateFileTracker();
                station.Execute("INSERT INTO cqframe(cqframe_time, cqframe_type_id, from_callsign) VALUES('2026-01-01 10:00:00', 1, 'N0CALL');");

                string[] messages = station.Messages(1);
                // The CQ itself must not be sent. The lone message is the warning, checked by
                // prefix only because the rest of its text is not pinned.
                Assert.Single(messages);
                Assert.StartsWith("\u26A0 No beacon or CQ from N0CALL has been seen in the last", messages[0]);
            }
            finally
            {
                Utils.BeaconPeriod = TimeSpan.FromHours(1);
            }
        }
    }
}
