/*
 * Watches the VarAC.db file in the configured folder and turns its new rows into Telegram
 * messages. Each change event rereads the alert tags. It then runs one check for each enabled
 * notification kind, in a fixed order, under one shared lock. Each check loads its watermark row
 * from the bot database and queries the main database for newer rows. It filters and formats those
 * rows and sends each through Telegram.SendMessage. It moves the watermark to each sent row's time
 * and saves it once at the end. Broadcast text passes through DecodeSpecialMessages before it is
 * sent.
 */
using Microsoft.EntityFrameworkCore;
using VARAC_Bot.Models;

namespace VARAC_Bot
{
    internal class Monitor
    {
        /// <summary>
        /// Static, so every watcher that CreateFileTracker makes shares it, and all OnChanged runs
        /// are serialized through this one object.
        /// </summary>
        private static readonly object ChangeLock = new();

        public static FileSystemWatcher CreateFileTracker()
        {
            // Utils.Config must already be loaded. Only the Changed, Error and Disposed events are
            // subscribed, so creating, renaming or deleting the file raises nothing here.
            string? mainDir = Utils.Config["VaracPath"];

            FileSystemWatcher databaseWatcher = new()
            {
                Path = mainDir,
                Filter = "VarAC.db",

            };
            databaseWatcher.Changed += OnChanged;
            databaseWatcher.Error += OnError;
            databaseWatcher.Disposed += OnDispose;
            // Events can arrive as soon as this is set, so the handlers are attached first. The
            // caller owns the returned watcher and must keep it referenced and dispose it.
            databaseWatcher.EnableRaisingEvents = true;
            return databaseWatcher;
        }

        private static void OnDispose(object sender, EventArgs e)
        {
            Utils.Log("Monitor.OnDispose", $"The tracker is Dead!!!! {e}");
        }

        private static void OnError(object sender, ErrorEventArgs e)
        {
            Utils.Log("Monitor.OnError", e.GetException().Message);
        }

        /// <summary>
        /// Runs on a watcher thread and can fire several times for one write; repeated firing is
        /// absorbed by the per-event last-time watermark. Mono raises each firing on a thread of
        /// its own, so the lock makes them take turns and each reads the watermark saved before.
        /// </summary>
        private static void OnChanged(object sender, FileSystemEventArgs e)
        {
            Utils.Log("Monitor.OnChanged", $"Fired by {e.ChangeType}");

            lock (ChangeLock)
            {
                //Read the config file
                Tags.ReadConfig();

                // A flag counts as on only for the exact string "true"; "True" or "yes" leaves
                // that check off.
                bool vmailNotifications = Utils.Config["VmailNotifications"].Equals("true");
                bool cqNotifications = Utils.Config["CQNotifications"].Equals("true");
                bool beaconNotifications = Utils.Config["BeaconNotifications"].Equals("true");
                bool broadcastNotifications = Utils.Config["BroadcastNotifications"].Equals("true");
                bool relayNotifications = Utils.Config["RelayNotifications"].Equals("true");

                // The tags were reloaded just above, so every check filters against the same fresh
                // sets. Each check opens and disposes its own database contexts.
                if (vmailNotifications) { ValidateVMail(); }
                if (cqNotifications) { ValidateCQ(); }
                if (beaconNotifications) { ValidateBeacon(); }
                if (broadcastNotifications) { ValidateBroadcast(); }
                if (relayNotifications) { ValidateRelay(); }
            }

        }

