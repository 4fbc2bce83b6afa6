// Stand-in for the Telegram Bot API server, listening on 127.0.0.1 only. It answers the three
// methods that the bot uses, from what each request carries:
// - getMe: the bot named on the command line; its id is the number before ':' in the token, and a
//   token without that form is refused as Telegram refuses it (401 Unauthorized).
// - sendMessage: prints each message it gets; a chat other than the one user's is not found (400).
// - getUpdates: hands out, with offsets, each line posted (typed on standard input) as a private
//   message from one fixed user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace TelegramServer
{
    public class BotApiServer
    {
        public const long UserId = 1001;

        private readonly HttpListener listener = new();
        private readonly string botName;
        private readonly TextWriter output;
        private readonly List<(int Id, string Text, long Date)> updates = new();
        private int nextUpdateId = 1;

        public BotApiServer(int port, string botName, TextWriter output)
        {
            this.botName = botName;
            this.output = output;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public void Start()
        {
            listener.Start();
            Task.Run(Serve);
        }

        public void Stop() => listener.Close();

        /// <summary>A private message from the user to the bot.</summary>
        public void Post(string text)
        {
            lock (updates)
            {
                updates.Add((nextUpdateId++, text, DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
            }
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }

                using StreamReader reader = new(context.Request.InputStream, Encoding.UTF8);
                string body = reader.ReadToEnd();
                (int status, object reply) = Answer(context.Request.Url.AbsolutePath, body);

                byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>The path is /bot{token}/{method}.</summary>
        private (int, object) Answer(string path, string body)
        {
            string[] parts = path.Trim('/').Split('/');
            string token = parts[0].StartsWith("bot") ? Uri.UnescapeDataString(parts[0].Substring(3)) : "";
            string method = parts[parts.Length - 1];
            JsonElement args = JsonDocument.Parse(string.IsNullOrWhiteSpace(body) ? "{}" : body).RootElement;

            string[] tokenParts = token.Split(':');
            if (parts.Length < 2 || tokenParts.Length != 2 || !long.TryParse(tokenParts[0], out long botId) || tokenParts[1].Length == 0)
            {
                return Error(401, "Unauthorized");
            }
            var bot = new { id = botId, is_bot = true, first_name = botName, username = botName };
            var user = new { id = UserId, is_bot = false, first_name = "User" };
            var chat = new { id = UserId, type = "private", first_name = "User" };

            switch (method)
            {
                case "getMe":
                    return Ok(bot);

                case "sendMessage":
                    string chatId = args.TryGetProperty("chat_id", out JsonElement id) ? id.ToString() : "";
                    string text = args.TryGetProperty("text", out JsonElement t) ? t.GetString() ?? "" : "";
                    if (chatId != UserId.ToString())
                    {
                        return Error(400, "Bad Request: chat not found");
                    }
                    lock (output)
                    {
                        output.WriteLine($"sendMessage to {chatId}: {text}");
                        output.Flush();
                    }
                    return Ok(new { message_id = Environment.TickCount & int.MaxValue, date = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), from = bot, chat, text });

                case "getUpdates":
                    int offset = args.TryGetProperty("offset", out JsonElement o) && o.ValueKind == JsonValueKind.Number ? o.GetInt32() : 0;
                    lock (updates)
                    {
                        // Updates below the offset are confirmed and dropped, as Telegram does.
                        updates.RemoveAll(u => u.Id < offset);
                        return Ok(updates.Select(u => new
                        {
                            update_id = u.Id,
                            message = new { message_id = u.Id, date = u.Date, from = user, chat, text = u.Text },
                        }).ToArray());
                    }

                default:
                    return Error(404, "Not Found");
            }
        }

        private static (int, object) Ok(object result) => (200, new { ok = true, result });

        private static (int, object) Error(int code, string description) =>
            (code, new { ok = false, error_code = code, description });
    }
}
