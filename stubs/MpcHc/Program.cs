// Stand-in for MPC-HC with its TCP API, run by the TCP driver at the configured player path (the driver passes no arguments):
//   mpc-hc64 [--port 13580] [--duration SECONDS] [--rate FACTOR] [--exit-on-disconnect]
// or the same through MPCHC_PORT, MPCHC_DURATION, MPCHC_RATE and MPCHC_EXIT_ON_DISCONNECT=1.
using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace MpcHc;

public static class Program
{
    public static async Task Main(string[] args)
    {
        string? Setting(string argument, string variable)
        {
            var index = Array.IndexOf(args, argument);
            return index >= 0 && index + 1 < args.Length ? args[index + 1] : Environment.GetEnvironmentVariable(variable);
        }

        var port = int.Parse(Setting("--port", "MPCHC_PORT") ?? "13580", CultureInfo.InvariantCulture);
        var duration = TimeSpan.FromSeconds(double.Parse(Setting("--duration", "MPCHC_DURATION") ?? "1440", CultureInfo.InvariantCulture));
        var rate = double.Parse(Setting("--rate", "MPCHC_RATE") ?? "1", CultureInfo.InvariantCulture);
        var exitOnDisconnect = args.Contains("--exit-on-disconnect") || Environment.GetEnvironmentVariable("MPCHC_EXIT_ON_DISCONNECT") == "1";

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"MPC-HC stand-in listening on 127.0.0.1:{port}");
        var player = new Player(duration, rate);
        do
        {
            using var client = await listener.AcceptTcpClientAsync();
            await player.ServeAsync(client.GetStream());
        } while (!exitOnDisconnect);

        listener.Stop();
    }
}
