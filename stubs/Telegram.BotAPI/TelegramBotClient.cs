// Stand-in for the Telegram.BotAPI client package, which is not served here. It holds only the
// members that the bot calls and hands each call on to the served Telegram.Bot package. The Bot API
// address comes from the environment variable TELEGRAM_BOT_API_URL when set, else Telegram's own.
using System;
using System.Threading.Tasks;
using Telegram.Bot;
using Telegram.Bot.Types;

namespace Telegram.BotAPI
{
    public class TelegramBotClient
    {
        internal readonly Telegram.Bot.TelegramBotClient Client;

        public TelegramBotClient(string botToken)
        {
            string? baseUrl = Environment.GetEnvironmentVariable("TELEGRAM_BOT_API_URL");
            Client = new Telegram.Bot.TelegramBotClient(
                new TelegramBotClientOptions(botToken, string.IsNullOrEmpty(baseUrl) ? null : baseUrl));
        }

        // The calls are synchronous, as the bot makes them; Task.Run keeps a caller's UI thread
        // from waiting on its own synchronization context.
        internal static T Wait<T>(Func<Task<T>> call) => Task.Run(call).GetAwaiter().GetResult();
    }
}

namespace Telegram.BotAPI.AvailableMethods
{
    public static class AvailableMethodsExtensions
    {
        public static Message SendMessage(this TelegramBotClient client, string chatId, string text) =>
            TelegramBotClient.Wait(() => client.Client.SendMessage(chatId, text));

        public static User GetMe(this TelegramBotClient client) =>
            TelegramBotClient.Wait(() => client.Client.GetMe());
    }
}

namespace Telegram.BotAPI.GettingUpdates
{
    public static class GettingUpdatesExtensions
    {
        public static Update[] GetUpdates(this TelegramBotClient client, int offset) =>
            TelegramBotClient.Wait(() => client.Client.GetUpdates(offset));
    }
}
