// Stand-in for the words server the app talks to: words and cards, config, events, adverts, audio and share images from words.json.
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

var at = Array.FindIndex(args, a => a == "--urls" || a.StartsWith("--urls="));
var url = at < 0 ? "http://127.0.0.1:5080" : args[at].Length > 6 ? args[at][7..] : args[at + 1];
var server = WordsApi.WordsServer.Start(url);
Console.WriteLine($"Words server listening on {string.Join(", ", server.Urls)}");
server.WaitForShutdown();

namespace WordsApi
{
    /// <summary>A word in the API's short JSON names.</summary>
    public sealed class Word
    {
        [JsonPropertyName("id")] public int Id { get; set; }
        [JsonPropertyName("date")] public DateTime Date { get; set; }
        [JsonPropertyName("n")] public string Name { get; set; }
        [JsonPropertyName("cn")] public string ClearName { get; set; }
        [JsonPropertyName("d")] public string Description { get; set; }
        [JsonPropertyName("e")] public string Examples { get; set; }
        [JsonPropertyName("l")] public int LikesCount { get; set; }
        [JsonPropertyName("t")] public string Transcription { get; set; }
        [JsonPropertyName("wc")] public int WordClass { get; set; }
        [JsonPropertyName("vu")] public string VideoUrl { get; set; }
        [JsonPropertyName("vpiu")] public string VideoPreviewImageUrl { get; set; }
        [JsonPropertyName("vpt")] public int VideoPlaybackType { get; set; }
        [JsonPropertyName("et")] public string Etymology { get; set; }
        [JsonPropertyName("sy")] public string Synonyms { get; set; }

        public Word Clone() => (Word)MemberwiseClone();
    }

    public sealed class Installation
    {
        public string KeychainId { get; set; }
        public string DeviceId { get; set; }
        public string DeviceToken { get; set; }
        public string FibToken { get; set; }
        public string AppVersion { get; set; }
        public string DeviceType { get; set; }
        public string OperatingSystem { get; set; }
    }

    /// <summary>
    /// The server's data. Dates in the file are written "today", "today-3", "today+1" and are fixed
    /// against the local date when the store loads.
    /// </summary>
    public sealed class WordStore
    {
        internal static readonly JsonSerializerOptions Json = new()
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            PropertyNameCaseInsensitive = true,
        };

        readonly List<Word> _words;

        public WordStore(string file, DateTime today)
        {
            Today = DateTime.SpecifyKind(today.Date, DateTimeKind.Unspecified);
            var text = Regex.Replace(File.ReadAllText(file), "\"today([+-]\\d+)?\"", m =>
                $"\"{Today.AddDays(m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 0):yyyy-MM-ddTHH:mm:ss}\"");
            var root = JsonNode.Parse(text);
            _words = root["words"].Deserialize<List<Word>>(Json);
            Config = root["config"];
            InitConfig = root["initConfig"];
            Events = root["events"]?.AsArray() ?? new JsonArray();
            Ads = root["ads"]?.AsArray() ?? new JsonArray();
        }

        public DateTime Today { get; }
        public JsonNode Config { get; }
        public JsonNode InitConfig { get; }
        public JsonArray Events { get; }
        public JsonArray Ads { get; }
        public string EventsHash => Sha1(Events.ToJsonString(Json));
        public ConcurrentDictionary<string, Installation> Installations { get; } = new();
        public ConcurrentQueue<(string Uid, int AdId)> Impressions { get; } = new();
        public ConcurrentQueue<(string Uid, int AdId)> Clicks { get; } = new();
        /// <summary>Card favourites by "locale:id", and the AppsFlyer ids the app uploaded.</summary>
        public ConcurrentDictionary<string, bool> Favorites { get; } = new();
        public ConcurrentQueue<string> AppsFlyerIds { get; } = new();

        /// <summary>All words ordered by id (copies) with the hash of exactly that list.</summary>
        public (List<Word> Words, string Hash) Snapshot()
        {
            lock (_words)
            {
                var list = _words.OrderBy(w => w.Id).Select(w => w.Clone()).ToList();
                return (list, Sha1(JsonSerializer.Serialize(list, Json)));
            }
        }