        /// <summary>
        /// Notifies for vmails in folder 1 that are newer than the stored VMail watermark.
        /// </summary>
        private static void ValidateVMail()
        {

            VaracBotDbContext varacBotDatabase = Utils.GetVaracBotDatabase();
            // First throws when the bot database has no row for this event, so a watermark row
            // must exist for each event kind before any change fires. This context keeps tracking
            // the row, which is why the later LastTime assignments get saved.
            VaracBotLastEvent lastEvent = varacBotDatabase.LastEvents.Where(v => v.Event.Equals(Utils.Events.VMail.ToString())).First();

            // A null watermark becomes DateTime.MinValue, so every row passes the time test.
            DateTime lastTime = lastEvent.LastTime.GetValueOrDefault();
            VaracDbContext varacDatabase = Utils.GetVaracDatabase();
            // Only rows later than watermark plus one second pass. With a watermark of 10:00:00, a
            // vmail at 10:00:01 is not returned, but one at 10:00:01.5 is.
            List<VaracVmail> vmails = varacDatabase.VaracVmails.Where(v => v.Creation_Time > lastTime.AddSeconds(1) && v.Folder_Id.Equals(1)).ToList();

            // The list is already materialized, so the source context can be closed. The edits
            // made to these entities below are never saved.
            varacDatabase.Dispose();

            // With nothing new, the watermark is left as it is and nothing is written.
            if (vmails.Count == 0)
            {
                varacBotDatabase.Dispose();
                return;
            }

            bool useTagFilter = Utils.Config["VmailTagFilter"].Equals("true");

            foreach (VaracVmail vmail in vmails)
            {
                // A row with no sender is skipped and does not move the watermark.
                if (string.IsNullOrEmpty(vmail.Vmail_From)) continue;

                // A blank subject or message becomes "", so the uppercase matching and the message
                // text below never see null.
                if (string.IsNullOrEmpty(vmail.Subject))
                {
                    vmail.Subject = "";
                }
                if (string.IsNullOrEmpty(vmail.Msg))
                {
                    vmail.Msg = "";
                }

                // Counts case-insensitive substring hits of every tag across the four fields, and
                // only zero versus nonzero matters. For example, the tag "ab" hits both the sender
                // "AB1CD" and the subject "lab".
                int filterCounter = 0;

                foreach (string tag in Tags.Vmails)
                {
                    if (vmail.Vmail_From.ToUpper().Contains(tag.ToUpper())) filterCounter++; // VMail need this filter for undefined callsigns
                    if (vmail.Vmail_To.ToUpper().Contains(tag.ToUpper())) filterCounter++;
                    if (vmail.Subject.ToUpper().Contains(tag.ToUpper())) filterCounter++;
                    if (vmail.Msg.ToUpper().Contains(tag.ToUpper())) filterCounter++;
                }

                // With the filter off, every vmail is sent whatever the count. With it on, a vmail
                // that matches no tag is dropped without moving the watermark, and an empty tag
                // set drops them all.
                if (useTagFilter && filterCounter == 0) //No match found on LOS
                {
                    continue;
                }

                string emoji = char.ConvertFromUtf32(0x1F4EC);

                Telegram.SendMessage($"{emoji} You have a new VMail from {vmail.Vmail_From} to {vmail.Vmail_To} with SNR {vmail.Delivery_Snr}dB" +
                    $"\n\nSubject: {vmail.Subject}\n{vmail.Msg}");

                // The watermark follows each sent vmail in the order the query returned them, so
                // it ends at the last one sent. A null time becomes DateTime.MinValue.
                lastTime = vmail.Creation_Time.GetValueOrDefault();
                // Saved as stored in the main program's database, the form the query compares
                // against.
                lastEvent.LastTime = lastTime; // Track changes on the bot database

            }
            // One save covers every watermark move made in the loop; if nothing was sent, no
            // change is written.
            varacBotDatabase.SaveChanges();
            varacBotDatabase.Dispose();

        }

