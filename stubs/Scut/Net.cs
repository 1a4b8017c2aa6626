// Replacement for the game's network SDK: sends an action and its parameters to the server in use over TCP,
// one url-encoded line out (key=value&key=value) and one line back, and hands the reply to the callback on a
// later frame, in the main loop. A server that can't be reached gives actionstatus 404.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

public delegate void ActionCallback(ActionResult result);

public class ActionParam
{
	internal readonly Dictionary<string, string> values = new Dictionary<string, string>();
	public string this[string key]
	{
		get => values.TryGetValue(key, out var v) ? v : string.Empty;
		set => values[key] = value;
	}
}

public class ActionResult
{
	readonly Dictionary<string, string> values;
	public ActionResult(Dictionary<string, string> values) { this.values = values; }

	/// <summary>The reply's field as T; a missing field is string.Empty for string and 0 for numbers.</summary>
	public T Get<T>(string key)
	{
		values.TryGetValue(key, out var v);
		if (typeof(T) == typeof(string)) return (T)(object)(v ?? string.Empty);
		if (string.IsNullOrEmpty(v)) return default;
		return (T)Convert.ChangeType(v, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
	}

	public static string Encode(IEnumerable<KeyValuePair<string, string>> fields) =>
		string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? string.Empty)));

	public static Dictionary<string, string> Decode(string line)
	{
		var d = new Dictionary<string, string>();
		foreach (var part in (line ?? string.Empty).Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int i = part.IndexOf('=');
			d[Uri.UnescapeDataString(i < 0 ? part : part.Substring(0, i))] = i < 0 ? string.Empty : Uri.UnescapeDataString(part.Substring(i + 1));
		}
		return d;
	}
}

public static class NetWriter
{
	/// <summary>"host:port" of the game server; a setting, loopback by default.</summary>
	public static string initurl = "127.0.0.1:9001";
	public static string url { get; private set; } = initurl;
	public static void SetUrl() => url = initurl;
}

public class Net : MonoBehaviour
{
	static Net instance;
	static int pending;
	static readonly ConcurrentQueue<(ActionCallback, ActionResult)> replies = new ConcurrentQueue<(ActionCallback, ActionResult)>();

	public static Net Instance => instance ? instance : instance = new GameObject("Net").AddComponent<Net>();
	/// <summary>Requests sent whose callback has not run yet.</summary>
	public static int Pending => pending;

	public void Send(int actionId, ActionCallback callback, ActionParam param) => Send(actionId, callback, param, false);
	public void Send(int actionId, ActionCallback callback, ActionParam param, bool showLoading) => Post(actionId, callback, param, false);
	/// <summary>The same send, printing the request and the reply in full.</summary>
	public void Senddebug(int actionId, ActionCallback callback, ActionParam param) => Post(actionId, callback, param, true);

	void Post(int actionId, ActionCallback callback, ActionParam param, bool debug)
	{
		var fields = new[] { new KeyValuePair<string, string>("actionId", actionId.ToString()) }.Concat(param.values).ToList();
		var request = ActionResult.Encode(fields);
		var address = NetWriter.url;
		if (debug) Debug.Log("request: " + request);
		Interlocked.Increment(ref pending);
		Task.Run(() =>
		{
			string reply;
			try { reply = Exchange(address, request); }
			catch (Exception) { reply = "actionstatus=404"; }
			if (debug) Debug.Log("reply: " + reply);
			replies.Enqueue((callback, new ActionResult(ActionResult.Decode(reply))));
		});
	}

	static string Exchange(string address, string request)
	{
		int colon = address.LastIndexOf(':');
		using var client = new TcpClient();
		if (!client.ConnectAsync(address.Substring(0, colon), int.Parse(address.Substring(colon + 1))).Wait(5000))
			throw new IOException("no answer from " + address);
		client.ReceiveTimeout = 10000;
		var stream = client.GetStream();
		var bytes = Encoding.UTF8.GetBytes(request + "\n");
		stream.Write(bytes, 0, bytes.Length);
		return new StreamReader(stream, Encoding.UTF8).ReadLine() ?? throw new IOException("no reply");
	}

	void Update()
	{
		while (replies.TryDequeue(out var r))
		{
			try { r.Item1?.Invoke(r.Item2); }
			catch (Exception e) { Engine.Print(r.Item1?.Method.DeclaringType?.Name + "." + r.Item1?.Method.Name, e); }
			finally { Interlocked.Decrement(ref pending); }
		}
	}
}
