// The start, standing in for the Unity player: it loads the scene that the engine would load (one object for
// each singleton of the game, the screen managers on their panels), runs the frame loop and passes the user's
// commands (click, type, tap, show, wait, quit) to the game, printing what the game logs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public class Session
{
	/// <summary>The managers that sit on a screen's panel (most of them open it in OnEnable), and that panel's field.</summary>
	static readonly (string type, string owner, string panel)[] Panels =
	{
		("SGGameManager", "SGManager", "sggame"),
		("ChuzhanzhunbeiManager", "SGManager", "chuzhan"),
		("ZhandouManager", "SGManager", "zhandou"),
		("ZhandouMapManager", "SGManager", "zhandoumap"),
		("GongdazhudiManager", "SGGameManager", "gongdazhudi"),
		("TeamManager", "SGGameManager", "team"),
		("ZhaomuManager", "SGGameManager", "zhaomumain"),
		("DialogueManager", "SGManager", "dialogueInter"),
		("TaofaManager", "LianmengManager", "taofa"),
		("PvpTeamManager", "SGGameManager", "pvpteam"),
		("ChuzhengTextShow", "SGGameManager", "chuzheng"),
	};
	/// <summary>The scene's lists that hold one entry for each of a fixed number of values the code indexes.</summary>
	static readonly string[] FourEntryLists = { "oldpros", "newpros", "jloldpros", "jloldprons", "jloldproczs", "jloldprocss",
		"jlnewpros", "jlnewprons", "jlnewproczs", "jlnewprocss" };
	/// <summary>The scene's objects ("Type.field": one, or a list of them) that carry a behaviour of the game.</summary>
	static readonly (string field, string behaviour)[] Carried =
	{
		("SGGameManager.zhangjies1", "ZhangjieClick"), ("SGGameManager.zhangjies2", "ZhangjieClick"),
		("SGGameManager.zhangjies3", "ZhangjieClick"), ("SGGameManager.zhangjies4", "ZhangjieClick"),
		("SGGameManager.zhangjies5", "ZhangjieClick"), ("SGGameManager.juexings", "ZhangjieClick"),
		("SGGameManager.jianghuns", "ZhangjieClick"), ("YingxiongqichengManager.lvbtns", "YingxiongBtn"),
		("TeamManager.leipref", "TeamLeiClick"), ("TeamManager.cengs", "TeamCengClick"),
		("SGGameManager.duanzaopref", "ShangluoduanzaoPref"), ("TaofaManager.duanzaopref", "ShangluoduanzaoPref"),
	};
	/// <summary>The titles of the first part's chapters, as the narration names them when they open.</summary>
	static readonly string[] ChapterTitles = { "英雄首立功", "青州破张梁", "曲阳战张宝", "冀州解围", "广宗决战" };
	/// <summary>The screen's height in pixels, the UI root's height (as SGManager fixes it): the root's scale is 2 / height,
	/// so the UI camera sees one of the UI's units as one pixel.</summary>
	const int ScreenHeight = 876;
	const int MaxSeconds = 10;
	static readonly Assembly Game = typeof(SGManager).Assembly;

	public TextWriter Output = Console.Out;
	/// <summary>Milliseconds between frames: about 60 a second for a person, 0 in tests.</summary>
	public int FrameDelay = 16;

	public Session()
	{
		Engine.LoadScene = Load;
		var lists = Engine.ListNames;
		foreach (var list in FourEntryLists) lists["FriendsManager." + list] = Engine.Numbered(4);
		lists["JianghunyeManager.jhyjhlist"] = lists["JianghunyePref.jhtyps"] = Engine.Numbered(6);
		lists["ZhaomuManager.kachiGs"] = lists["ZhaomuManager.mainxianshikachinames"] = Engine.Numbered(2);
		lists["SGGameManager.zhudienemyprefs"] = Engine.Numbered(9);
		lists["ChuzhanzhunbeiManager.chuzhanlist"] = lists["ChuzhanzhunbeiManager.chuzhanframelist"] = Engine.Numbered(5);
		lists["YingxiongqichengManager.lvbtns"] = Engine.Numbered(8);
		lists["TeamManager.cengs"] = Engine.Numbered(12);
		lists["ZhandouManager.skilclicks"] = new[] { "skill1", "skill2", "skill3", "skillsp" };
		lists["LianmengManager.baguanodes"] = Enumerable.Range(0, 13 * 13).Select(i => i % 13 + "," + i / 13).ToArray();
	}

	static bool IsSingleton(Type t) => typeof(MonoBehaviour).IsAssignableFrom(t) && Engine.InstanceField(t)?.FieldType == t;

	/// <summary>Loads the scene: the objects, then Awake for all, then OnEnable for the active ones.</summary>
	public void Load()
	{
		Engine.Output = Output;
		Engine.Clear();
		Engine.BeginLoad();
		var root = new GameObject("UI Root").AddComponent<UIRoot>().transform;
		root.localScale = Vector3.one * (2f / ScreenHeight);
		UICamera.currentCamera.pixelHeight = ScreenHeight;
		var singles = Game.GetTypes().Where(IsSingleton).OrderBy(t => t.Name, StringComparer.Ordinal).ToList();
		var placed = new Dictionary<string, Component>();
		foreach (var t in singles.Where(t => Panels.All(p => p.type != t.Name)))
		{
			var go = new GameObject(t.Name);
			go.transform.SetParent(root);
			placed[t.Name] = go.AddComponent(t);
		}
		for (int round = 0; round < Panels.Length; round++)
			foreach (var p in Panels.Where(p => !placed.ContainsKey(p.type) && placed.ContainsKey(p.owner)))
			{
				var t = Game.GetType(p.type);
				var owner = placed[p.owner];
				if (t == null || !(owner.GetType().GetField(p.panel)?.GetValue(owner) is GameObject panel)) continue;
				placed[p.type] = panel.AddComponent(t);
			}
		if (placed.TryGetValue("TaofaManager", out var taofa)) LayOutShangluoMap((TaofaManager)taofa);
		Dress(placed);
		var net = Net.Instance;
		Engine.EndLoad();
	}

	/// <summary>The scene's objects as it holds them: the behaviours they carry, their fixed labels, the hero's journey's
	/// tier buttons shown, where the story map's markers sit (a tap between up and down walks the map), and the main
	/// view and the narration table shown on the main screen.</summary>
	static void Dress(Dictionary<string, Component> placed)
	{
		foreach (var (field, behaviour) in Carried)
		{
			var owner = placed[field.Split('.')[0]];
			var value = owner.GetType().GetField(field.Split('.')[1]).GetValue(owner);
			foreach (var go in value as List<GameObject> ?? new List<GameObject> { (GameObject)value }) go.AddComponent(Game.GetType(behaviour));
		}
		var g = (SGGameManager)placed["SGGameManager"];
		for (int i = 0; i < ChapterTitles.Length; i++) g.zhangjies1[i].transform.GetChild(1).GetComponent<UILabel>().text = ChapterTitles[i];
		var desc = (ZhuxianGuanqiaDescManager)placed["ZhuxianGuanqiaDescManager"];
		foreach (var ceng in ((TeamManager)placed["TeamManager"]).cengs)
			ceng.transform.GetChild(0).GetComponent<UILabel>().text = "第" + desc.GetSTr(int.Parse(ceng.name)) + "层";
		((JianghunInfoManager)placed["JianghunInfoManager"]).btn1t.text = "强化";
		foreach (var tier in ((YingxiongqichengManager)placed["YingxiongqichengManager"]).lvbtns) tier.SetActive(true);
		var map = (ZhandouMapManager)placed["ZhandouMapManager"];
		(map.up.transform.localPosition, map.down.transform.localPosition) = (new Vector3(0, 300, 0), new Vector3(0, -300, 0));
		g.main.SetActive(true);
		var sg = (SGManager)placed["SGManager"];
		sg.pangbaitable.transform.SetParent(sg.sggame.transform);
		sg.pangbaitable.SetActive(true);
	}

	/// <summary>The Shangluo campaign's 12 x 14 tiles as the scene lays them out: column x of them in liesX+1, every
	/// other row shifted half a tile, inside the left/right/up/down bounds.</summary>
	static void LayOutShangluoMap(TaofaManager tf)
	{
		foreach (var old in tf.nodes) UnityEngine.Object.Destroy(old.gameObject);
		tf.nodes.Clear();
		for (int x = 0; x < 12; x++)
		{
			var lie = (List<TaofanodeManager>)typeof(TaofaManager).GetField("lies" + (x + 1)).GetValue(tf);
			foreach (var old in lie) UnityEngine.Object.Destroy(old.gameObject);
			lie.Clear();
			for (int y = 0; y < 14; y++)
			{
				var go = new GameObject(x + "," + y);
				go.transform.SetParent(tf.transform);
				go.transform.position = new Vector3(x + y % 2 * 0.5f, -y, 0);
				var n = go.AddComponent<TaofanodeManager>();
				(n.nodex, n.nodey) = (x, y);
				tf.nodes.Add(n);
				lie.Add(n);
			}
		}
		(tf.left.position, tf.right.position) = (new Vector3(-1, 0, 0), new Vector3(12, 0, 0));
		(tf.up.position, tf.down.position) = (new Vector3(0, 1, 0), new Vector3(0, -14, 0));
	}

	/// <summary>Runs frames until no reply is pending: at least two, for at most MaxSeconds.</summary>
	public void Settle()
	{
		var until = DateTime.Now.AddSeconds(MaxSeconds);
		for (int i = 0; i < 2 || Net.Pending > 0 && DateTime.Now < until; i++)
		{
			Frame();
			if (FrameDelay == 0 && Net.Pending > 0) Thread.Sleep(1);
		}
	}

	void Frame()
	{
		Engine.Tick();
		if (FrameDelay > 0) Thread.Sleep(FrameDelay);
	}

	/// <summary>The N-th live instance of the named type ("Type" or "Type#N"), in order of creation.</summary>
	public static Component Find(string spec)
	{
		var parts = spec.Split('#');
		int n = parts.Length > 1 ? int.Parse(parts[1]) : 0;
		return Engine.Live.Where(c => c.GetType().Name == parts[0]).Skip(n).FirstOrDefault();
	}

	/// <summary>Runs one command line; returns false on quit.</summary>
	public bool Run(string line)
	{
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string target = words.Length > 1 ? words[1] : string.Empty;
		int dot = target.LastIndexOf('.');
		var c = Find(dot < 0 ? target : target.Substring(0, dot));
		string member = dot < 0 ? null : target.Substring(dot + 1);
		switch (words[0])
		{
			case "quit":
				return false;
			case "wait":
				for (int i = 0, n = int.Parse(target); i < n; i++) Frame();
				break;
			case "tap":
				if (words.Length > 2) Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				Input.Tap();
				Frame();
				Frame();
				break;
			case "click" when c != null:
				Engine.Send(c, member, words.Skip(2).Cast<object>().ToArray());
				break;
			case "type" when c != null:
				var value = c.GetType().GetField(member)?.GetValue(c);
				var input = value as UIInput ?? (value as GameObject)?.GetComponent<UIInput>();
				if (input != null) input.value = string.Join(" ", words.Skip(2));
				else Output.WriteLine("no input " + target);
				break;
			case "show" when c != null:
				Show(c);
				return true;
			case "click":
			case "type":
			case "show":
				Output.WriteLine("no live " + target);
				return true;
			default:
				Output.WriteLine("commands: click Type.Method [args], type Type.field text, tap [X Y], show Type[#N], wait N, quit");
				return true;
		}
		Settle();
		return true;
	}

	/// <summary>Prints a component's fields: labels' text, sprites' names, inputs' values, objects' active flags, plain values.</summary>
	public void Show(Component c)
	{
		Output.WriteLine(c.GetType().Name + " (" + c.name + ")");
		for (var t = c.GetType(); t != null && t.Assembly == Game; t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				Output.WriteLine("  " + f.Name + ": " + Describe(f.GetValue(c), 0));
	}

	static string Describe(object v, int depth)
	{
		switch (v)
		{
			case null: return "null";
			case string s: return s;
			case UILabel l: return "\"" + l.text + "\"";
			case UISprite s: return "sprite " + s.spriteName;
			case UIInput i: return "input " + i.value;
			case UISlider s: return "slider " + s.value;
			case UIToggle t: return "toggle " + t.value;
			case GameObject g: return g.activeSelf ? "active" : "inactive";
			case Component k: return k.GetType().Name + (k.gameObject.activeSelf ? " active" : " inactive");
			case IDictionary d: return "{" + d.Count + " entries}";
			case IEnumerable e when depth == 0:
				var items = e.Cast<object>().ToList();
				return "[" + string.Join(", ", items.Take(12).Select(x => Describe(x, 1))) + (items.Count > 12 ? ", … " + items.Count : "") + "]";
			case IEnumerable e: return "[…]";
		}
		var type = v.GetType();
		if (type.IsPrimitive || type.IsEnum || type.Assembly != Game || depth > 0) return v.ToString();
		var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
		var text = "{" + string.Join(", ", fields.Select(f => f.Name + "=" + Describe(f.GetValue(v), 1))) + "}";
		return text.Length > 400 ? text.Substring(0, 400) + "…}" : text;
	}

	public static void Main(string[] args)
	{
		if (args.Length > 0) NetWriter.initurl = args[0];
		var session = new Session();
		session.Load();
		session.Settle();
		string line;
		while ((line = Console.ReadLine()) != null && session.Run(line)) { }
	}
}