        /// <summary>
        /// Uses the same watermark flow as ValidateVMail, applied to CQ frames of type 1.
        /// </summary>
        private static void ValidateCQ()
        {

            VaracBotDbContext varacBotDatabase = Utils.GetVaracBotDatabase();
            VaracBotLastEvent lastEvent = varacBotDatabase.LastEvents.Where(v => v.Event.Equals(Utils.Events.CQ.ToString())).First();

            DateTime lastTime = lastEvent.LastTime.GetValueOrDefault();

            VaracDbContext varacDatabase = Utils.GetVaracDatabase();
            List<VaracCqframe> cqframes = new();

            try
            {
                // If the query fails, the error is logged and the empty list stands, so the method
                // returns with the watermark unchanged.
                cqframes = varacDatabase.VaracCqframes.Where(c => c.Cqframe_Time > lastTime.AddSeconds(1) && c.Cqframe_Type_Id.Equals(1)).ToList();
            }
            catch (Exception ex)
            {
                Utils.Log("ValidateCQ", ex.Message);
            }
            varacDatabase.Dispose();

            if (cqframes.Count == 0)
            {
                varacBotDatabase.Dispose();
                return;
            }

            bool useTagFilter = Utils.Config["CqTagFilter"].Equals("true");

            foreach (VaracCqframe cqframe in cqframes)
            {
                if (string.IsNullOrEmpty(cqframe.From_Callsign)) continue;
                // A frame from the station's own callsign, as read from the VarAC config, first
                // calls Utils.BeaconMonitor. When ShowMyCQsAndBeacons is OFF, the frame is then
                // skipped without moving the watermark.
                if (cqframe.From_Callsign.Equals(Utils.GetVarACConfig("MY_INFO", "Mycall")))
                {
                    Utils.BeaconMonitor();
                    if (Utils.GetVarACConfig("QSO", "ShowMyCQsAndBeacons").Equals("OFF")) continue; // Don't want to be alerted about my own CQs
                }

                int filterCounter = 0;

                // Only the sender callsign is checked against the tags, as a case-insensitive
                // substring.
                foreach (string tag in Tags.Cqs)
                {
                    if (cqframe.From_Callsign.ToUpper().Contains(tag.ToUpper())) filterCounter++;
                }

                if (useTagFilter && filterCounter == 0) //No match found on LOS
                {
                    continue;
                }

                string locator = "";
                if (!string.IsNullOrEmpty(cqframe.Locator))
                {
                    // The distance text comes from Utils.CalculateDistance on the locator; a frame
                    // without a locator gets no position part.
                    locator = $"from {cqframe.Locator} ({Utils.CalculateDistance(cqframe.Locator)})";
                }

                string functions = "";
                // The Functions header is added only for the EmComm, email gateway or AI gateway
                // flags. A frame with only BBS or diploma set gets those lines without the header.
                if (cqframe.Is_Emcomm || cqframe.Is_EmailGateway || cqframe.Is_AiGateway)
                {
                    functions = "\nFunctions:";
                }
                if (cqframe.Is_Emcomm)
                {
                    string emoji = char.ConvertFromUtf32(0x1F198);
                    functions = $"{functions}\n{emoji} EmComm Station";
                }
                if (cqframe.Is_EmailGateway)
                {
                    string emoji = char.ConvertFromUtf32(0x1F4E7);
                    functions = $"{functions}\n{emoji} Email Gateway";
                }
                if (cqframe.Is_AiGateway)
                {
                    string emoji = char.ConvertFromUtf32(0x1F4A1);
                    functions = $"{functions}\n{emoji} AI Gateway";
                }
                if (cqframe.Is_BBS)
                {
                    string emoji = char.ConvertFromUtf32(0x1F5A5);
                    functions = $"{functions}\n{emoji} BBS Station";
                }
                if (cqframe.Has_Diploma)
                {
                    string emoji = char.ConvertFromUtf32(0x1F393);
                    functions = $"{functions}\n{emoji} VarAC Master";
                }

                string cqData = "";
                if (!String.IsNullOrEmpty(cqframe.Data))
                {
                    cqData = $" {cqframe.Data}";
                }

                string emojiCQ = char.ConvertFromUtf32(0x1F50D);

                // Data, when present, follows "CQ" after a space. A frame from X with data ABC,
                // SNR 5 and no locator or flags reads "X is calling CQ ABC with SNR 5dB " after
                // the emoji, with a trailing space.
                Telegram.SendMessage($"{emojiCQ} {cqframe.From_Callsign} is calling CQ{cqData} with SNR {cqframe.Snr}dB {locator}{functions}");

                lastTime = cqframe.Cqframe_Time.GetValueOrDefault();
                lastEvent.LastTime = lastTime;
                Utils.Log("Monitor.ValidateCQ", "Changes detected: " + cqframe.From_Callsign);
            }

            varacBotDatabase.SaveChanges();
            varacBotDatabase.Dispose();
        }

