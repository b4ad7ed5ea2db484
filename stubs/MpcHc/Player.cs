// Stand-in for MPC-HC's player and its TCP API: one JSON object per line each way; it reports the file, the state, the position and the playlist, and obeys the driver's commands.
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace MpcHc;

/// <summary>
///     Commands arrive as {"Command", "Parameters", "Index", "TargetIndex"}; the command name is matched without case
///     and without anything up to a '.'. Messages go out as {"Command": name, "Parameters": {...}}, with the position
///     and duration in milliseconds as text. Playback runs on the clock, <c>rate</c> times as fast, over a file of the
///     given duration; at its end the next playlist entry plays, or playback stops.
/// </summary>
public sealed class Player(TimeSpan duration, double rate)
{
    private static readonly JsonSerializerOptions ReadOptions = new() { PropertyNameCaseInsensitive = true };

    private readonly Lock _lock = new();
    private readonly List<string> _playlist = [];
    private readonly Stopwatch _sincePlay = new();
    private string _file = string.Empty;
    private TimeSpan _position;
    private string _state = "Closed";
    private StreamWriter? _writer;

    private TimeSpan Position => _position + _sincePlay.Elapsed * rate;

    /// <summary>
    ///     Talks with one connected driver until it disconnects.
    /// </summary>
    public async Task ServeAsync(Stream stream)
    {
        using var reader = new StreamReader(stream, Encoding.UTF8);
        lock (_lock)
        {
            _writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
            Send("API.Connection", new { Connected = true });
        }

        using var stop = new CancellationTokenSource();
        var ticks = ReportPositionAsync(stop.Token);
        try
        {
            while (await reader.ReadLineAsync() is { } line)
            {
                if (!string.IsNullOrWhiteSpace(line))
                {
                    lock (_lock)
                    {
                        Obey(JsonSerializer.Deserialize<DriverCommand>(line, ReadOptions)!);
                    }
                }
            }
        }
        catch (IOException)
        {
            // The driver closed the connection.
        }

        await stop.CancelAsync();
        await ticks;
        lock (_lock)
        {
            _writer = null;
        }
    }

    private void Obey(DriverCommand command)
    {
        var name = (command.Command ?? string.Empty).Split('.')[^1].ToLowerInvariant();
        var parameters = command.Parameters ?? string.Empty;
        switch (name)
        {
            case "getapiversion":
                Send("API.Version", new { Version = "1.0" });
                break;
            case "getplayerstatus":
                SendState();
                Send("Player.Fullscreen", new { IsFullscreen = false });
                SendPlaylist();
                SendPosition();
                break;
            case "getcurrentplaylist":
                SendPlaylist();
                break;
            case "insertplaylistentry":
                _playlist.Insert(Math.Clamp(command.Index, 0, _playlist.Count), parameters);
                SendPlaylist();
                break;
            case "removeplaylistentry":
                if (command.Index >= 0 && command.Index < _playlist.Count)
                {
                    _playlist.RemoveAt(command.Index);
                }

                SendPlaylist();
                break;
            case "clearplaylist":
                _playlist.Clear();
                SendPlaylist();
                break;
            case "playplaylistfile":
                Open(parameters);
                break;
            case "play" when _state == "Closed" && _playlist.Count > 0:
                Open(_playlist[0]);
                break;
            case "play" when _state is "Paused" or "Stopped":
                SetState("Playing");
                break;
            case "pause" when _state == "Playing":
                SetState("Paused");
                break;
            case "stop" when _state is "Playing" or "Paused":
                SetState("Stopped");
                break;
            case "seekto" when _state != "Closed":
                var target = TimeSpan.FromMilliseconds(double.Parse(parameters, CultureInfo.InvariantCulture));
                _position = target < TimeSpan.Zero ? TimeSpan.Zero : target > duration ? duration : target;
                _sincePlay.Reset();
                if (_state == "Playing")
                {
                    _sincePlay.Start();
                }

                SendPosition();
                break;
            case "showonscreenmessage":
                Console.WriteLine($"OSD: {parameters}");
                break;
            default:
                Console.WriteLine($"Ignored: {command.Command} {parameters}");
                break;
        }
    }

    private void Open(string file)
    {
        _file = file;
        _position = TimeSpan.Zero;
        _sincePlay.Reset();
        SetState("Playing");
    }

    private async Task ReportPositionAsync(CancellationToken token)
    {
        using var timer = new PeriodicTimer(TimeSpan.FromMilliseconds(500));
        try
        {
            while (await timer.WaitForNextTickAsync(token))
            {
                lock (_lock)
                {
                    if (_state != "Playing")
                    {
                        continue;
                    }

                    if (Position < duration)
                    {
                        SendPosition();
                        continue;
                    }

                    _position = duration;
                    _sincePlay.Reset();
                    SendPosition();
                    var next = _playlist.IndexOf(_file) + 1;
                    if (next > 0 && next < _playlist.Count)
                    {
                        Open(_playlist[next]);
                    }
                    else
                    {
                        SetState("Stopped");
                    }
                }
            }
        }
        catch (OperationCanceledException)
        {
            // The driver disconnected.
        }
    }

    private void Send(string command, object parameters)
    {
        try
        {
            _writer?.WriteLine(JsonSerializer.Serialize(new { Command = command, Parameters = parameters }));
        }
        catch (IOException)
        {
            // The driver is gone; the read loop ends the connection.
        }
    }

    private void SendPlaylist() => Send("Playlist", new { Playlist = _playlist });

    private void SendPosition() => Send("Player.Position", new
    {
        Duration = ((long)duration.TotalMilliseconds).ToString(CultureInfo.InvariantCulture),
        Position = ((long)Position.TotalMilliseconds).ToString(CultureInfo.InvariantCulture)
    });

    private void SendState() => Send("Player.StateChanged", new { State = _state, File = _file });

    /// <summary>
    ///     Playing runs the clock; Paused holds the position; Stopped goes back to the start.
    /// </summary>
    private void SetState(string state)
    {
        _position = state == "Stopped" ? TimeSpan.Zero : Position;
        _sincePlay.Reset();
        if (state == "Playing")
        {
            _sincePlay.Start();
        }

        _state = state;
        SendState();
        SendPosition();
    }

    private sealed record DriverCommand(string? Command, string? Parameters, int Index, int TargetIndex);
}
