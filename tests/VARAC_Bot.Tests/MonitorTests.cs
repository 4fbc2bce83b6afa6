/*
 * Drives the database watcher end to end. Each test builds a fresh Station, starts Monitor's file
 * tracker, writes rows into the main program's database as that program would, and compares the
 * text that reached the local Bot API server. Watch enforces the order every test needs: start the
 * tracker, write, wait for the expected count, then write again and read again to show nothing is
 * sent twice. The expected strings pin each format exactly, including emoji, spacing and trailing
 * characters.
 */
using Xunit;

namespace VARAC_Bot.Tests
{
    /// <summary>
    /// Rows written to the main program's database reach Telegram through Monitor's watcher. The
    /// run's zone is not UTC (.ci/run), so a watermark saved in another form than the stored
    /// times sends rows again.
    /// </summary>
    public class MonitorTests
    {
        /// <summary>
        /// The expected count is both what the first read waits for and what must still stand after
        /// the tracker fires a second time.
        /// </summary>
        private static string[] Watch(Station station, string sql, int expected)
        {
            using FileSystemWatcher watcher = Monitor.CreateFileTracker();
            station.Execute(sql);
            string[] messages = station.Messages(expected);
            // Another write fires the watcher again: what was sent stays sent.
            station.Execute("INSERT INTO vmail(creation_time, folder_id, vmail_from) VALUES('2026-01-01 09:00:00', 2, 'K0OTHER');");
            Assert.Equal(messages, station.Messages(expected));
            return messages;
        }

        [Fact]
        public void VmailInFolderOneIsSentOnce()
        {
            using Station station = new();
            string[] messages = Watch(station,
                "INSERT INTO vmail(creation_time, folder_id, vmail_to, vmail_from, delivery_snr, subject, msg) VALUES" +
                "('2026-01-01 10:00:00', 1, 'N0CALL', 'K1ABC', '-5', 'Hello', 'See you on 40m')," +
                "('2026-01-01 10:00:05', 3, 'N0CALL', 'K2SENT', '0', 'Sent', 'Not new mail');", 1);

            // Only the folder-1 row is expected; the folder-3 row from the same write is left out.
            // The subject and body follow a blank line.
            Assert.Equal(new[] { "\U0001F4EC You have a new VMail from K1ABC to N0CALL with SNR -5dB\n\nSubject: Hello\nSee you on 40m" }, messages);
        }

        [Fact]
        public void CqIsSentWithDistanceAndFunctionsButOwnCqIsNot()
        {
            using Station station = new();
            string[] messages = Watch(station,
                "INSERT INTO cqframe(cqframe_time, cqframe_type_id, from_callsign, snr, data, locator, is_emcomm, is_bbs) VALUES" +
                "('2026-01-01 10:00:00', 1, 'N0CALL', 1, NULL, 'IO91wm', 0, 0)," +
                "('2026-01-01 10:00:05', 1, 'K1ABC', 3, 'POTA', 'JN18du', 1, 1);", 1);

            // Type 1 rows are CQ calls. The N0CALL row yields nothing, and N0CALL is the call that
            // the beacon warning in TrafficMonitorTests names as the station's own. Each of
            // is_emcomm and is_bbs set to 1 adds one line under Functions.
            Assert.Equal(new[] { "\U0001F50D K1ABC is calling CQ POTA with SNR 3dB from JN18du (343 km)\nFunctions:\n\U0001F198 EmComm Station\n\U0001F5A5 BBS Station" }, messages);
        }

        [Fact]
        public void BeaconIsSent()
        {
            using Station station = new();
            string[] messages = Watch(station,
                "INSERT INTO cqframe(cqframe_time, cqframe_type_id, from_callsign, snr, locator) VALUES('2026-01-01 10:00:00', 2, 'W2XYZ', -7, 'FN31');", 1);

            // Type 2 makes a row in the same table a beacon, and a four-character locator still
            // gets a distance.
            Assert.Equal(new[] { "\U0001F4E1 Received new beacon from W2XYZ with SNR -7dB from FN31 (5450 km)" }, messages);
        }

