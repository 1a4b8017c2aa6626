using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the server stand-in on a free loopback port with the shipped replies (the lines a test gives
/// replace the shipped ones of the same action), points the game at it and loads the scene as the player does.
/// </summary>
public sealed class Harness : IDisposable
{
	public readonly ReplyServer server;
	public readonly Session session = new Session { FrameDelay = 0 };
	public readonly StringWriter log = new StringWriter();

	public Harness(params string[] replies)
	{
		var own = replies.Select(r => r.Split('\t')[0]).ToHashSet();
		var shipped = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "replies.txt"))
			.Where(l => !own.Contains(l.Split('\t')[0]));
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		var address = "127.0.0.1:" + port;
		server = new ReplyServer(replies.Concat(shipped).Select(l => l.Replace("127.0.0.1:9001", address)).ToList(), port) { Log = null };
		server.Start();
		NetWriter.initurl = address;
		NetWriter.SetUrl();
		UnityEngine.PlayerPrefs.DeleteAll();
		session.Output = log;
		session.Load();
		session.Settle();
	}

	/// <summary>Runs player commands, one a line.</summary>
	public Harness Run(params string[] commands)
	{
		foreach (var c in commands) session.Run(c);
		return this;
	}

	/// <summary>From the start screen to the main screen: start, log in as a new player, create, init.</summary>
	public Harness Start() => Run("click SGStartManager.OnClickStartGame", "click SGStartManager.OnClickLogin",
		"click SGStartManager.OnClickSuijiName", "click SGStartManager.CreateSure");

	public void Dispose() => server.Dispose();
}
