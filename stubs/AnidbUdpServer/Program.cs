// Stand-in for the AniDB UDP API server, run on its own: AnidbUdpServer [files.json] [--port 9000]
namespace AnidbUdpServer;

public static class Program
{
    public static void Main(string[] args)
    {
        var portIndex = Array.IndexOf(args, "--port");
        var port = portIndex >= 0 && portIndex + 1 < args.Length ? int.Parse(args[portIndex + 1]) : 9000;
        var data = args.Length > 0 && !args[0].StartsWith("--", StringComparison.Ordinal) ? AnidbData.Load(args[0]) : new AnidbData();
        using var host = AnidbUdpHost.Start(data, port);
        Console.WriteLine($"AniDB UDP stand-in on 127.0.0.1:{host.Port}; Ctrl+C stops it");
        using var stopped = new ManualResetEventSlim();
        Console.CancelKeyPress += (_, e) => { e.Cancel = true; stopped.Set(); };
        stopped.Wait();
    }
}