        /// <summary>
        /// Mirrors ValidateCQ for frames of type 2, with its own watermark row, tag set and filter
        /// setting.
        /// </summary>
        private static void ValidateBeacon()
        {

            VaracBotDbContext varacBotDatabase = Utils.GetVaracBotDatabase();
            VaracBotLastEvent lastEvent = varacBotDatabase.LastEvents.Where(v => v.Event.Equals(Utils.Events.Beacon.ToString())).First();

            DateTime lastTime = lastEvent.LastTime.GetValueOrDefault();

            VaracDbContext varacDatabase = Utils.GetVaracDatabase();
            List<VaracCqframe> cqframes = new();

            try
            {
                cqframes = varacDatabase.VaracCqframes.Where(b => b.Cqframe_Time > lastTime.AddSeconds(1) && b.Cqframe_Type_Id.Equals(2)).ToList();
            }
            catch (Exception ex)
            {
                Utils.Log("ValidateBeacon", ex.Message);
            }
            varacDatabase.Dispose();


            if (cqframes.Count == 0)
            {
                varacBotDatabase.Dispose();
                return;
            }

            bool useTagFilter = Utils.Config["BeaconTagFilter"].Equals("true");

            foreach (VaracCqframe cqframe in cqframes)
            {
                if (string.IsNullOrEmpty(cqframe.From_Callsign)) continue;
                if (cqframe.From_Callsign.Equals(Utils.GetVarACConfig("MY_INFO", "Mycall")))
                {
                    Utils.BeaconMonitor();
                    if(Utils.GetVarACConfig("QSO", "ShowMyCQsAndBeacons").Equals("OFF")) continue; // Don't want to be alerted about my own Beacons
                }

                int filterCounter = 0;

                foreach (string tag in Tags.Beacons)
                {
                    if (cqframe.From_Callsign.ToUpper().Contains(tag.ToUpper())) filterCounter++;
                }

                if (useTagFilter && filterCounter == 0) //No match found on LOS
                {
                    continue;
                }

                string locator = "";
                if (!string.IsNullOrEmpty(cqframe.Locator))
                {
                    locator = $"from {cqframe.Locator} ({Utils.CalculateDistance(cqframe.Locator)})";
                }

                //Flags
                string flags = "";
                if (cqframe.Is_Emcomm || cqframe.Is_EmailGateway || cqframe.Is_AiGateway)
                {
                    flags = "\nFunctions:";
                }
                if (cqframe.Is_Emcomm)
                {
                    string emoji = char.ConvertFromUtf32(0x1F198);
                    flags = $"{flags}\n{emoji} EmComm Station";
                }
                if (cqframe.Is_EmailGateway)
                {
                    string emoji = char.ConvertFromUtf32(0x1F4E7);
                    flags = $"{flags}\n{emoji} Email Gateway";
                }
                if (cqframe.Is_AiGateway)
                {
                    string emoji = char.ConvertFromUtf32(0x1F4A1);
                    flags = $"{flags}\n{emoji} AI Gateway";
                }
                if (cqframe.Is_BBS)
                {
                    string emoji = char.ConvertFromUtf32(0x1F5A5);
                    flags = $"{flags}\n{emoji} BBS Station";
                }
                if (cqframe.Has_Diploma)
                {
                    string emoji = char.ConvertFromUtf32(0x1F393);
                    flags = $"{flags}\n{emoji} VarAC Master";
                }


                string emojiAntenna = char.ConvertFromUtf32(0x1F4E1);

                // Unlike the CQ text, the beacon text carries no data field.
                Telegram.SendMessage($"{emojiAntenna} Received new beacon from {cqframe.From_Callsign} with SNR {cqframe.Snr}dB {locator}{flags}");

                lastTime = cqframe.Cqframe_Time.GetValueOrDefault();
                lastEvent.LastTime = lastTime; // Track changes on the bot database
                Utils.Log("Monitor.ValidateBeacon", "Changes detected: " + cqframe.From_Callsign);

            }

            varacBotDatabase.SaveChanges();
            varacBotDatabase.Dispose();
        }