        public string Hash => Snapshot().Hash;

        public Word Find(int id)
        {
            lock (_words) return _words.FirstOrDefault(w => w.Id == id)?.Clone();
        }

        public Word FindByDate(DateTime date)
        {
            lock (_words) return _words.FirstOrDefault(w => w.Date.Date == date.Date)?.Clone();
        }

        /// <summary>Adds the word, replacing one with the same id. The date goes out without a zone.</summary>
        public void AddWord(Word word)
        {
            var copy = word.Clone();
            copy.Date = DateTime.SpecifyKind(copy.Date, DateTimeKind.Unspecified);
            lock (_words)
            {
                _words.RemoveAll(w => w.Id == word.Id);
                _words.Add(copy);
            }
        }

        public bool RemoveWord(int id)
        {
            lock (_words) return _words.RemoveAll(w => w.Id == id) > 0;
        }

        /// <summary>Adds delta to the likes count, never going below zero; false for an unknown id.</summary>
        public bool Like(int id, int delta)
        {
            lock (_words)
            {
                var word = _words.FirstOrDefault(w => w.Id == id);
                if (word == null)
                    return false;
                word.LikesCount = Math.Max(0, word.LikesCount + delta);
                return true;
            }
        }

        public bool HasAd(int id) => Ads.Any(a => (int?)a?["Id"] == id);