        [Fact]
        public void BroadcastsAreSentWithPathFinderText()
        {
            using Station station = new();
            string[] messages = Watch(station,
                "INSERT INTO broadcast(broadcast_time, from_callsign, to_callsign, broadcast_message, snr) VALUES" +
                "('2026-01-01 10:00:00', 'K1ABC', 'ALL', 'Net at 20z', 2)," +
                "('2026-01-01 10:00:05', 'K1ABC', 'ALL', '^W2XYZ', 2)," +
                "('2026-01-01 10:00:10', 'W2XYZ', 'K1ABC', '~62D1', -3)," +
                "('2026-01-01 10:00:15', 'W2XYZ', 'ALL', '~6', 1)," +
                "('2026-01-01 10:00:20', 'N1XYZ', NULL, NULL, 1);", 5);

            // Five rows give five messages in write order. A ^ prefix becomes a path finder
            // request naming the rest of the text, and a long enough ~ text becomes a decoded
            // reply. NULL columns leave an empty recipient and nothing after the colon, because
            // Split trims trailing line breaks.
            Assert.Equal(new[]
            {
                "\U0001F4E3 New Broadcast from K1ABC to ALL with SNR 2dB:\n\nNet at 20z",
                "\U0001F4E3 New Broadcast from K1ABC to ALL with SNR 2dB:\n\n\u2197 PATH FINDER REQUEST: W2XYZ",
                "\U0001F4E3 New Broadcast from W2XYZ to K1ABC with SNR -3dB:\n\n\u2197 PATH FINDER REPLY: Heard on 40m at 12dB about 1 hour ago",
                // Too short for a reply's fields, so it goes out as written.
                "\U0001F4E3 New Broadcast from W2XYZ to ALL with SNR 1dB:\n\n~6",
                "\U0001F4E3 New Broadcast from N1XYZ to  with SNR 1dB:",
            }, messages);
        }

        [Fact]
        public void RelayNoticeIsSent()
        {
            using Station station = new();
            string[] messages = Watch(station,
                "INSERT INTO vmail_relay_notification(relay_notification_time, from_callsign) VALUES('2026-01-01 10:00:00', 'K9RLY');", 1);

            // The message ends in a space, and the exact comparison keeps it.
            Assert.Equal(new[] { "\U0001F514 You have a Vmail waiting to be relayed at K9RLY " }, messages);
        }

        [Fact]
        public void TagFilterSendsOnlyRowsThatMatchATag()
        {
            using Station station = new(("CqTagFilter", "true"), ("VmailTagFilter", "true"));
            string[] messages = Watch(station,
                "INSERT INTO cqframe(cqframe_time, cqframe_type_id, from_callsign, snr) VALUES" +
                "('2026-01-01 10:00:00', 1, 'K1ABC', 3), ('2026-01-01 10:00:00', 1, 'W2XYZ', 3);" +
                "INSERT INTO vmail(creation_time, folder_id, vmail_to, vmail_from, subject, msg) VALUES" +
                "('2026-01-01 10:00:00', 1, 'N0CALL', 'W2XYZ', 'For k1abc', '')," +
                "('2026-01-01 10:00:00', 1, 'N0CALL', 'W3OTH', 'Other', '');", 2);

            // Order is not asserted. The W2XYZ CQ is dropped while the vmail from W2XYZ passes, so
            // that vmail passes through its subject, not its sender.
            Assert.Equal(2, messages.Length);
            Assert.Contains(messages, m => m.StartsWith("\U0001F50D K1ABC is calling CQ"));
            Assert.Contains(messages, m => m.Contains("VMail from W2XYZ") && m.Contains("For k1abc"));
        }

        [Fact]
        public void RowsPresentAtStartAreNotSent()
        {
            using Station station = new();
            station.Execute(
                "INSERT INTO vmail(creation_time, folder_id, vmail_from) VALUES('2026-01-01 10:00:00', 1, 'K1OLD');" +
                "INSERT INTO cqframe(cqframe_time, cqframe_type_id, from_callsign) VALUES('2026-01-01 10:00:00', 1, 'K1OLD'), ('2026-01-01 10:00:00', 2, 'K1OLD');" +
                "INSERT INTO broadcast(broadcast_time, from_callsign, to_callsign, broadcast_message) VALUES('2026-01-01 10:00:00', 'K1OLD', 'ALL', 'old');" +
                "INSERT INTO vmail_relay_notification(relay_notification_time, from_callsign) VALUES('2026-01-01 10:00:00', 'K1OLD');");
            // Moving the watermark past rows seeded in all four tables means none of them may be
            // sent once the tracker starts; only the later relay row is expected.
            Utils.UpdateLastEvents();

            string[] messages = Watch(station,
                "INSERT INTO vmail_relay_notification(relay_notification_time, from_callsign) VALUES('2026-01-01 10:00:05', 'K1NEW');", 1);

            Assert.Equal(new[] { "\U0001F514 You have a Vmail waiting to be relayed at K1NEW " }, messages);
        }
    }
}