        /// <summary>
        /// Uses the same watermark flow over broadcasts, with no type condition in the query.
        /// </summary>
        private static void ValidateBroadcast()
        {

            VaracBotDbContext varacBotDatabase = Utils.GetVaracBotDatabase();
            VaracBotLastEvent lastEvent = varacBotDatabase.LastEvents.Where(v => v.Event.Equals(Utils.Events.Broadcast.ToString())).First();

            DateTime lastTime = lastEvent.LastTime.GetValueOrDefault();
            VaracDbContext varacDatabase = Utils.GetVaracDatabase();
            List<VaracBroadcast> broadcasts = varacDatabase.VaracBroadcasts.Where(b => b.BroadcastTime > lastTime.AddSeconds(1)).ToList();

            varacDatabase.Dispose();

            if (broadcasts.Count == 0)
            {
                varacBotDatabase.Dispose();
                return;
            }

            bool useTagFilter = Utils.Config["BroadcastTagFilter"].Equals("true");

            foreach (VaracBroadcast broadcast in broadcasts)
            {
                // A sender is required; a missing recipient or message becomes "", as for vmails.
                if (string.IsNullOrEmpty(broadcast.From_Callsign)) continue;
                broadcast.To_Callsign ??= "";
                broadcast.Broadcast_message ??= "";
                int filterCounter = 0;

                // Tags are checked against the sender, the recipient and the raw message text; any
                // single hit keeps the broadcast.
                foreach (string tag in Tags.Broadcasts)
                {
                    if (broadcast.From_Callsign.ToUpper().Contains(tag.ToUpper())) filterCounter++; //Broadcast need this filter for undefined callsigns
                    if (broadcast.To_Callsign.ToUpper().Contains(tag.ToUpper())) filterCounter++;
                    if (broadcast.Broadcast_message.ToUpper().Contains(tag.ToUpper())) filterCounter++;
                }

                if (useTagFilter && filterCounter == 0) //No match found on LOS
                {
                    continue;
                }

                string emoji = char.ConvertFromUtf32(0x1F4E3);

                // Tag matching above used the coded text, so a path finder message is matched in
                // its "^" or "~" form. Only the sent text is decoded.
                string decodedMessage = DecodeSpecialMessages(broadcast.Broadcast_message);

                Telegram.SendMessage($"{emoji} New Broadcast from {broadcast.From_Callsign} to {broadcast.To_Callsign} with SNR {broadcast.Snr}dB:" +
                    $"\n\n{decodedMessage}");

                lastTime = broadcast.BroadcastTime.GetValueOrDefault();
                lastEvent.LastTime = lastTime; // Track changes on the bot database
                Utils.Log("Monitor.ValidateBroadcast", "Changes detected: " + broadcast.From_Callsign);
            }

            varacBotDatabase.SaveChanges();
            varacBotDatabase.Dispose();

        }