        static string Sha1(string s) => Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
    }

    public static class WordsServer
    {
        /// <summary>The store of the server started last.</summary>
        public static WordStore Store { get; private set; }

        /// <summary>Builds and starts the server on url (port 0 picks a free one; read app.Urls).</summary>
        public static WebApplication Start(string url, string dataFile = null)
        {
            var store = new WordStore(dataFile ?? Path.Combine(AppContext.BaseDirectory, "words.json"), DateTime.Today);
            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            Map(app, store);
            app.StartAsync().GetAwaiter().GetResult();
            Store = store;
            return app;
        }

        static void Map(WebApplication app, WordStore s)
        {
            app.MapGet("/api/v2/words", (HttpRequest r) =>
            {
                var (words, hash) = s.Snapshot();
                return Json(r, new { Words = Q(r, "hash") == hash ? null : words, Hash = hash });
            });
            app.MapGet("/api/v2/wordbydate", (HttpRequest r) =>
                DateTime.TryParseExact(Q(r, "date"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)
                    ? OrNotFound(r, s.FindByDate(d)) : Results.BadRequest());
            app.MapGet("/api/v2/wordbyid", (HttpRequest r) =>
                int.TryParse(Q(r, "id"), out var id) ? OrNotFound(r, s.Find(id)) : Results.BadRequest());
            app.MapGet("/api/v2/likeword", (HttpRequest r) =>
            {
                // A "+1" in a query string arrives as " 1".
                if (!int.TryParse(Q(r, "id"), out var id) || !int.TryParse(Q(r, "likescount")?.Trim(), out var delta))
                    return Results.BadRequest();
                return s.Like(id, delta) ? Results.Ok() : Results.NotFound();
            });
            app.MapGet("/api/v2/config", (HttpRequest r) => Json(r, s.Config));
            app.MapGet("/api/v2/initconfig", (HttpRequest r) => Json(r, s.InitConfig));
            app.MapGet("/api/v2/challenges", (HttpRequest r) =>
            {
                if (!DateTime.TryParseExact(Q(r, "date"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d))
                    return Results.BadRequest();
                var random = new Random(d.DayOfYear + d.Year * 1000);
                var picks = s.Snapshot().Words
                    .Where(w => w.Date <= d && w.Name != null && !w.Name.Contains('-') && !w.Name.Contains(' '))
                    .OrderBy(_ => random.Next()).Take(9).Select(w => new { w.Id, w.Name }).ToList();
                return Json(r, picks.Count == 0 ? new object[0] : new object[] { new { Words = picks } });
            });
            app.MapGet("/api/v1/events", (HttpRequest r) =>
            {
                var hash = s.EventsHash;
                return Json(r, new { Hash = hash, Events = Q(r, "hash") == hash ? null : s.Events });
            });
            app.MapPost("/api/v1/saveInstallationInfo", async (HttpRequest r) =>
            {
                Installation info;
                try
                {
                    info = await JsonSerializer.DeserializeAsync<Installation>(r.Body, WordStore.Json);
                }
                catch (JsonException)
                {
                    return Results.BadRequest();
                }
                if (string.IsNullOrEmpty(info?.DeviceId))
                    return Results.BadRequest();
                s.Installations[info.DeviceId] = info;
                return Results.Ok();
            });
            // The card API: a card for each word released by today, in any card language.
            app.MapGet("/api/v1/cards/today", (HttpRequest r) => Q(r, "locale") is not { Length: > 0 } l ? Results.BadRequest()
                : s.FindByDate(s.Today) is { } w ? Json(r, Card(s, w, l)) : Results.NotFound());
            app.MapGet("/api/v1/cards/bonus", (HttpRequest r) => Q(r, "locale") is not { Length: > 0 } l ? Results.BadRequest()
                : Json(r, s.Snapshot().Words.Where(w => w.Date <= s.Today).OrderByDescending(w => w.Date).Select(w => Card(s, w, l))));
            app.MapPost("/api/v1/cards/favorite", (HttpRequest r) =>
            {
                if (!int.TryParse(Q(r, "id"), out var id) || !bool.TryParse(Q(r, "isFavorite"), out var on) || Q(r, "locale") is not { Length: > 0 } l)
                    return Results.BadRequest();
                if (s.Find(id) is not { } w)
                    return Results.NotFound();
                s.Favorites[$"{l}:{id}"] = on;
                return Json(r, Card(s, w, l));
            });
            app.MapPost("/api/v1/appsflyer", async (HttpRequest r) =>
            {
                string id;
                try
                {
                    id = (await JsonSerializer.DeserializeAsync<JsonNode>(r.Body))?["AppsFlyerId"]?.GetValue<string>();
                }
                catch (Exception e) when (e is JsonException || e is InvalidOperationException)
                {
                    return Results.BadRequest();
                }
                if (string.IsNullOrEmpty(id))
                    return Results.BadRequest();
                s.AppsFlyerIds.Enqueue(id);
                return Results.Ok();
            });
            app.MapGet("/api/v2/adverts", (HttpRequest r) => Json(r, new { Ads = s.Ads }));
            app.MapGet("/api/v2/adverts/impression", (HttpRequest r) => Report(r, s, s.Impressions));
            app.MapGet("/api/v2/adverts/click", (HttpRequest r) => Report(r, s, s.Clicks));
            app.MapGet("/api/v1/listenword", (HttpRequest r) =>
            {
                var word = int.TryParse(Q(r, "id"), out var id) ? s.Find(id) : null;
                if (word == null)
                    return Results.NotFound();
                var voice = Q(r, "voice") ?? "";
                var hz = voice.Contains("female") ? 260 : voice.Contains("male") ? 140 : 200;
                return Results.File(Wav(300 + 90 * (word.ClearName ?? "").Length, hz), "audio/wav");
            });
            app.MapGet("/api/v1/shareword", (HttpRequest r) =>
            {
                var word = int.TryParse(Q(r, "id"), out var id) ? s.Find(id) : null;
                if (word == null)
                    return Results.NotFound();
                var name = string.IsNullOrEmpty(word.ClearName) ? "?" : word.ClearName;
                var bg = Color(name + Q(r, "language"));
                // One bar per letter over a background derived from the word.
                return Results.File(Png(240, 126, (x, y) =>
                {
                    var i = x * name.Length / 240;
                    return x % Math.Max(1, 240 / name.Length) > 2 && y > 120 - name[i] % 26 * 4 ? 0x303030 : bg;
                }), "image/png");
            });
            app.MapGet("/images/{name}", (string name) =>
            {
                if (!name.EndsWith(".png"))
                    return Results.NotFound();
                var c = Color(name);
                return Results.File(Png(64, 64, (x, y) => (x / 8 + y / 8) % 2 == 0 ? c : 0xFFFFFF), "image/png");
            });
        }

        static string Q(HttpRequest r, string key) => r.Query.TryGetValue(key, out var v) ? v.ToString() : null;

        static object Card(WordStore s, Word w, string locale) => new
        {
            id = w.Id,
            date = w.Date,
            word = new { term = w.Name, transcription = w.Transcription, primaryDefinition = w.Description },
            secondaryDefinitions = (w.Examples ?? "").Split('\n', StringSplitOptions.RemoveEmptyEntries),
            pictureUrl = $"{{base}}/images/card-{w.Id}.png",
            attribution = new { text = $"Picture of {w.ClearName}" },
            photoCreditsHtml = $"Picture: <a href=\"{{base}}/images/card-{w.Id}.png\">words server</a>",
            isFavorite = s.Favorites.TryGetValue($"{locale}:{w.Id}", out var on) && on,
        };

        static IResult OrNotFound(HttpRequest r, Word word) => word == null ? Results.NotFound() : Json(r, word);

        static IResult Report(HttpRequest r, WordStore s, ConcurrentQueue<(string, int)> log)
        {
            if (!int.TryParse(Q(r, "adId"), out var adId))
                return Results.BadRequest();
            if (!s.HasAd(adId))
                return Results.NotFound();
            log.Enqueue((Q(r, "uid"), adId));
            return Results.Ok();
        }

        /// <summary>Serializes the value, putting this server's own base address where the data says {base}.</summary>
        static IResult Json(HttpRequest r, object value) =>
            Results.Content(JsonSerializer.Serialize(value, WordStore.Json).Replace("{base}", $"{r.Scheme}://{r.Host}"), "application/json");

        static int Color(string key)
        {
            var h = SHA1.HashData(Encoding.UTF8.GetBytes(key));
            return (128 + h[0] / 2) << 16 | (128 + h[1] / 2) << 8 | (128 + h[2] / 2);
        }

        /// <summary>8 kHz 8-bit mono PCM: a tone of the given length with short fades.</summary>
        static byte[] Wav(int ms, double hz)
        {
            const int rate = 8000;
            var n = rate * ms / 1000 & ~1;
            using var stream = new MemoryStream();
            using var w = new BinaryWriter(stream);
            w.Write("RIFF"u8); w.Write(36 + n); w.Write("WAVEfmt "u8); w.Write(16);
            w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate); w.Write((short)1); w.Write((short)8);
            w.Write("data"u8); w.Write(n);
            for (var i = 0; i < n; i++)
            {
                var fade = Math.Min(1.0, Math.Min(i, n - i) / 400.0);
                w.Write((byte)(128 + 60 * fade * Math.Sin(2 * Math.PI * hz * i / rate)));
            }
            w.Flush();
            return stream.ToArray();
        }

        /// <summary>An RGB PNG; pixel gives 0xRRGGBB for (x, y).</summary>
        static byte[] Png(int width, int height, Func<int, int, int> pixel)
        {
            var raw = new byte[(width * 3 + 1) * height];
            for (var y = 0; y < height; y++)
                for (var x = 0; x < width; x++)
                {
                    var c = pixel(x, y);
                    var o = y * (width * 3 + 1) + 1 + x * 3;
                    raw[o] = (byte)(c >> 16); raw[o + 1] = (byte)(c >> 8); raw[o + 2] = (byte)c;
                }
            using var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal))
                z.Write(raw);
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8; header[9] = 2;
            using var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            var number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            s.Write(number);
            s.Write(body);
            var crc = 0xFFFFFFFFu;
            foreach (var b in body)
            {
                crc ^= b;
                for (var k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            s.Write(number);
        }
    }
}
