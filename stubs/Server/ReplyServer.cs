// Stand-in for the game's server. It does no game logic: it answers each request with a canned
// reply taken from a replies file chosen by the user (format: see replies.txt).
// Wire: the client connects over TCP and sends one line of url-encoded fields key=value&key=value
// (actionId and every ActionParam entry, testpa among them); the server answers one line in the same
// encoding and closes the connection.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Server;

public sealed class ReplyServer : IDisposable
{
	readonly Dictionary<string, List<List<KeyValuePair<string, string>>>> replies = new();
	readonly Dictionary<string, int> served = new();
	readonly TcpListener listener;

	/// <summary>Where each request and its reply are printed (null: nowhere).</summary>
	public TextWriter? Log { get; set; } = Console.Out;

	/// <summary>The port listened on (the one picked when 0 was asked, once started).</summary>
	public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

	/// <summary>Replies given as the lines of a replies file; port 0 picks a free loopback port.</summary>
	public ReplyServer(IEnumerable<string> lines, int port = 0)
	{
		foreach (var raw in lines)
		{
			var line = raw.TrimEnd('\r');
			if (string.IsNullOrWhiteSpace(line) || line.TrimStart().StartsWith('#')) continue;
			var parts = line.Split('\t');
			var fields = new List<KeyValuePair<string, string>>();
			foreach (var f in parts.Skip(1).Where(f => f.Length > 0))
			{
				int eq = f.IndexOf('=');
				fields.Add(eq < 0 ? new(f, "") : new(f[..eq], f[(eq + 1)..]));
			}
			var action = parts[0].Trim();
			if (!replies.TryGetValue(action, out var list)) replies[action] = list = new();
			list.Add(fields);
		}
		listener = new TcpListener(IPAddress.Loopback, port);
	}

	public ReplyServer(string repliesFile, int port = 0) : this(File.ReadLines(repliesFile), port) { }

	public void Start()
	{
		listener.Start();
		_ = AcceptLoop();
	}

	public void Stop() => listener.Stop();

	public void Dispose() => Stop();

	async Task AcceptLoop()
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; } // stopped
			_ = Task.Run(() => Serve(client));
		}
	}

	void Serve(TcpClient client)
	{
		using (client)
		{
			try
			{
				client.ReceiveTimeout = client.SendTimeout = 10000; // a client that never sends is dropped
				var stream = client.GetStream();
				var request = new StreamReader(stream, new UTF8Encoding(false)).ReadLine();
				if (request == null) return;
				var bytes = Encoding.UTF8.GetBytes(Answer(request) + "\n");
				stream.Write(bytes, 0, bytes.Length);
			}
			catch (Exception e) when (e is IOException || e is SocketException) { }
		}
	}

	/// <summary>The reply line for one request line (both url-encoded key=value&amp;key=value).</summary>
	public string Answer(string request)
	{
		var fields = Decode(request);
		var testpa = fields.FirstOrDefault(f => f.Key == "testpa").Value ?? "";
		int comma = testpa.IndexOf(',');
		var action = comma < 0 ? testpa : testpa[..comma];
		List<KeyValuePair<string, string>> reply;
		lock (served)
		{
			if (replies.TryGetValue(action, out var list))
			{
				served.TryGetValue(action, out int n);
				served[action] = n + 1;
				reply = list[Math.Min(n, list.Count - 1)].Where(f => f.Key != "testpa").ToList();
			}
			else reply = new() { new("actionstatus", "1") };
			reply.Add(new("testpa", action));
			var log = Log;
			if (log != null)
			{
				log.WriteLine("request: " + string.Join("\t", fields.Select(f => f.Key + "=" + f.Value)));
				log.WriteLine("reply:   " + string.Join("\t", reply.Select(f => f.Key + "=" + f.Value)));
			}
		}
		return string.Join("&", reply.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)));
	}

	static List<KeyValuePair<string, string>> Decode(string line) =>
		line.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(f =>
		{
			int eq = f.IndexOf('=');
			return eq < 0 ? new KeyValuePair<string, string>(Uri.UnescapeDataString(f), "")
				: new(Uri.UnescapeDataString(f[..eq]), Uri.UnescapeDataString(f[(eq + 1)..]));
		}).ToList();
}

static class Program
{
	// dotnet run --project stubs/Server -- [replies-file] [port]
	static void Main(string[] args)
	{
		var file = args.Length > 0 ? args[0]
			: File.Exists(Path.Combine("stubs", "Server", "replies.txt")) ? Path.Combine("stubs", "Server", "replies.txt")
			: "replies.txt";
		var port = args.Length > 1 ? int.Parse(args[1]) : 9001;
		var server = new ReplyServer(file, port);
		server.Start();
		Console.WriteLine($"Game server stand-in on 127.0.0.1:{server.Port}, replies from {Path.GetFullPath(file)}");
		Thread.Sleep(Timeout.Infinite);
	}
}
