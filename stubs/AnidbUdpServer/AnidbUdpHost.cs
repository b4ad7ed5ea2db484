// Stand-in for the AniDB UDP API server: AUTH, FILE, MYLISTADD, VOTE and LOGOUT with AniDB's reply codes, on 127.0.0.1, in a test's process or from Program.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace AnidbUdpServer;

/// <summary>
///     A request is "COMMAND name=value&amp;name=value"; every command but AUTH needs the session key AUTH gave as
///     "s=". A "tag=" value is put in front of the reply. Mylist entries and votes are kept per user while the
///     server runs.
/// </summary>
public sealed class AnidbUdpHost : IDisposable
{
    private readonly CancellationTokenSource _stop = new();
    private readonly UdpClient _udp;
    private readonly ConcurrentDictionary<string, string> _sessions = new();
    private int _lastListId;

    private AnidbUdpHost(AnidbData data, int port)
    {
        Data = data;
        _udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
        Port = ((IPEndPoint)_udp.Client.LocalEndPoint!).Port;
        _ = Task.Run(ReceiveAsync);
    }

    public AnidbData Data { get; }

    /// <summary>
    ///     Mylist entries by user name and file id.
    /// </summary>
    public ConcurrentDictionary<(string User, string Fid), MyListEntry> MyList { get; } = new();

    /// <summary>
    ///     The UDP port taken, which is a free one when 0 was asked for.
    /// </summary>
    public int Port { get; }

    /// <summary>
    ///     Vote values by user name, vote type and entry id.
    /// </summary>
    public ConcurrentDictionary<(string User, int Type, int Id), int> Votes { get; } = new();

    public void Dispose()
    {
        _stop.Cancel();
        _udp.Dispose();
    }

    public static AnidbUdpHost Start(string dataFile, int port = 0) => Start(AnidbData.Load(dataFile), port);

    public static AnidbUdpHost Start(AnidbData data, int port = 0) => new(data, port);

    /// <summary>
    ///     The reply to one request, without its tag.
    /// </summary>
    public string Answer(string request)
    {
        var space = request.IndexOf(' ');
        var command = (space < 0 ? request : request[..space]).Trim().ToUpperInvariant();
        var parameters = (space < 0 ? string.Empty : request[(space + 1)..].Trim())
            .Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(x => x.Split('=', 2))
            .ToDictionary(x => x[0], x => WebUtility.HtmlDecode(x.Length > 1 ? x[1] : string.Empty));
        string Parameter(string name) => parameters.GetValueOrDefault(name, string.Empty);

        if (command == "AUTH")
        {
            // Only protover and a non-empty client are checked here, while AniDB also accepts only
            // clients registered with it.
            if (Parameter("protover") != "3" || string.IsNullOrEmpty(Parameter("client")))
            {
                return "505 ILLEGAL INPUT OR ACCESS DENIED";
            }

            // With no users in the data, any user name and password logs in, while AniDB checks
            // every account and answers 500 for a wrong one.
            if (Data.Users.Count > 0 && !Data.Users.Exists(x => x.Username == Parameter("user") && x.Password == Parameter("pass")))
            {
                return "500 LOGIN FAILED";
            }

            var session = Convert.ToHexString(RandomNumberGenerator.GetBytes(3)).ToLowerInvariant()[..5];
            _sessions[session] = Parameter("user");
            return $"200 {session} LOGIN ACCEPTED";
        }

        // Only these four commands and AUTH are served, so AniDB commands such as PING, ANIME or
        // MYLIST get 598 here.
        if (command is not ("FILE" or "MYLISTADD" or "VOTE" or "LOGOUT"))
        {
            return "598 UNKNOWN COMMAND";
        }

        if (string.IsNullOrEmpty(Parameter("s")))
        {
            return "501 LOGIN FIRST";
        }

        if (!_sessions.TryGetValue(Parameter("s"), out var user))
        {
            return command == "LOGOUT" ? "403 NOT LOGGED IN" : "506 INVALID SESSION";
        }

        return command switch
        {
            "FILE" => File(user, Parameter("size"), Parameter("ed2k"), Parameter("fmask"), Parameter("amask")),
            "MYLISTADD" => AddToList(user, Parameter),
            "VOTE" => Vote(user, Parameter("type"), Parameter("id"), Parameter("value")),
            _ => _sessions.TryRemove(Parameter("s"), out _) ? "203 LOGGED OUT" : "403 NOT LOGGED IN"
        };
    }

    private static string Escape(string value) => value.Replace("|", "/").Replace("\r", string.Empty).Replace("\n", "<br />");

