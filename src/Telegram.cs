/*
 * Sends one text message to the configured Telegram user, building a new client from the
 * configured token on each call. A failure is logged and passed to Utils.SendNotification with an
 * error icon rather than thrown, so callers go on and still move their watermarks.
 */
using System;
using System.Windows.Forms;
using Telegram.BotAPI.AvailableMethods;

namespace VARAC_Bot
{
    internal class Telegram
    {
        public static void SendMessage(string msg)
        {
            Utils.Log("Telegram.SendMessage", "Sending message: " + msg);
            var client = new global::Telegram.BotAPI.TelegramBotClient(Utils.Config["Token"]);
            try
            {
                client.SendMessage(Utils.Config["UserID"], msg);
            }
            catch (Exception ex)
            {
                Utils.Log("Telegram.SendMessage", ex.Message);
                Utils.SendNotification(ToolTipIcon.Error, ex.Message);
                
            }

        }
    }
}
