// Stands in for the game server: answers the client's API paths (…/<action>/<any>.json, POST form or query fields) from in-memory state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ServerStandIn
{
    /// <summary>
    /// The game server stand-in. Start(port) listens on 127.0.0.1 (port 0 picks a free one), Port tells which, Stop() ends it.
    /// State (players, weekly scores, message boxes, invitations) lives in memory; made with a state file's path, it is read
    /// from that file at start (seeded and written when there is none) and the file is written again after each change.
    /// </summary>
    public class GameServerStandIn
    {
        private const string ValidationReason = "Validation rule required failed for ";
        private const string NotUserReason = "not user";
        private const string NotFivetalkUserReason = "not five talk user";
        private const string NoListReason = "There is no list";
        private const string AlreadyInvitedReason = "already invited";
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        private const int RankingMax = 30;

        private sealed class Player
        {
            public string GameUserId;
            public string Token;
            public string FivetalkUserId;   // null for a guest
            public string DisplayName;
            public long JoinedAt;
            public string WeekId;
            public int Score;
            public DateTime UpdatedAt;
            public List<BoxItem> Box = new List<BoxItem>();
            public List<Dictionary<string, object>> SentPresents = new List<Dictionary<string, object>>();
            public HashSet<string> Invited = new HashSet<string>();
        }

        // the whole state as the state file holds it
        private sealed class State
        {
            public List<Player> Players;
            public List<KeyValuePair<string, string>> Outsiders;
            public int NextId;
            public int NextPlayer;
        }

        private sealed class BoxItem
        {
            public int Id;
            public string Type;     // present, request, advertising, invitation
            public Dictionary<string, object> Fields;
        }

        private readonly object _lock = new object();
        private readonly Random _random = new Random();
        private readonly List<Player> _players = new List<Player>();
        private readonly List<KeyValuePair<string, string>> _outsiders = new List<KeyValuePair<string, string>>(); // Fivetalk friends who do not play
        private readonly byte[] _png = MakePng();
        private int _nextId = 1;
        private int _nextPlayer = 1;
        private WebApplication _app;
        private readonly string _statePath;
        private string _savedState;
        private static readonly JsonSerializerOptions StateOptions = new JsonSerializerOptions { IncludeFields = true };

        public int Port { get; private set; }

        public GameServerStandIn(string statePath = null)
        {
            _statePath = statePath;
            if (statePath != null && File.Exists(statePath))
            {
                State state = JsonSerializer.Deserialize<State>(File.ReadAllText(statePath), StateOptions);
                _players.AddRange(state.Players);
                _outsiders.AddRange(state.Outsiders);
                _nextId = state.NextId;
                _nextPlayer = state.NextPlayer;
            }
            else
            {
                Seed();
            }
            SaveState();
        }

        public void Start(int port)
        {
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, port));
            _app = builder.Build();
            _app.MapGet("/image/{file}", (HttpContext context) => Results.Bytes(_png, "image/png"));
            _app.Map("/{**path}", (Func<HttpContext, Task>)Handle);
            _app.StartAsync().GetAwaiter().GetResult();

            string address = _app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            Port = new Uri(address).Port;
        }

        /// <summary>
        /// Blocks until the process is asked to end (Ctrl+C, SIGTERM).
        /// </summary>
        public void WaitForShutdown()
        {
            _app.WaitForShutdownAsync().GetAwaiter().GetResult();
        }

        public void Stop()
        {
            if (_app == null)
            {
                return;
            }
            _app.StopAsync().GetAwaiter().GetResult();
            _app.DisposeAsync().AsTask().GetAwaiter().GetResult();
            _app = null;
        }

        // a few Fivetalk friends: three who play (with a score this week) and three to invite
        private void Seed()
        {
            string[] names = { "Player02", "Player03", "Player04" };
            int[] scores = { 39062, 12305, 7220 };
            for (int i = 0; i < names.Length; i++)
            {
                Player friend = NewPlayer(null, "user.sample0" + (i + 2), names[i]);
                friend.WeekId = WeekId();
                friend.Score = scores[i];
                friend.UpdatedAt = DateTime.Now;
            }
            for (int i = 5; i <= 7; i++)
            {
                _outsiders.Add(new KeyValuePair<string, string>("user.sample0" + i, "Player0" + i));
            }
        }

        private Player NewPlayer(string token, string fivetalkUserId, string displayName)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            StringBuilder id = new StringBuilder(DateTime.Now.ToString("yyyyMMddHHmmss"));
            for (int i = 0; i < 8; i++)
            {
                id.Append(chars[_random.Next(chars.Length)]);
            }
            Player player = new Player
            {
                GameUserId = id.ToString(),
                Token = token,
                FivetalkUserId = fivetalkUserId,
                DisplayName = displayName,
                JoinedAt = DateTimeOffset.Now.ToUnixTimeSeconds(),
            };
            _players.Add(player);
            return player;
        }

        private async Task Handle(HttpContext context)
        {
            string[] segments = context.Request.Path.Value.Trim('/').Split('/');
            if (segments.Length < 2 || !segments[segments.Length - 1].EndsWith(".json", StringComparison.Ordinal))
            {
                context.Response.StatusCode = 404;
                return;
            }
            string action = segments[segments.Length - 2];
            string prefix = Path.GetFileNameWithoutExtension(segments[segments.Length - 1]);

            Dictionary<string, List<string>> fields = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> pair in context.Request.Query)
            {
                AddFields(fields, pair.Key, pair.Value);
            }
            if (context.Request.HasFormContentType)
            {
                IFormCollection form = await context.Request.ReadFormAsync();
                foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> pair in form)
                {
                    AddFields(fields, pair.Key, pair.Value);
                }
            }

            string imageBase = "http://" + context.Request.Host.Value + "/image/";
            string json;
            lock (_lock)
            {
                object answer = Answer(action, prefix, fields, imageBase);
                json = answer == null ? null : JsonSerializer.Serialize(answer);
                SaveState();
            }
            if (json == null)
            {
                context.Response.StatusCode = 404;
                return;
            }

            Console.WriteLine("[server] " + action + " " + Field(fields, "game_user_id") + " -> " + (json.Length > 120 ? json.Substring(0, 120) + "..." : json));
            context.Response.ContentType = "application/json; charset=utf-8";
            await context.Response.WriteAsync(json);
        }

        private static void AddFields(Dictionary<string, List<string>> fields, string key, Microsoft.Extensions.Primitives.StringValues values)
        {
            if (!fields.TryGetValue(key, out List<string> list))
            {
                list = new List<string>();
                fields[key] = list;
            }
            list.AddRange(values.Where(value => value != null));
        }

        private static string Field(Dictionary<string, List<string>> fields, string key)
        {
            return fields.TryGetValue(key, out List<string> list) && list.Count > 0 ? list[0] : string.Empty;
        }

        private object Answer(string action, string prefix, Dictionary<string, List<string>> fields, string imageBase)
        {
            switch (action)
            {
                case "boot":
                    return Boot(prefix, fields);
                case "new":
                    return NewUser(fields, imageBase);
            }

            string gameUserId = Field(fields, "game_user_id");
            if (gameUserId == string.Empty)
            {
                return Validation("game_user_id");
            }
            Player player = FindPlayer(gameUserId);
            if (player == null)
            {
                return Error("game_user_id", NotUserReason);
            }

            switch (action)
            {
                case "login":
                    return new Dictionary<string, object> { ["success"] = "login" };
                case "ranking":
                    return player.FivetalkUserId == null ? NotFivetalkUser() : Ranking(player, imageBase);
                case "update":
                    return player.FivetalkUserId == null ? NotFivetalkUser() : Fivetalk(player, imageBase);
                case "heart":
                    return new Dictionary<string, object> { ["present"] = player.SentPresents.Count > 0 ? player.SentPresents : NoList() };
                case "list":
                    return MessageList(player);
                case "request":
                    return player.FivetalkUserId == null ? NotFivetalkUser() : Request(player, fields, imageBase);
                case "present":
                    return player.FivetalkUserId == null ? NotFivetalkUser() : Present(player, fields, imageBase);
                case "receive":
                    return Receive(player, fields);
                case "box":
                    return BoxReceive(player, fields);
                case "clear":
                    return Clear(player, fields);
                case "invitation":
                    return player.FivetalkUserId == null ? NotFivetalkUser() : Invitation(player, fields);
            }
            return null;
        }

        private object Boot(string prefix, Dictionary<string, List<string>> fields)
        {
            string method = Field(fields, "method");
            return new Dictionary<string, object>
            {
                ["id"] = "1",
                ["game_name"] = prefix,
                ["html_path"] = "/" + prefix + "/lp/",
                ["method"] = method == string.Empty ? "Android" : method,
                ["max_heart"] = "5",
                ["recovery_heart_time"] = "900",
                ["database_name"] = prefix,
            };
        }

        // a token (Fivetalk sign-in) makes a Fivetalk player, known again by the same token; no token makes a guest
        private object NewUser(Dictionary<string, List<string>> fields, string imageBase)
        {
            string token = Field(fields, "token");
            Player player = token == string.Empty ? null : _players.FirstOrDefault(p => p.Token == token);
            if (player == null)
            {
                player = token == string.Empty
                    ? NewPlayer(null, null, null)
                    : NewPlayer(token, "user.player" + _nextPlayer, "Player" + _nextPlayer++);

                // the box a new player finds: an advertising reward, and for a Fivetalk player a present and a request from friends
                DateTime now = DateTime.Now;
                if (player.FivetalkUserId != null)
                {
                    Player[] friends = _players.Where(p => p.Token == null && p.FivetalkUserId != null).ToArray();
                    AddPresent(friends[0], player, imageBase, now.AddHours(-3));
                    AddRequest(friends[1], player, imageBase, now.AddHours(-2));
                }
                AddItem(player, "advertising", new Dictionary<string, object>
                {
                    ["advertising_id"] = "1",
                    ["item_id"] = "1",
                    ["number"] = "3",
                    ["advertising_at"] = now.AddHours(-1).ToString(DateFormat),
                });
            }
            return new Dictionary<string, object> { ["game_user_id"] = player.GameUserId, ["token"] = player.Token ?? string.Empty };
        }

        private object Ranking(Player player, string imageBase)
        {
            string week = WeekId();
            List<Player> ranked = _players.Where(p => p.FivetalkUserId != null && p.WeekId == week)
                .OrderByDescending(p => p.Score).ThenBy(p => p.UpdatedAt).ToList();

            Dictionary<string, object> answer = new Dictionary<string, object>();
            for (int i = 0; i < ranked.Count && i < RankingMax; i++)
            {
                answer[i.ToString(CultureInfo.InvariantCulture)] = RankingScore(ranked[i], imageBase);
            }
            answer["my_ranking_score"] = player.WeekId == week ? RankingScore(player, imageBase) : null;
            return answer;
        }

        private Dictionary<string, object> RankingScore(Player player, string imageBase)
        {
            return new Dictionary<string, object>
            {
                ["game_user_id"] = player.GameUserId,
                ["week_id"] = player.WeekId,
                ["score"] = player.Score.ToString(CultureInfo.InvariantCulture),
                ["updated_at"] = player.UpdatedAt.ToString(DateFormat),
                ["five_talk_user_id"] = player.FivetalkUserId,
                ["five_talk_display_name"] = player.DisplayName,
                ["five_talk_image_url"] = ImageUrl(player, imageBase),
            };
        }

        // every Fivetalk player is a friend of every other one, and of the seeded friends
        private object Fivetalk(Player player, string imageBase)
        {
            List<Dictionary<string, object>> address = new List<Dictionary<string, object>>();
            foreach (Player friend in _players.Where(p => p.FivetalkUserId != null && p != player))
            {
                address.Add(Address(friend.FivetalkUserId, friend.DisplayName, friend.GameUserId, imageBase));
            }
            foreach (KeyValuePair<string, string> outsider in _outsiders)
            {
                address.Add(Address(outsider.Key, outsider.Value, null, imageBase));
            }

            return new Dictionary<string, object>
            {
                ["five_talk_user"] = new Dictionary<string, object>
                {
                    ["user_id"] = player.FivetalkUserId,
                    ["display_name"] = player.DisplayName,
                    ["image_url"] = ImageUrl(player, imageBase),
                    ["joined_at"] = player.JoinedAt,
                },
                ["five_talk_address"] = address,
            };
        }

        private static Dictionary<string, object> Address(string fivetalkUserId, string displayName, string gameUserId, string imageBase)
        {
            return new Dictionary<string, object>
            {
                ["follower_five_talk_user_id"] = fivetalkUserId,
                ["five_talk_display_name"] = displayName,
                ["five_talk_image_url"] = imageBase + fivetalkUserId + ".png",
                ["joined_at"] = null,
                ["game_user_id"] = gameUserId,
            };
        }

        private object MessageList(Player player)
        {
            Dictionary<string, object> answer = new Dictionary<string, object>();
            foreach (string type in new[] { "present", "request", "advertising", "invitation" })
            {
                List<Dictionary<string, object>> items = player.Box.Where(item => item.Type == type).Select(item => item.Fields).ToList();
                answer[type] = items.Count > 0 ? items : NoList();
            }
            return answer;
        }

        private object Request(Player player, Dictionary<string, List<string>> fields, string imageBase)
        {
            string friendId = Field(fields, "request_game_user_id");
            if (friendId == string.Empty)
            {
                return Validation("request_game_user_id");
            }
            Player friend = FindPlayer(friendId);
            if (friend == null)
            {
                return Error("request_game_user_id", NotUserReason);
            }
            AddRequest(player, friend, imageBase, DateTime.Now);
            return new Dictionary<string, object> { ["success"] = "request" };
        }

        private object Present(Player player, Dictionary<string, List<string>> fields, string imageBase)
        {
            string friendId = Field(fields, "present_game_user_id");
            if (friendId == string.Empty)
            {
                return Validation("present_game_user_id");
            }
            Player friend = FindPlayer(friendId);
            if (friend == null)
            {
                return Error("present_game_user_id", NotUserReason);
            }

            // a present that answers a request takes the request out of the box
            string requestId = Field(fields, "request_id");
            player.Box.RemoveAll(item => item.Type == "request" && item.Id.ToString(CultureInfo.InvariantCulture) == requestId);

            AddPresent(player, friend, imageBase, DateTime.Now);
            return new Dictionary<string, object> { ["success"] = "present" };
        }

        private object Receive(Player player, Dictionary<string, List<string>> fields)
        {
            string id = Field(fields, "id");
            if (id == string.Empty)
            {
                return Validation("id");
            }
            int removed = player.Box.RemoveAll(item => item.Type != "request" && item.Id.ToString(CultureInfo.InvariantCulture) == id);
            return removed > 0 ? new Dictionary<string, object> { ["success"] = "receive" } : NoList();
        }

        private object BoxReceive(Player player, Dictionary<string, List<string>> fields)
        {
            List<string> ids = fields.TryGetValue("id[]", out List<string> list) ? list : new List<string>();
            int removed = player.Box.RemoveAll(item => item.Type != "request" && ids.Contains(item.Id.ToString(CultureInfo.InvariantCulture)));
            return removed > 0 ? new Dictionary<string, object> { ["success"] = "box" } : NoList();
        }

        // the weekly best score
        private object Clear(Player player, Dictionary<string, List<string>> fields)
        {
            if (!int.TryParse(Field(fields, "score"), NumberStyles.Integer, CultureInfo.InvariantCulture, out int score))
            {
                return Validation("score");
            }
            string week = WeekId();
            if (player.WeekId != week || score > player.Score)
            {
                player.WeekId = week;
                player.Score = score;
                player.UpdatedAt = DateTime.Now;
            }
            return new Dictionary<string, object> { ["success"] = "clear" };
        }

        // inviting a friend puts a reward of one heart in the inviter's box; a friend is invited once
        private object Invitation(Player player, Dictionary<string, List<string>> fields)
        {
            string invited = Field(fields, "invitation_five_talk_user_id");
            if (invited == string.Empty)
            {
                return Validation("invitation_five_talk_user_id");
            }
            if (!player.Invited.Add(invited))
            {
                return Error("invitation_five_talk_user_id", AlreadyInvitedReason);
            }
            BoxItem item = AddItem(player, "invitation", new Dictionary<string, object>
            {
                ["invitation_id"] = player.Invited.Count.ToString(CultureInfo.InvariantCulture),
                ["item_id"] = "1",
                ["number"] = "1",
                ["invitation_at"] = DateTime.Now.ToString(DateFormat),
            });
            return new Dictionary<string, object> { ["invitation"] = new List<Dictionary<string, object>> { item.Fields } };
        }

        private void AddPresent(Player from, Player to, string imageBase, DateTime at)
        {
            BoxItem item = AddItem(to, "present", new Dictionary<string, object>
            {
                ["present_game_user_id"] = from.GameUserId,
                ["five_talk_display_name"] = from.DisplayName,
                ["five_talk_image_url"] = ImageUrl(from, imageBase),
                ["present_at"] = at.ToString(DateFormat),
            });
            from.SentPresents.Add(new Dictionary<string, object>
            {
                ["id"] = item.Fields["id"],
                ["game_user_id"] = to.GameUserId,
                ["five_talk_user_id"] = to.FivetalkUserId,
                ["present_date"] = at.ToString(DateFormat),
            });
        }

        private void AddRequest(Player from, Player to, string imageBase, DateTime at)
        {
            AddItem(to, "request", new Dictionary<string, object>
            {
                ["request_game_user_id"] = from.GameUserId,
                ["five_talk_display_name"] = from.DisplayName,
                ["five_talk_image_url"] = ImageUrl(from, imageBase),
                ["request_at"] = at.ToString(DateFormat),
            });
        }

        // avatar URLs point at this server's /image/
        private static string ImageUrl(Player player, string imageBase)
        {
            return imageBase + player.FivetalkUserId + ".png";
        }

        private BoxItem AddItem(Player player, string type, Dictionary<string, object> fields)
        {
            BoxItem item = new BoxItem { Id = _nextId++, Type = type };
            item.Fields = new Dictionary<string, object> { ["id"] = item.Id.ToString(CultureInfo.InvariantCulture) };
            foreach (KeyValuePair<string, object> pair in fields)
            {
                item.Fields[pair.Key] = pair.Value;
            }
            player.Box.Add(item);
            return item;
        }

        private Player FindPlayer(string gameUserId)
        {
            return _players.FirstOrDefault(p => p.GameUserId == gameUserId);
        }

        // writes the state file (when there is one) if the state differs from what was last written
        private void SaveState()
        {
            if (_statePath == null)
            {
                return;
            }
            string json = JsonSerializer.Serialize(new State { Players = _players, Outsiders = _outsiders, NextId = _nextId, NextPlayer = _nextPlayer }, StateOptions);
            if (json == _savedState)
            {
                return;
            }
            File.WriteAllText(_statePath + ".tmp", json);
            File.Move(_statePath + ".tmp", _statePath, true);
            _savedState = json;
        }

        private static string WeekId()
        {
            return ISOWeek.GetWeekOfYear(DateTime.Now).ToString(CultureInfo.InvariantCulture);
        }

        private static Dictionary<string, object> Error(string key, string reason)
        {
            return new Dictionary<string, object> { ["error"] = new Dictionary<string, object> { [key] = reason } };
        }

        private static Dictionary<string, object> Validation(string key)
        {
            return Error(key, ValidationReason + key);
        }

        private static Dictionary<string, object> NotFivetalkUser()
        {
            return new Dictionary<string, object> { ["error"] = NotFivetalkUserReason };
        }

        private static Dictionary<string, object> NoList()
        {
            return Error("game_user_id", NoListReason);
        }

        // a 1x1 white PNG
        private static byte[] MakePng()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            WriteChunk(png, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0 });
            MemoryStream data = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(data, CompressionLevel.Optimal, true))
            {
                zlib.Write(new byte[] { 0, 255, 255, 255, 255 });
            }
            WriteChunk(png, "IDAT", data.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            WriteUInt32(stream, (uint)data.Length);
            stream.Write(typeBytes);
            stream.Write(data);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typeBytes.Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            WriteUInt32(stream, crc ^ 0xFFFFFFFF);
        }

        private static void WriteUInt32(Stream stream, uint value)
        {
            stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
        }
    }
}