    private string AddToList(string user, Func<string, string> parameter)
    {
        var file = long.TryParse(parameter("size"), out var size) ? Data.FindFile(size, parameter("ed2k")) : null;
        if (file is null)
        {
            return "320 NO SUCH FILE";
        }

        var fid = AnidbData.Value(file, "fid");
        var exists = MyList.TryGetValue((user, fid), out var entry);
        var edit = parameter("edit") == "1";
        if (exists && !edit)
        {
            return $"310 FILE ALREADY IN MYLIST\n{entry!.Lid}|{fid}|{AnidbData.Value(file, "eid")}|{AnidbData.Value(file, "aid")}|" +
                   $"{AnidbData.Value(file, "gid")}|{entry.Date}|{entry.State}|{entry.ViewDate}|{entry.Storage}|{entry.Source}|{entry.Other}|{entry.FileState}";
        }

        if (!exists && edit)
        {
            return "411 NO SUCH MYLIST ENTRY";
        }

        entry ??= new MyListEntry { Lid = Interlocked.Increment(ref _lastListId), Date = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
        entry.State = int.TryParse(parameter("state"), out var state) ? state : entry.State;
        entry.Viewed = int.TryParse(parameter("viewed"), out var viewed) ? viewed : entry.Viewed;
        entry.ViewDate = long.TryParse(parameter("viewdate"), out var viewDate) ? viewDate : entry.ViewDate;
        entry.Source = Escape(parameter("source"));
        entry.Storage = Escape(parameter("storage"));
        entry.Other = Escape(parameter("other"));
        MyList[(user, fid)] = entry;
        return edit ? "311 MYLIST ENTRY EDITED\n1" : $"210 MYLIST ENTRY ADDED\n{entry.Lid}";
    }

    private string File(string user, string size, string ed2K, string fMask, string aMask)
    {
        // Files are found by size and ed2k alone, while AniDB's FILE can also find a file by its
        // fid.
        var file = long.TryParse(size, out var fileSize) ? Data.FindFile(fileSize, ed2K) : null;
        if (file is null)
        {
            return "320 NO SUCH FILE";
        }

        var fid = AnidbData.Value(file, "fid");
        MyList.TryGetValue((user, fid), out var entry);
        string FieldValue((string Name, bool IsNumber) field)
        {
            var value = field.Name switch
            {
                "myListId" => entry?.Lid.ToString(),
                "myListState" => entry?.State.ToString(),
                "myListFileState" => entry?.FileState.ToString(),
                "myListViewed" => entry?.Viewed.ToString(),
                "myListViewDate" => entry?.ViewDate.ToString(),
                "myListStorage" => entry?.Storage,
                "myListSource" => entry?.Source,
                "myListOther" => entry?.Other,
                _ => AnidbData.Value(file, field.Name)
            };
            return string.IsNullOrEmpty(value) ? field.IsNumber ? "0" : string.Empty : Escape(value);
        }

        var fields = FileFields.Selected(FileFields.FMask, string.IsNullOrEmpty(fMask) ? "00" : fMask)
            .Concat(FileFields.Selected(FileFields.AMask, string.IsNullOrEmpty(aMask) ? "00" : aMask))
            .Select(FieldValue);
        return $"220 FILE\n{string.Join('|', fields.Prepend(fid))}";
    }

    /// <summary>
    /// Each datagram is answered at once with no limit on how fast a client sends, while AniDB bans
    /// clients that send too fast and can encrypt a session, which this stub never does.
    /// </summary>
    private async Task ReceiveAsync()
    {
        while (!_stop.IsCancellationRequested)
        {
            try
            {
                var received = await _udp.ReceiveAsync(_stop.Token).ConfigureAwait(false);
                var request = Encoding.UTF8.GetString(received.Buffer).TrimEnd('\r', '\n');
                var tag = request.Split(' ', 2).ElementAtOrDefault(1)?.Split('&')
                    .FirstOrDefault(x => x.StartsWith("tag=", StringComparison.Ordinal))?[4..];
                string answer;
                try
                {
                    answer = Answer(request);
                }
                catch (Exception e) when (e is FormatException or ArgumentException)
                {
                    answer = "505 ILLEGAL INPUT OR ACCESS DENIED";
                }

                var reply = (string.IsNullOrEmpty(tag) ? string.Empty : tag + " ") + answer;
                await _udp.SendAsync(Encoding.UTF8.GetBytes(reply), received.RemoteEndPoint, _stop.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (SocketException)
            {
                // A client that went away; the next request is read.
            }
        }
    }

    private string Vote(string user, string typeText, string idText, string valueText)
    {
        if (!int.TryParse(typeText, out var type) || type is < 1 or > 3)
        {
            return "361 INVALID VOTE TYPE";
        }

        _ = int.TryParse(idText, out var id);
        var field = type == 3 ? "gid" : "aid";
        var file = Data.Files.Find(x => AnidbData.Value(x, field) == id.ToString());
        if (file is null)
        {
            return type == 3 ? "350 NO SUCH GROUP" : "330 NO SUCH ANIME";
        }

        var name = Escape(AnidbData.Value(file, type == 3 ? "groupName" : "romajiName"));
        var value = int.TryParse(valueText, out var parsed) ? parsed : 0;
        var exists = Votes.TryGetValue((user, type, id), out var held);
        if (value is > 0 and (< 100 or > 1000))
        {
            return "362 INVALID VOTE VALUE";
        }

        if (value <= 0 && !exists)
        {
            return "360 NO SUCH VOTE";
        }

        if (value < 0)
        {
            Votes.TryRemove((user, type, id), out _);
            return $"263 VOTE REVOKED\n{name}|{held}|{type}|{id}";
        }

        if (value == 0)
        {
            return $"261 VOTE FOUND\n{name}|{held}|{type}|{id}";
        }

        Votes[(user, type, id)] = value;
        return $"{(exists ? "262 VOTE UPDATED" : "260 VOTED")}\n{name}|{value}|{type}|{id}";
    }

    public sealed class MyListEntry
    {
        public long Date { get; set; }
        public int FileState { get; set; }
        public int Lid { get; set; }
        public string Other { get; set; } = string.Empty;
        public string Source { get; set; } = string.Empty;
        public int State { get; set; }
        public string Storage { get; set; } = string.Empty;
        public long ViewDate { get; set; }
        public int Viewed { get; set; }
    }
}
