// Stand-in Telegram Bot API server (see BotApiServer.cs). Usage: TelegramServer <port> <bot name>.
// Each line typed on standard input reaches the bot as a private message from the one user.
using System;
using System.Threading;

namespace TelegramServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8081;
            string botName = args.Length > 1 ? args[1] : "varac_test_bot";

            BotApiServer server = new(port, botName, Console.Out);
            server.Start();
            Console.WriteLine($"Telegram Bot API stand-in for @{botName} on http://127.0.0.1:{port}");
            Console.WriteLine($"Lines typed here reach the bot as messages from user {BotApiServer.UserId}.");

            string? line;
            while ((line = Console.ReadLine()) != null)
            {
                server.Post(line);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