        /// <summary>
        /// Sends one reminder for each relay row newer than the watermark, with no tag filter or
        /// other setting beyond the flag that OnChanged tests.
        /// </summary>
        private static void ValidateRelay()
        {

            VaracBotDbContext varacBotDatabase = Utils.GetVaracBotDatabase();
            VaracBotLastEvent lastEvent = varacBotDatabase.LastEvents.Where(v => v.Event.Equals(Utils.Events.Relay.ToString())).First();

            DateTime lastTime = lastEvent.LastTime.GetValueOrDefault();
            VaracDbContext varacDatabase = Utils.GetVaracDatabase();
            List<VaracRelay> relays = varacDatabase.VaracRelays.Where(r => r.RelayNotificationTime > lastTime.AddSeconds(1)).ToList();

            varacDatabase.Dispose();

            if (relays.Count == 0)
            {
                varacBotDatabase.Dispose();
                return;
            }

            foreach (VaracRelay relay in relays)
            {
                string emoji = char.ConvertFromUtf32(0x1F514);
                Telegram.SendMessage(emoji + $" You have a Vmail waiting to be relayed at {relay.FromCallsign} ");

                lastTime = relay.RelayNotificationTime.GetValueOrDefault();
                lastEvent.LastTime = lastTime; // Track changes on the bot database
                Utils.Log("Monitor.Relay", "Changes detected: " + relay.FromCallsign);
            }

            varacBotDatabase.SaveChanges();
            varacBotDatabase.Dispose();

        }

        /// <summary>
        /// Turns path finder codes into readable text. A leading "^" marks a request followed by a
        /// callsign, and a leading "~" marks a reply. Any other text, including a "~" message
        /// shorter than four characters, is returned unchanged.
        /// </summary>
        private static string DecodeSpecialMessages(string message) // Identify commands on message
        {
            string emojiLocation = char.ConvertFromUtf32(0x2197);

            if (message.StartsWith('^')) // Is a request
            {
                // Everything after the caret is taken as the callsign, so "^" alone gives an empty
                // one.
                string callsign = message.Substring(1);

                return $"{emojiLocation} PATH FINDER REQUEST: {callsign}";

            }
            else if (message.StartsWith('~') && message.Length >= 4) // Is a reply
            {
                // Reply layout is ~SSBH...; a shorter message is sent as it is.
                string signalString = message.Substring(1, 2);
                // For "~65F3", the signal is "65", the band is "F" and the hours are "3". A reply
                // of exactly four characters gives an empty hours string.
                string band = message.Substring(3, 1);
                string hours = message.Substring(4);

                int signal;

                try
                {
                    // The signal is the two digits minus 50, so "65" gives 15 dB and "30" gives
                    // -20 dB.
                    signal = int.Parse(signalString) - 50;
                }
                catch (Exception e)
                {
                    Utils.Log("DecodeSpecialMessages", $"Error decoding signal on message {message}. {e.Message}");
                    // An unreadable signal returns an empty body, and the broadcast is still sent
                    // with it.
                    return "";
                }

                // An unknown band letter gives an empty band name rather than an error.
                string bandStr = band switch
                {
                    "A" => "160m",
                    "B" => "80m",
                    "C" => "60m",
                    "D" => "40m",
                    "E" => "30m",
                    "F" => "20m",
                    "G" => "17m",
                    "H" => "15m",
                    "I" => "12m",
                    "J" => "11m",
                    "K" => "10m",
                    "L" => "6m",
                    "M" => "2m",
                    "N" => "70cm",
                    "O" => "23cm",
                    "P" => "13cm",
                    "Q" => "5cm",
                    "R" => "3cm",
                    "S" => "1.2m",
                    "T" => "8m",
                    "Z" => "NA",
                    _ => ""
                };


                // Only exactly "1" takes the singular, so "01" still reads "hours". As a whole,
                // "~65F3" becomes "PATH FINDER REPLY: Heard on 20m at 15dB about 3 hours ago"
                // after the emoji.
                string hourWord = hours == "1" ? "hour" : "hours";

                return $"{emojiLocation} PATH FINDER REPLY: Heard on {bandStr} at {signal}dB about {hours} {hourWord} ago";
            }
            else
            {
                return message; // Not a special message
            }
        }


    }
}
