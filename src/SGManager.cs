/*
 * Holds the client's shared game state on one MonoBehaviour reached through the static _instance.
 * Server strings are parsed into lists and dictionaries of heroes, jianghun, items, tasks and
 * main-screen data, mostly as '|'-separated records handed to each type's string constructor.
 * Update drives several frame-timed behaviours from flags that other methods set: batched grid
 * loading, narration lines, a button fade-in, pending purchase checks and a disconnect tip. The
 * remaining methods are lookups, in-place sorts, grade and bonus formulas, time conversions and
 * panel toggles used by the other managers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ICSharpCode.SharpZipLib.Zip;

public class SGManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. GetNowTime and GetDateTime read timesp through it, so these static helpers
	/// need an instance to have woken first.
	/// </summary>
	public static SGManager _instance;
	public string url = "203.0.113.10:9001";

	/// <summary>
	/// Battle data strings that OpenZhandou and OpenPvpZhandou store on the shared instance before
	/// the battle object is switched on.
	/// </summary>
	public string zhandoustr = string.Empty;
	public string zhandoustartaction = string.Empty;
	public string zhandoupingjia = string.Empty;
	public string zhandouactions = string.Empty;

	public string zhunbeiType = string.Empty;

	/// <summary>
	/// While true and pangbaitable is active, Update reveals one queued narration line every 2.5
	/// seconds. ShowPangbai clears the flag once every queued line is out.
	/// </summary>
	public bool pangbaishowing = false;

	//记录点击的位置和时间
	public long lastdowntime;
	public Vector2 lastdownPos;
	public long lastuptime;
	public Vector2 lastupPos;
	/// <summary>
	/// Click records of the form "downX:downY|upX:upY|ms", buffered by AddClickJilu until more than
	/// 100 are held.
	/// </summary>
	List<string> posclickjilus = new List<string>();

	public float dingxiangTimer = 10f;

	public GameObject startgame;
	public GameObject register;

	public GameObject sggame;
	public GameObject mywujiangs;
	public GameObject guanli;

	public GameObject dialogueInter;
	public string id;

	public List<string> zhanyis = new List<string>();
	public List<string> zhanyijianghuns = new List<string>();
	public List<string> zhanyishoutongjianglis = new List<string>();
	/// <summary>
	/// Filled by InitZhanyiGuanqia: each key is the first comma field of a record and each value
	/// holds the remaining fields in order.
	/// </summary>
	public Dictionary<string, List<string>> zhanyiguanqias = new Dictionary<string, List<string>>();
	public Dictionary<string, List<int>> zhanyiguanqiachuzhannums = new Dictionary<string, List<int>>();

	public string qiandaojianglistr;
	public int qiandaoindex = 0;
	public GameObject wujianginfodesc;
	public GameObject jianghuninfodesc;
	public GameObject chuzhan;
	public GameObject yorn;

	public MapInfo currentMap;
	public GameObject zhuxianguanqiadesc;
	public GameObject guanqiaDesc;
	public Team currenTeam;
	public Pvpteam currentPvpteam;
	public MyWujiangPref currentmwjp;
	public UIFont oldfont;
	public UIFont newfont;
	public GameObject xieliwaitinter;

	public List<Wujiang> wujiangtujians = new List<Wujiang> ();
	public List<Wujiang> wujiangs = new List<Wujiang> ();
	public List<Jianghun> jianghuns = new List<Jianghun> ();
	public List<MapDaoju> daojus = new List<MapDaoju> ();
	public Userziyuan userziyuan = new Userziyuan();
	public Userzhudi userzhudi = new Userzhudi();
	public UserFriends userfriends = new UserFriends ();
	public List<Task> tasks = new List<Task> ();
	public List<Achieve> achieves = new List<Achieve> ();
	public List<MailInfo> mails = new List<MailInfo> ();
	public Userzhudirank uzdrk = new Userzhudirank();
	public List<Jianghunye> jianghunyes = new List<Jianghunye>();
	public List<Equip> equips = new List<Equip>();
	public List<ZhuxianPian> zhuxianpians = new List<ZhuxianPian>();

	public List<Wujiang> zhaomulist = new List<Wujiang>();

	public List<string> dianjianglist = new List<string>();
	public string needjlinfo = string.Empty;
	public string enemywujianginfo = string.Empty;
	public string skillinfo = string.Empty;
	public string jianghuntypeinfo = string.Empty;
	public string peiyangexpinfo = string.Empty;
	public string expinfo = string.Empty;
	public string jianghuninfo = string.Empty;
	/// <summary>
	/// Built in Start from jianghuninfo, mapping a type name to "count_effect". Get2jiantao and
	/// Get4jiantao read it back.
	/// </summary>
	public Dictionary<string,string> jianghuninfos = new Dictionary<string, string>();
	public Dictionary<string,string> guanqialvchanchuinfo = new Dictionary<string, string>();
	public Dictionary<string,string> newzhuxianinfo = new Dictionary<string, string>();

	public string jianghunzhenglitype = string.Empty;

	public List<KachiInfo> kachiinfo = new List<KachiInfo>();
	public List<Huodonginfo> huodonginfo = new List<Huodonginfo>();
	public List<WujiangInfoSkill> wujiangskillinfo = new List<WujiangInfoSkill>();

    public float zonghitspd = 0.5f;

	public string zhandoutype = string.Empty;

	public List<string> yuanzhenghps = new List<string>();

	public List<string> caozuojilus = new List<string>();

	/// <summary>
	/// Registers the singleton and loads the skill and enemy tables as whole text.
	/// TextAsset.ToString returns the asset's text, which GetSkillinfoByName and GetEnemyinfoByName
	/// later scan line by line.
	/// </summary>
	void Awake()
	{
		_instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		skillinfo = Resources.Load ("sgskillinfo").ToString ();
		enemywujianginfo = Resources.Load ("sgenemyinfo").ToString ();
		Application.targetFrameRate = 120;
	}

	void Start()
	{
		UIRoot root = FindObjectOfType<UIRoot> ();
		if (root != null) {
			// NGUI scales the UI to this fixed design height.
			root.manualHeight = 876;
		}

		jianghuntypeinfo = "应龙,白虎,青龙,朱雀,玄武,伏羲,女娲,神农,祝融,盘古,贪狼,伏龙,雏凤,幼麟,冢虎,麒麟,七杀,破军,共工,蚩尤";
		// Forty comma-separated entries, which GetExpByLevel reads as the values for levels 1 to
		// 40.
		expinfo = "180,240,420,630,1040,1440,2160,2790,3900,4800,6380,7580,9720,11280,14040,15990,19460,21840,26100,28950,34080,37440,43520,47430,54540,59040,67260,72390,81800,87600,98280,104790,116820,124080,137540,151920,167250,183560,200880,99999999";
		peiyangexpinfo = string.Empty;
		jianghuninfo = "应龙_4_暴击伤害+40%|白虎_4_速度+25%|青龙_2_反击+15%|伏羲_2_免疫+1回合|祝融_2_谋略命中+20%";
		jianghuninfo += "|盘古_4_攻击+35%|玄武_2_防御+15%|贪狼_4_吸血+45%|朱雀_2_谋略抵抗+20%|伏龙_4_防御+35%";
		jianghuninfo += "|雏凤_2_兵力+15%|幼麟_2_攻击+15%|冢虎_4_追加回合+22%|麒麟_2_暴击+12%|七杀_2_行动条+4%（每损失7%兵力）";
		jianghuninfo += "|破军_4_击退30%行动条几率+20%|神农_2_治疗效果+10%|女娲_2_我军护盾3回合（兵力15%）|共工_4_眩晕几率+25%|蚩尤_2_减少敌人最多4%兵力上限（伤害量30%）";
		needjlinfo = "20,20,20,20,20,30,20,100,50,50,100,100,200,150,200,50,250,100,50,50,100,100,200,150,200,50,250,100,50,50,100";

		// Each type's position in jianghuntypeinfo becomes its number in jhtypeDic, which
		// JianghunQuanzhong uses as a small weight. Add throws on a repeated name, so the names
		// must stay unique and the dictionary must not be filled twice.
		string[] types = jianghuntypeinfo.Split (',');
		for (int i = 0; i < types.Length; i++) {
			jhtypeDic.Add (types [i], i);
		}

		// Each '|' record "name_count_effect" is stored as name to "count_effect", so
		// "应龙_4_暴击伤害+40%" becomes 应龙 → "4_暴击伤害+40%". A record with fewer than three '_' fields
		// throws at ss[2].
		string[] infos = jianghuninfo.Split ('|');
		foreach (string s in infos) {
			string[] ss = s.Split ('_');
			jianghuninfos.Add (ss [0], ss [1] + "_" + ss [2]);
		}

		int hitnum = 0;
		int rate = 15;
		int missnum = 0;
		for (int i = 0; i < 1000000; i++) {
			missnum++;
			if (UnityEngine.Random.Range (0, 1000) < rate) {
				hitnum++;
				missnum = 0;
			}
			if (missnum >= 90) {
				hitnum++;
				missnum = 0;
			}
		}
		Debug.Log (hitnum);
	}

	void Update()
	{
		// While dingxiangTimer is at most 1 it rises by 4 per second. Once it passes 1 while still
		// at most 5, it is parked at 10. Values above 5 are left alone, so the starting value of
		// 10 keeps it idle until something lowers it.
		if (dingxiangTimer <= 1f) {
			dingxiangTimer += Time.deltaTime * 4f;
		} else if (dingxiangTimer <= 5f) {
			dingxiangTimer = 10f;
		}

		// Batched loading: every 0.5 seconds while isjiazai holds, the page index advances and
		// Luxijiazai2 adds that page. Luxijiazai2 turns isjiazai off after the last page.
		if (isjiazai) {
			jiazaiTimer += Time.deltaTime;
			if (jiazaiTimer > 0.5f) {
				jiazaiTimer = 0f;
				jiazaiIndex++;
				Luxijiazai2 ();
			}
		}

		// Once the disconnect tip is showing, any press reloads scene 0.
		if (DiaoxianTip.activeInHierarchy && Input.GetMouseButtonDown (0)) {
			BackMain ();
		}

		// Pending purchase receipts are resent only while the main game object is active and
		// SGGameManager's isSending is false. Each call sends the head receipt, so it stays first
		// until RemoveReceiptList drops it.
		if (transactionreceiptList.Count > 0 && sggame.activeInHierarchy && !SGGameManager._instance.isSending) {
			CheckReceiptList ();
		}

		// The flag is consumed here, so raising isdiaoxian shows DiaoxianTip once, on the next
		// frame.
		if (isdiaoxian) {
			isdiaoxian = false;
			Diaoxian ();
		}

		// Press and release times both come from GetNowTimechuoMillL, so the recorded duration is
		// in milliseconds. A release with no recorded press reuses the last stored press position
		// and time.
		if (Input.GetMouseButtonDown (0)) {
			lastdowntime = GetNowTimechuoMillL ();
			lastdownPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		}
		if (Input.GetMouseButtonUp (0)) {
			lastuptime = GetNowTimechuoMillL ();
			lastupPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			AddClickJilu (lastdownPos.x + ":" + lastdownPos.y + "|" + lastupPos.x + ":" + lastupPos.y + "|" + (lastuptime - lastdowntime));
		}

		// Fade-in started by ZhujianShow: alpha rises by deltaTime each frame, which takes about
		// 0.9 seconds, then snaps to exactly 1 and the fade stops.
		if (isshowing && zhujianshowg != null) {
			if (zhujianshowg.GetComponent<UISprite> ().alpha < 0.9f) {
				zhujianshowg.GetComponent<UISprite> ().alpha += Time.deltaTime;
			} else {
				if (zhujianshowg.GetComponent<UISprite> ().alpha < 1f) {
					zhujianshowg.GetComponent<UISprite> ().alpha = 1f;
				}
				isshowing = false;
			}
		}

		if (pangbaishowing && pangbaitable.activeInHierarchy) {
			pangbaitimer += Time.deltaTime;
			if (pangbaitimer > 2.5f) {
				pangbaitimer = 0f;
				ShowPangbai ();
			}
		}
	}

	/// <summary>
	/// Takes three '|'-separated inputs. Campaign records use '_' fields: field 1 goes into
	/// zhanyis, field 4 into zhanyijianghuns, and the first two 'x' parts of field 5 into
	/// zhanyishoutongjianglis. The other two inputs are comma tables keyed by their first field. A
	/// record with too few fields throws IndexOutOfRange, and a repeated key throws from
	/// Dictionary.Add.
	/// </summary>
	public void InitZhanyiGuanqia(string info, string guanqiainfo, string guanqiachuzhannuminfo, string jhjlsinfo, string stjlsinfo)
	{
		string[] zys = info.Split ('|');
		zhanyis = new List<string> ();
		foreach (string s in zys) {
			string[] ss = s.Split ('_');
			zhanyis.Add (ss [1]);
			zhanyijianghuns.Add (ss [4]);
			string[] jl = ss [5].Split ('x');
			// Only the first two 'x'-separated parts are kept, so "10x3x1" is stored as "10x3".
			zhanyishoutongjianglis.Add (jl [0] + "x" + jl [1]);
		}

		string[] gqs = guanqiainfo.Split ('|');
		Debug.Log ("gq:" + guanqiainfo);
		zhanyiguanqias = new Dictionary<string, List<string>> ();
		foreach (string s in gqs) {
			Debug.Log (s);
			string[] ss = s.Split (',');
			List<string> list = new List<string> ();
			for (int i = 1; i < ss.Length; i++) {
				list.Add (ss [i]);
			}
			zhanyiguanqias.Add (ss [0], list);
		}

		// Every field after the key must be an integer, or int.Parse throws. Example: "5,3,4,5"
		// maps key "5" to [3, 4, 5].
		string[] nums = guanqiachuzhannuminfo.Split ('|');
		zhanyiguanqiachuzhannums = new Dictionary<string, List<int>> ();
		foreach (string s in nums) {
			string[] ss = s.Split (',');
			List<int> list = new List<int> ();
			for (int i = 1; i < ss.Length; i++) {
				list.Add (int.Parse (ss [i]));
			}
			zhanyiguanqiachuzhannums.Add (ss [0], list);
		}
		Debug.Log ("zhanyiguanqias:" + zhanyiguanqias.Count);
	}

	/// <summary>
	/// Replaces the catalogue with one Wujiang per '|' record. Splitting an empty input still
	/// yields one empty record, so one Wujiang is built from "".
	/// </summary>
	public void InitWujiangTujian(string info)
	{
		wujiangtujians.Clear ();
		string[] ss = info.Split ('|');
		foreach (string s in ss) {
			wujiangtujians.Add (new Wujiang (s));
		}
	}

	public void AddCaozuojilu(string j)
	{
	}

	/// <summary>
	/// The pian id encodes difficulty: "精锐" adds 100, "英雄" adds 200 and any other label adds 0. For
	/// example, pianindex 3 with "英雄" looks for id 203. Returns the first match, or null.
	/// </summary>
	public ZhuxianPian GetZhuxianPian(int pianindex,string nandu)
	{
		foreach(ZhuxianPian z in zhuxianpians)
		{
			int nd = 0;
			if(nandu == "精锐")
			{
				nd = 100;
			}
			else if(nandu == "英雄")
			{
				nd = 200;
			}
			int p = pianindex + nd;

			if(z.id == p)
			{
				return z;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first equip whose id matches, or null.
	/// </summary>
	public Equip GetEquipById(string id)
	{
		foreach (Equip e in equips)
		{
			if (e.id == id)
			{
				return e;
			}
		}
		return null;
	}

	/// <summary>
	/// Buffers one click record. Once more than 100 records are already held (101 of them), they
	/// are joined with '_' and sent as a "posclick" action, then the buffer is cleared. The buffer
	/// is cleared even when no SGGameManager exists, so that batch is dropped.
	/// </summary>
	public void AddClickJilu(string s)
	{
		if (posclickjilus.Count > 100)
		{
			if(SGGameManager._instance != null)
			{
				string n = string.Empty;
				foreach(string ss in posclickjilus)
				{
					if(n == string.Empty)
					{
						n = ss;
					}else{
						n += "_" + ss;
					}
				}
				SGGameManager._instance.SetAction2000 ("posclick", n);
			}
			posclickjilus.Clear ();
		}
		posclickjilus.Add (s);
	}

	//自动使用技能优先级
	public Dictionary<string,string> zidongcelue = new Dictionary<string, string> ();
	

	/// <summary>
	/// Entries look like "id:...". Returns the whole entry whose part before the first ':' equals
	/// _id, or an empty string.
	/// </summary>
	public string GetYuanzhenghpBuyId(string _id)
	{
		foreach (string s in yuanzhenghps) {
			string[] ss = s.Split (':');
			if (ss [0] == _id) {
				return s;
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Exact name match, so a name carrying a '*' suffix must be given in full.
	/// </summary>
	public MapDaoju GetDaojuBuyName(string name)
	{
		foreach (MapDaoju d in daojus) {
			if(d.name == name)
			{
				return d;
			}
		}
		return null;
	}

	/// <summary>
	/// Collects items whose name, up to the first '*', is one of five fixed names. A name without
	/// '*' is compared whole.
	/// </summary>
	public List<MapDaoju> GetYus()
	{
		List<MapDaoju> list = new List<MapDaoju> ();

		foreach (MapDaoju m in daojus) {
			if(m.name.Split('*')[0] == "魂玉" || m.name.Split('*')[0] == "雷玉" || m.name.Split('*')[0] == "烈玉" || m.name.Split('*')[0] == "冰玉" || m.name.Split('*')[0] == "炎玉")
			{
				list.Add(m);
			}
		}
		return list;
	}


	/// <summary>
	/// Inserts the pair or overwrites the existing value, so a hero id maps to at most one
	/// strategy.
	/// </summary>
	public void UpdateZidongCelue(string wjid, string celue)
	{
		if (!zidongcelue.ContainsKey (wjid)) {
			zidongcelue.Add (wjid, celue);
		} else {
			zidongcelue[wjid] = celue;
		}
	}

	/// <summary>
	/// Reading a missing hero id stores and returns the default "谋略", so later reads and writes see
	/// that entry.
	/// </summary>
	public string GetZidongcelue(string wjid)
	{
		if (!zidongcelue.ContainsKey (wjid)) {
			zidongcelue.Add(wjid,"谋略");
			return "谋略";
		}
		return zidongcelue [wjid];
	}

	public WujiangInfoSkill GetWujiangskillInfoByWujiangid(int wujiangid)
	{
		foreach (WujiangInfoSkill w in wujiangskillinfo) {
			if(w.wujiangid == wujiangid)
			{
				return w;
			}
		}
		return null;
	}

	/// <summary>
	/// Maps a type name to its index in jianghuntypeinfo; filled in Start.
	/// </summary>
	public Dictionary<string,int> jhtypeDic = new Dictionary<string, int>();


	//内购订单
	public List<string> transactionreceiptList = new List<string>();
	//检查内购订单
	public void CheckReceiptList()
	{
		// Sends only the head of the queue and shows the checking panel. The list itself is
		// unchanged until RemoveReceiptList runs.
		SGGameManager._instance.SetAction2000 ("checktimeoutdingdan", transactionreceiptList[0]);
		FriendsManager._instance.checkInter.SetActive(true);
		FriendsManager._instance.checkneigou.text = "正在验证购买，请稍后。。。";
	}
	/// <summary>
	/// Every change is written straight to PlayerPrefs, so pending receipts survive a restart and
	/// InitTransactionList reloads them.
	/// </summary>
	public void AddReceiptList(string s)
	{
		transactionreceiptList.Add (s);
		UpdateReceiptList ();
	}
	/// <summary>
	/// Drops the head receipt, the one CheckReceiptList sends. The list must not be empty, because
	/// index 0 is read.
	/// </summary>
	public void RemoveReceiptList()
	{
		transactionreceiptList.Remove (transactionreceiptList[0]);
		UpdateReceiptList ();
	}
	/// <summary>
	/// Stores the queue as one '|'-joined string under "receiptlist". An empty queue stores an
	/// empty string.
	/// </summary>
	public void UpdateReceiptList()
	{
		string info = string.Empty;
		foreach(string s in transactionreceiptList)
		{
			if(info == string.Empty)
			{
				info = s;
			}else
			{
				info += "|" + s;
			}
		}
		PlayerPrefs.SetString ("receiptlist", info);
	}
	/// <summary>
	/// Rebuilds the queue from PlayerPrefs. A missing key reads as an empty string and leaves the
	/// queue empty.
	/// </summary>
	public void InitTransactionList()
	{
		transactionreceiptList.Clear ();
		string info = PlayerPrefs.GetString ("receiptlist");
		if (info != string.Empty) {
			string[] ss = info.Split('|');
			foreach(string s in ss)
			{
				transactionreceiptList.Add(s);
			}
		}
	}


	public string targetid = string.Empty;

	public int chuzhanmaxnum = 5;
	//动态加载武将
	public int perjiazaiNum = 40;
	public string jztype = string.Empty;
	public List<Wujiang> mwjpd = new List<Wujiang> ();
	public bool isjiazai = false;
	public GameObject jzGrid;
	public GameObject jzpref;
	/// <summary>
	/// The filtered list from the last Luxijiazai call, which Luxijiazai2 pages through.
	/// </summary>
	public List<Wujiang> jzlist;
	public int jiazaiIndex = 0;
	public float jiazaiTimer = 0f;
	public int testinex;
	public string currentur = string.Empty;
	public string currentpro = string.Empty;

	public List<Wujiang> mywujiangslist = new List<Wujiang>();
	public List<MyWujiangPref> mwjps;

	//获取当前主线信息
	public string GetCurrentZhuxianInfo()
	{
		string info = string.Empty;
		// The key is "difficulty label,pian,zhangjie". On a miss, TryGetValue sets info to null,
		// so callers get null rather than an empty string.
		string k = SGGameManager._instance.nandu.text + "," + piannow +","+ zhangjienow;
		newzhuxianinfo.TryGetValue(k,out info);
		return info;
	}
	//获取当前关卡信息
	public string GetCurrentGuanqiaInfo()
	{
		string info = string.Empty;
		// Same key shape, with zhandoutype in place of the difficulty label; returns null on a
		// miss.
		string k = zhandoutype + "," + piannow +","+ zhangjienow;
		guanqialvchanchuinfo.TryGetValue(k,out info);
		return info;
	}
	//获取任务
	public Task GetTask(string n)
	{
		foreach(Task t in tasks)
		{
			if(t.name == n)
			{
				return t;
			}
		}
		return null;
	}
	//获取成就
	public Achieve GetAchieve(int id)
	{
		foreach(Achieve a in achieves)
		{
			if(a.id == id)
			{
				return a;
			}
		}
		return null;
	}
	//获取道具数量
	public int GetDaojuNumByName(string name)
	{
		// Returns the count of the first item with that exact name, or 0 when it is absent. The
		// tutorial checks read 0 as step 0.
		foreach(MapDaoju d in daojus)
		{
			if(d.name == name)
			{
				return d.num;
			}
		}
		return 0;
	}
	//拥有道具
	public bool HasTheDaoju(string name)
	{
		foreach(MapDaoju d in daojus)
		{
			if(d.name == name)
			{
				return true;
			}
		}
		return false;
	}
	//进入计议室
	public bool CanEnterjiyi()
	{
		// True when any hero with a non-empty zhenying has a skillsp whose value after the first
		// '=' is "7". An empty skillsp counts as "1".
		foreach(Wujiang wj in wujiangs)
		{
			if(wj.zhenying != string.Empty)
			{
				string jie = wj.skillsp == string.Empty ? "1" : wj.skillsp.Split('=')[1];
				Debug.Log(wj.name+"--"+jie);
				if(jie == "7")
				{
					return true;
				}
			}
		}
		return false;
	}

	//根据晋升或进攻点更新招募
	public void UpdateZhaomulist(string p, bool isjh = false)
	{
		// With isjh the data is '_'-separated and built with the two-argument Wujiang constructor.
		// Otherwise it is read as '|' records with the one-argument constructor.
		zhaomulist.Clear ();
		if (isjh) {
			string[] ww = p.Split('_');
			foreach (string ss in ww) {
				zhaomulist.Add (new Wujiang(ss,true));
			}
		} else {
			string[] ww = p.Split('|');
			foreach (string ss in ww) {
				zhaomulist.Add (new Wujiang(ss));
			}
		}
	}
	
	public Suipian GetSuipianByName(string name)
	{
		// Matches on the fragment's name text. GetSuipianById below matches on wujiangid instead.
		foreach (Suipian s in userziyuan.suipians) {
			if(s.name.ToString() == name)
			{
				return s;
			}
		}
		return null;
	}
	
	public Suipian GetSuipianById(string id)
	{
		foreach (Suipian s in userziyuan.suipians) {
			if(s.wujiangid.ToString() == id)
			{
				return s;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the skill points of the first fragment with that wujiangid, or 0 if none exists.
	/// </summary>
	public int GetSkillpointById(string id)
	{
		foreach (Suipian s in userziyuan.suipians) {
			if(s.wujiangid.ToString() == id)
			{
				return s.skillpoint;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Matches by name, whereas HasThisWujiang matches wujiangid.
	/// </summary>
	public bool IsHasThisWujiang(string n)
	{
		foreach (Wujiang w in wujiangs) {
			if(w.name == n)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Compares the id field. GetWujiangByWjId compares wujiangid as text instead.
	/// </summary>
	public Wujiang GetWujiangById(string id)
	{
		foreach(Wujiang w in wujiangs)
		{
			if(w.id == id)
			{
				return w;
			}
		}
		return null;
	}
	public Wujiang GetWujiangByWjId(string id)
	{
		foreach(Wujiang w in wujiangs)
		{
			if(w.wujiangid.ToString() == id)
			{
				return w;
			}
		}
		return null;
	}
	/// <summary>
	/// islog only adds console output for type "神农" at pos 2; the lookup itself is unchanged.
	/// </summary>
	public Jianghun GetJianghunById(string id,bool islog = false)
	{
		foreach(Jianghun jh in jianghuns)
		{
			if(islog && jh.type == "神农" && jh.pos == 2)
			{
				Debug.Log(jh.type+"|"+jh.pos + "|"+jh.star+"|"+jh.mpro + "|"+jh.id +"------"+id);
				Debug.Log(jh.id == id);
			}
			if(jh.id == id)
			{
				return jh;
			}
		}
		return null;
	}

	/// <summary>
	/// Empty input and empty segments are skipped, so "a||b|" adds two entries.
	/// </summary>
	public void JianghunAdds(string jhsinfo)
	{
		if (jhsinfo != string.Empty) {
			string[] ss = jhsinfo.Split ('|');
			foreach (string s in ss) {
				if (s == string.Empty) {
					continue;
				}
				JianghunAdd (new Jianghun (s));
			}
		}
	}

	public void JianghunRemoves(string jhids)
	{
		if (jhids != string.Empty) {
			string[] ss = jhids.Split ('|');
			foreach (string s in ss) {
				if (s == string.Empty) {
					continue;
				}
				JianghunRemove (s);
			}
		}
	}

	public void JianghunAdd(Jianghun jh)
	{
		jianghuns.Add (jh);
	}

	public void JianghunRemove(string jhid)
	{
		Jianghun jh = GetJianghunById (jhid);
		if (jh != null) {
			jianghuns.Remove (jh);
		}
	}

	/// <summary>
	/// Replaces by id: the old entry is removed if present and the new one appended, so a changed
	/// item moves to the end of the list. An unknown id simply adds the item.
	/// </summary>
	public void JianghunChange(Jianghun jh)
	{
		JianghunRemove (jh.id);
		JianghunAdd (jh);
	}

	public void JianghunChanges(string jhcginfos)
	{
		if (jhcginfos != string.Empty) {
			string[] ss = jhcginfos.Split ('|');
			foreach (string s in ss) {
				if (s == string.Empty) {
					continue;
				}
				JianghunChange (new Jianghun (s));
			}
		}
	}

	/// <summary>
	/// Uses the same '|' handling as JianghunAdds.
	/// </summary>
	public void WujiangAdds(string wjsinfo)
	{
		if (wjsinfo != string.Empty) {
			string[] ss = wjsinfo.Split ('|');
			foreach (string s in ss) {
				if (s == string.Empty) {
					continue;
				}
				WujiangAdd (new Wujiang (s));
			}
		}
	}

	public void WujiangRemoves(string wjids)
	{
		if (wjids != string.Empty) {
			string[] ss = wjids.Split ('|');
			foreach (string s in ss) {
				if (s == string.Empty) {
					continue;
				}
				WujiangRemove (s);
			}
		}
	}

	public void WujiangAdd(Wujiang wj)
	{
		wujiangs.Add (wj);
	}

	public void WujiangRemove(string wjid)
	{
		Wujiang wj = GetWujiangById (wjid);
		if (wj != null) {
			wujiangs.Remove (wj);
		}
	}

	/// <summary>
	/// Uses the same remove-then-append replacement as JianghunChange.
	/// </summary>
	public void WujiangChange(Wujiang wj)
	{
		WujiangRemove (wj.id);
		WujiangAdd (wj);
	}

	public void WujiangChanges(string wjcginfos)
	{
		if (wjcginfos != string.Empty) {
			string[] ss = wjcginfos.Split ('|');
			foreach (string s in ss) {
				if (s == string.Empty) {
					continue;
				}
				WujiangChange (new Wujiang (s));
			}
		}
	}

	/// <summary>
	/// Each argument replaces its whole collection only when non-empty; an empty string leaves that
	/// collection untouched. Unlike the *Adds helpers, empty segments inside a non-empty string are
	/// still parsed.
	/// </summary>
	public void UpdateInfo(string wjs, string ziyuan, string jhs, string dj)
	{
		if (ziyuan != string.Empty) {
			userziyuan = new Userziyuan (ziyuan);
		}
		if (jhs != string.Empty) {
			jianghuns.Clear ();
			string[] ss = jhs.Split ('|');
			foreach (string s in ss) {
				jianghuns.Add (new Jianghun (s));
			}
		}
		if (wjs != string.Empty) {
			wujiangs.Clear ();
			string[] ss = wjs.Split ('|');
			foreach (string s in ss) {
				wujiangs.Add (new Wujiang (s));
			}
		}
		if (dj != string.Empty) {
			daojus.Clear ();
			string[] ss = dj.Split ('|');
			foreach (string s in ss) {
				daojus.Add (new MapDaoju (s));
			}
		}
	}

	/// <summary>
	/// Full refresh of the same kind as UpdateInfo, with more collections. Each non-empty argument
	/// replaces its collection, and zjm is handled first.
	/// </summary>
	public void GetMyWujiangs(string jhs, string wjs, string ziyuan, string map, string dj, string zhudi, string tks, string acs, string umail, string ufd, string jhys, string zxps, string zjm)
	{
		if (zjm != string.Empty) {
			// More than five '|' fields means a full main-screen record. A shorter record is
			// merged into the existing userzhujiemian and redrawn, which needs a full record to
			// have arrived earlier.
			if (zjm.Split ('|').Length > 5) {
				userzhujiemian = new SGZhujiemian (zjm, true);
			} else {
				SGZhujiemian z = new SGZhujiemian (zjm);
				userzhujiemian.UpdateZjm (z);
				Updatezhujiemian ();
			}
		}
		if (ziyuan != string.Empty) {
			userziyuan = new Userziyuan (ziyuan);
		}
		if (jhs != string.Empty) {
			jianghuns.Clear ();
			string[] ss = jhs.Split ('|');
			foreach (string s in ss) {
				jianghuns.Add (new Jianghun (s));
			}
		}
		if (wjs != string.Empty) {
			wujiangs.Clear ();
			string[] ss = wjs.Split ('|');
			foreach (string s in ss) {
				wujiangs.Add (new Wujiang (s));
			}
		}
		if (map != string.Empty) {
			currentMap = new MapInfo (map);
			Debug.Log ("nowzhujue:" + currentMap.zhujue.x + "," + currentMap.zhujue.y);
		}
		if (dj != string.Empty) {
			daojus.Clear ();
			string[] ss = dj.Split ('|');
			foreach (string s in ss) {
				daojus.Add (new MapDaoju (s));
			}
		}
		if (zhudi != string.Empty) {
			userzhudi = new Userzhudi (zhudi);
		}
		if (tks != string.Empty) {
			tasks.Clear ();
			string[] ss = tks.Split ('|');
			foreach (string s in ss) {
				tasks.Add (new Task (s));
			}
		}
		if (acs != string.Empty) {
			achieves.Clear ();
			string[] ss = acs.Split ('|');
			foreach (string s in ss) {
				achieves.Add (new Achieve (s));
			}
		}
		if (umail != string.Empty) {
			mails.Clear ();
			string[] ss = umail.Split ('|');
			// The first '|' field of umail is not a mail, so mails start at index 1 and a
			// single-field string leaves the list empty.
			if (ss.Length > 1) {
				for (int i = 1; i < ss.Length; i++) {
					mails.Add (new MailInfo (ss [i]));
				}
			}
		}
		if (ufd != string.Empty) {
			userfriends = new UserFriends (ufd);
		}
		if (jhys != string.Empty) {
			jianghunyes.Clear ();
			string[] ss = jhys.Split ('|');
			foreach (string s in ss) {
				jianghunyes.Add (new Jianghunye (s));
			}
		}
		if (zxps != string.Empty) {
			zhuxianpians.Clear ();
			string[] ss = zxps.Split ('|');
			foreach (string s in ss) {
				zhuxianpians.Add (new ZhuxianPian (s));
			}
		}
	}

	public void UpdateJianghunYe(string jhys)
	{
		if (jhys != string.Empty) {
			jianghunyes.Clear ();
			string[] ss = jhys.Split ('|');
			foreach (string s in ss) {
				jianghunyes.Add (new Jianghunye (s));
			}
		}
	}

	/// <summary>
	/// Returns the count part of a jianghuninfos entry, for example "4" for 应龙. TryGetValue leaves
	/// null on a miss, hence the null check.
	/// </summary>
	public string Get2jiantao(string k)
	{
		string info = string.Empty;
		jianghuninfos.TryGetValue (k, out info);
		if (info == null || info == string.Empty) {
			return string.Empty;
		}
		info = info.Split ('_') [0];
		return info;
	}

	/// <summary>
	/// Returns the effect part, for example "暴击伤害+40%" for 应龙, or an empty string when the type is
	/// unknown.
	/// </summary>
	public string Get4jiantao(string k)
	{
		string info = string.Empty;
		jianghuninfos.TryGetValue (k, out info);
		if (info == null || info == string.Empty) {
			return string.Empty;
		}
		info = info.Split ('_') [1];
		return info;
	}

	/// <summary>
	/// The class buttons keep the current rarity and set the class. The rarity buttons below set
	/// the rarity and clear the class.
	/// </summary>
	public void UpdateJianTJ()
	{
		UpdateWujiangtujian (currentur, "剑");
	}
	public void UpdateQiangTJ()
	{
		UpdateWujiangtujian (currentur, "枪");
	}
	public void UpdateQiTJ()
	{
		UpdateWujiangtujian (currentur, "骑");
	}
	public void UpdateGongTJ()
	{
		UpdateWujiangtujian (currentur, "弓");
	}
	public void UpdateCeTJ()
	{
		UpdateWujiangtujian (currentur, "策");
	}
	public void UpdateSSRTJ()
	{
		UpdateWujiangtujian ("SSR", string.Empty);
	}
	public void UpdateSRTJ()
	{
		UpdateWujiangtujian ("SR", string.Empty);
	}
	public void UpdateRTJ()
	{
		UpdateWujiangtujian ("R", string.Empty);
	}
	public void UpdateNTJ()
	{
		UpdateWujiangtujian ("N", string.Empty);
	}

	/// <summary>
	/// Same split for the owned-hero list: class buttons keep the rarity, rarity buttons clear the
	/// class.
	/// </summary>
	public void UpdateJian()
	{
		UpdateShowMywujiangs (currentur, "剑");
	}
	public void UpdateQiang()
	{
		UpdateShowMywujiangs (currentur, "枪");
	}
	public void UpdateQi()
	{
		UpdateShowMywujiangs (currentur, "骑");
	}
	public void UpdateGong()
	{
		UpdateShowMywujiangs (currentur, "弓");
	}
	public void UpdateCe()
	{
		UpdateShowMywujiangs (currentur, "策");
	}
	public void UpdateSSR()
	{
		UpdateShowMywujiangs ("SSR", string.Empty);
	}
	public void UpdateSR()
	{
		UpdateShowMywujiangs ("SR", string.Empty);
	}
	public void UpdateR()
	{
		UpdateShowMywujiangs ("R", string.Empty);
	}
	public void UpdateN()
	{
		UpdateShowMywujiangs ("N", string.Empty);
	}

	/// <summary>
	/// Loads page jiazaiIndex of jzlist, re-checking the same filters per item. With 95 items and
	/// 40 per page, Luxijiazai shows 0 to 39, then this method adds 40 to 79 and finally 80 to 94.
	/// At that point 95 is less than 120, so loading stops.
	/// </summary>
	public void Luxijiazai2()
	{
		// end is the smaller of the list size and the end index of this page.
		int end = jzlist.Count < (jiazaiIndex + 1) * perjiazaiNum ? jzlist.Count : (jiazaiIndex + 1) * perjiazaiNum;
		for (int i = jiazaiIndex * perjiazaiNum; i < end; i++) {
			if (currentur == "SSR" && jzlist [i].ur != "SSR") {
				continue;
			}
			if (currentur == "SR" && jzlist [i].ur != "SR") {
				continue;
			}
			if (currentur == "R" && jzlist [i].ur != "R") {
				continue;
			}
			if (currentur == "N" && jzlist [i].ur != "N") {
				continue;
			}
			if (jztype == "shengji") {
				if (jzlist [i].zhenying != string.Empty) {
					continue;
				}
				if (jzlist [i].name == "精英校尉") {
					continue;
				}
				if (jzlist [i] == MyWujiangsManager._instance.selectedWJ) {
					continue;
				}
			}
			if (jztype == "shengxing") {
				if (jzlist [i].zhenying != string.Empty) {
					continue;
				}
				if (jzlist [i].name == "百炼校尉") {
					continue;
				}
				if (jzlist [i] == MyWujiangsManager._instance.selectedWJ || jzlist [i].star != MyWujiangsManager._instance.selectedWJ.star) {
					continue;
				}
			}
			jzlist [i].isSelect = false;
			// Returns as soon as isjiazai is false, leaving the rest of the page and the grid
			// reposition undone.
			if (!isjiazai) {
				return;
			}
			GameObject g = NGUITools.AddChild (jzGrid, jzpref);
			g.transform.position += Vector3.down * 10f;
			g.GetComponent<MyWujiangPref> ().UpdateShow (jzlist [i]);
			// In "chuzheng" mode each created item is also added to the caller's mwjps list, so
			// that list must be non-null in this mode.
			if (jztype == "chuzheng") {
				mwjps.Add (g.GetComponent<MyWujiangPref> ());
			}
		}
		// The last page is reached when the list ends before this page's end index.
		if (jzlist.Count < (jiazaiIndex + 1) * perjiazaiNum) {
			isjiazai = false;
		}
		jzGrid.GetComponent<UIGrid> ().repositionNow = true;
	}

	/// <summary>
	/// Starts batched loading into gri. It filters list by jzt, clears gri's children and shows the
	/// first page at once; Update then adds one page every 0.5 seconds through Luxijiazai2. Any jzt
	/// other than "shengji", "shengxing" and "mywujiangs" leaves showlist empty.
	/// </summary>
	public void Luxijiazai(GameObject gri, GameObject pre, List<Wujiang> list, string jzt, List<MyWujiangPref> mwjp = null)
	{
		mwjps = mwjp;
		jztype = jzt;
		List<Wujiang> showlist = new List<Wujiang> ();
		if (jztype == "shengji") {
			foreach (Wujiang w in list) {
				if (w.zhenying != string.Empty) {
					continue;
				}
				if (w.name == "精英校尉") {
					continue;
				}
				if (w == MyWujiangsManager._instance.selectedWJ) {
					continue;
				}
				showlist.Add (w);
			}
		} else if (jztype == "shengxing") {
			foreach (Wujiang w in list) {
				if (w.zhenying != string.Empty) {
					continue;
				}
				if (w.name == "百炼校尉") {
					continue;
				}
				// In "shengxing" mode selectedWJ must be set, because its star is read for every
				// candidate.
				if (w == MyWujiangsManager._instance.selectedWJ || w.star != MyWujiangsManager._instance.selectedWJ.star) {
					continue;
				}
				showlist.Add (w);
			}
		} else if (jztype == "mywujiangs") {
			foreach (Wujiang w in list) {
				if (currentur == "SSR" && w.ur != "SSR") {
					continue;
				}
				if (currentur == "SR" && w.ur != "SR") {
					continue;
				}
				if (currentur == "R" && w.ur != "R") {
					continue;
				}
				if (currentur == "N" && w.ur != "N") {
					continue;
				}
				showlist.Add (w);
			}
		}
		// Reset before the first page so that Update's timer and Luxijiazai2 start from page 0.
		jiazaiIndex = 0;
		jiazaiTimer = 0f;
		// Children are destroyed back to front. Destroy takes effect at the end of the frame.
		for (int i = gri.transform.childCount - 1; i >= 0; i--) {
			Destroy (gri.transform.GetChild (i).gameObject);
		}
		isjiazai = true;
		jzGrid = gri;
		jzpref = pre;
		jzlist = showlist;
		int end = showlist.Count < (jiazaiIndex + 1) * perjiazaiNum ? showlist.Count : (jiazaiIndex + 1) * perjiazaiNum;
		for (int i = jiazaiIndex * perjiazaiNum; i < end; i++) {
			// The rarity check runs again while items are created, so in "shengji" and "shengxing"
			// modes the current rarity also filters.
			if (currentur == "SSR" && showlist [i].ur != "SSR") {
				continue;
			}
			if (currentur == "SR" && showlist [i].ur != "SR") {
				continue;
			}
			if (currentur == "R" && showlist [i].ur != "R") {
				continue;
			}
			if (currentur == "N" && showlist [i].ur != "N") {
				continue;
			}
			showlist [i].isSelect = false;
			GameObject g = NGUITools.AddChild (gri, pre);
			g.GetComponent<MyWujiangPref> ().UpdateShow (showlist [i]);
			if (jztype == "chuzheng") {
				mwjps.Add (g.GetComponent<MyWujiangPref> ());
			}
		}
		gri.GetComponent<UIGrid> ().repositionNow = true;
	}

	/// <summary>
	/// Renders the grid item at testinex and advances the counter, one item per call.
	/// </summary>
	public void MyGridMove()
	{
		mywujiangsGrid.GetComponent<unlimitedGrid> ().renderItemByIndex (testinex);
		testinex++;
	}

	public List<Message> msglist = new List<Message>();
	
	public List<Jianghun> jhlist = new List<Jianghun>();
	/// <summary>
	/// Builds mywujiangslist for the chosen screen, clearing isSelect on every listed hero, then
	/// resets the grid and hands the list to JiazaiWujiangs. Only "xieli" and "sgtaskfight" read
	/// the list argument; every other mode filters wujiangs.
	/// </summary>
	public void JiazaiWujiangsStart(GameObject gd,List<Wujiang> list,string tp)
	{
		if (tp == "mywujiangs") {
			mywujiangslist.Clear ();
			foreach (Wujiang w in wujiangs) {
				w.isSelect = false;
				// The rarity and class filters combine: a hero is kept when each non-empty filter
				// matches, and with both filters empty everyone is kept.
				if(currentur != string.Empty)
				{
					if(currentur == w.ur)
					{
						if(currentpro != string.Empty)
						{
							if(currentpro == w.pro)
							{
								mywujiangslist.Add(w);
							}
						}else{
							mywujiangslist.Add(w);
						}
					}
				}else if(currentpro != string.Empty)
				{
					if(currentpro == w.pro)
					{
						mywujiangslist.Add(w);
					}
				}else{
					mywujiangslist.Add(w);
				}
			}
		} else if (tp == "shengji") {
			mywujiangslist.Clear ();
			foreach (Wujiang w in wujiangs) {
				w.isSelect = false;
				if(w.zhenying != string.Empty)
				{
					continue;
				}
				if(w.name == "精英校尉")
				{
					continue;
				}
				if(w == MyWujiangsManager._instance.selectedWJ)
				{
					continue;
				}
				mywujiangslist.Add(w);
			}
		} else if (tp == "shengxing") {
			mywujiangslist.Clear ();
			foreach (Wujiang w in wujiangs) {
				w.isSelect = false;
				if(w.zhenying != string.Empty)
				{
					continue;
				}
				if(w.name == "百炼校尉")
				{
					continue;
				}
				if(w == MyWujiangsManager._instance.selectedWJ || w.star != MyWujiangsManager._instance.selectedWJ.star)
				{
					continue;
				}
				mywujiangslist.Add(w);
			}
		} else if (tp == "lianmeng") {
			mywujiangslist.Clear ();
			foreach (Wujiang w in wujiangs) {
				w.isSelect = false;
				// When gongdajd is missing, no hero is excluded.
				if(LianmengManager._instance.gongdajd != null && LianmengManager._instance.gongdajd.cannotuser.Contains(w.id))
				{
					continue;
				}
				mywujiangslist.Add(w);
			}
		} else if (tp == "baguafight") {
			mywujiangslist.Clear ();
			foreach (Wujiang w in wujiangs) {
				w.isSelect = false;
				if(LianmengManager._instance.baguacannotuseids.Contains(w.id))
				{
					continue;
				}

				if(w.zhenying == string.Empty)
				{
					continue;
				}
				mywujiangslist.Add(w);
			}
		}else if (tp == "yuanzhengfight"){
			mywujiangslist.Clear ();
			foreach (Wujiang w in wujiangs) {
				w.isSelect = false;
				if(w.zhenying == string.Empty)
				{
					continue;
				}
				mywujiangslist.Add(w);
			}
		}else if (tp == "pvpbp"){
			mywujiangslist.Clear ();
			foreach (Wujiang w in wujiangs) {
				w.isSelect = false;
				if(!PvpTeamManager._instance.IsCanpick(w.id))
				{
					continue;
				}
				mywujiangslist.Add(w);
			}
		}else if (tp == "xieli"){
			mywujiangslist.Clear ();
			foreach (Wujiang w in list) {
				w.isSelect = false;
				mywujiangslist.Add(w);
			}
		}else if (tp == "sgtaskfight") {
			Debug.Log (1111);
			mywujiangslist.Clear ();
			foreach (Wujiang w in list) {
				w.isSelect = false;
				mywujiangslist.Add(w);
			}
		}else{
			mywujiangslist.Clear ();
			foreach (Wujiang w in wujiangs) {
				w.isSelect = false;
				mywujiangslist.Add(w);
			}
		}
		gd.GetComponent<unlimitedGrid> ().Init ();
		JiazaiWujiangs (gd, mywujiangslist, tp);
	}
	/// <summary>
	/// The render callback always reads mywujiangslist, so list should be that same list. Its count
	/// only sets how many data slots the grid has.
	/// </summary>
	public void JiazaiWujiangs(GameObject gd,List<Wujiang> list,string tp)
	{
		// The callback is bound once; a grid that already has a callback keeps it.
		if (gd.GetComponent<unlimitedGrid> ().renderItem == null) {
			gd.GetComponent<unlimitedGrid>().renderItem = this.UpdateWujiangPref;
		}
		if (tp == "mywujiangs") {
			gd.GetComponent<unlimitedGrid>().itemCount = 40;
		} else { 
			if(wujiangs.Count > 80)
			{
				gd.GetComponent<unlimitedGrid>().itemCount = 80;
			}else{
				// Rounds the owned-hero count up to a multiple of 4, with a minimum of 4.
				// Examples: 13 gives 12/4*4+4 = 16, 12 gives 12, and 0 gives 4 because -1/4
				// truncates to 0.
				gd.GetComponent<unlimitedGrid>().itemCount = (wujiangs.Count-1)/4 * 4 + 4;
			}
		}
		
		gd.GetComponent<unlimitedGrid>().creatItem();
		gd.GetComponent<unlimitedGrid> ().initData (list.Count);
		// The owned, level-up and star-up screens render from the last index; the others start at
		// index 0.
		if (tp == "mywujiangs") {
			DelayExcuteAction(gd);
		} else if (tp == "shengji") {
			DelayExcuteAction(gd);
		} else if (tp == "shengxing") {
			DelayExcuteAction(gd);
		} else {
			gd.GetComponent<unlimitedGrid> ().renderItemByIndex (0);
		}
	}

	/// <summary>
	/// Keeps messages of type tp. When idt is given, it keeps only those sent from or to that user.
	/// The result in msglist feeds UpdateChatMsgPref.
	/// </summary>
	public void JiazaiMsgStart(GameObject gd, List<Message> list, string tp,string idt="")
	{
		msglist.Clear ();

		foreach (Message m in list) {
			if(m.messageType == tp)
			{
				if(idt != string.Empty)
				{
					if(idt == m.fromUserId || idt == m.toUserId )
					{
						msglist.Add (m);
					}
				}else{
					msglist.Add (m);
				}
			}
		}
		JiazaiMsg (gd, msglist,tp);
	}
	public void JiazaiMsg(GameObject gd,List<Message> list,string tp)
	{
		if (gd.GetComponent<unlimitedGrid> ().renderItem == null) {
			gd.GetComponent<unlimitedGrid>().renderItem = this.UpdateChatMsgPref;
		}

		// Six pooled items for friend chat, five otherwise.
		if (tp == "tofriend") {
			gd.GetComponent<unlimitedGrid>().itemCount = 6;
		}else{
			gd.GetComponent<unlimitedGrid>().itemCount = 5;
		}
		gd.GetComponent<unlimitedGrid>().creatItem();
		gd.GetComponent<unlimitedGrid> ().initData (list.Count);
		gd.GetComponent<unlimitedGrid> ().renderItemByIndex (list.Count);
	}
	/// <summary>
	/// Indices outside msglist show an empty item instead of throwing.
	/// </summary>
	public void UpdateChatMsgPref(Transform item,int index,int dataindex)
	{
		Debug.Log (index+".."+dataindex);
		if (dataindex < 0) {
			item.GetComponent<FriendChatMsg> ().UpdateShow (null, false);
			return;
		}
		if (dataindex >= msglist.Count) {
			item.GetComponent<FriendChatMsg> ().UpdateShow (null, false);
		}else{
			item.GetComponent<FriendChatMsg> ().UpdateShow (msglist [dataindex], false);
		}
	}

	
	/// <summary>
	/// "equip" lists only unequipped entries; "qianghua" and "huishou" list unequipped entries
	/// other than the selected one. Any other tp leaves the list empty.
	/// </summary>
	public void JiazaiJianghunStart(GameObject gd,List<Jianghun> list,string tp)
	{
		jhlist.Clear ();
		if (tp == "equip") {
			foreach (Jianghun jh in list) {
				if(jh.equipid == string.Empty)
				{
					jh.isSelect = false;
					jhlist.Add(jh);
				}
			}
		} else if(tp == "qianghua" || tp == "huishou"){
			foreach (Jianghun jh in list) {
				if(jh.equipid != string.Empty || jh == MyWujiangsManager._instance.selectedJH)
				{
					continue;
				}
				jh.isSelect = false;
				jhlist.Add(jh);
			}
		}
		
		JiazaiJianghun (gd, jhlist,tp);
	}
	public void JiazaiJianghun(GameObject gd,List<Jianghun> list,string tp)
	{
		if (gd.GetComponent<unlimitedGrid> ().renderItem == null) {
			gd.GetComponent<unlimitedGrid>().renderItem = this.UpdateJianghunPref;
		}
		if (tp == "equip") {
			gd.GetComponent<unlimitedGrid>().itemCount = 25;
		}else{
			gd.GetComponent<unlimitedGrid>().itemCount = 25;
		}
		
		gd.GetComponent<unlimitedGrid>().creatItem();
		gd.GetComponent<unlimitedGrid> ().initData (list.Count);
		DelayExcuteAction(gd);
	}
	
	/// <summary>
	/// Renders from the grid's last index right away.
	/// </summary>
	public void DelayExcuteAction(GameObject gd)
	{
		gd.GetComponent<unlimitedGrid> ().renderItemByLastIndex ();
	}

	/// <summary>
	/// Out-of-range slots get a null entry, which shows them blank.
	/// </summary>
	public void UpdateJianghunPref(Transform item,int index,int dataindex)
	{
		if (dataindex < 0) {
			item.GetComponent<JianghunEquipPref> ().UpdateShow (null,false);
			return;
		}
		if (dataindex >= jhlist.Count) {
			item.GetComponent<JianghunEquipPref> ().UpdateShow (null,false);
		}else{
			item.GetComponent<JianghunEquipPref> ().UpdateShow (jhlist [dataindex],false);
		}
	}
	
	public void UpdateWujiangPref(Transform item,int index,int dataindex)
	{
		if (dataindex < 0) {
			item.GetComponent<MyWujiangPref> ().UpdateShow (null);
			return;
		}
		if (dataindex >= mywujiangslist.Count) {
			item.GetComponent<MyWujiangPref> ().UpdateShow (null);
		}else{
			item.GetComponent<MyWujiangPref> ().UpdateShow (mywujiangslist [dataindex]);
		}
	}
	
	public GameObject wujiangtujianinter;
	public GameObject wujiangdescInter;
	public GameObject wujiangtujiangrid;
	public GameObject wujiangtujianpref;
	public GameObject mywujiangsGrid;
	public GameObject mywujiangpref;
	public GameObject mysuipiansGrid;
	public GameObject suipinpref;
	public GameObject jianghunyeinter;
	public GameObject equipinfodesc;
	public GameObject yindao;

	/// <summary>
	/// Opening shows the whole catalogue with both filters cleared.
	/// </summary>
	public void OpenWujiangTujian()
	{
		wujiangtujianinter.SetActive (true);
		wujiangdescInter.SetActive (false);
		UpdateWujiangtujian (string.Empty, string.Empty);
	}
	
	public void CloseWujiangTujian()
	{
		wujiangtujianinter.SetActive (false);
		wujiangdescInter.SetActive (false);
	}
	
	/// <summary>
	/// Stores the filters for the class buttons, sorts the catalogue in place and rebuilds every
	/// child. An empty ur or pro matches all.
	/// </summary>
	public void UpdateWujiangtujian(string ur = "",string pro = "")
	{
		currentur = ur;
		currentpro = pro;
		WujiangListSort (wujiangtujians,string.Empty);
		for(int i = wujiangtujiangrid.transform.childCount -1; i >= 0; i--)
		{
			Destroy(wujiangtujiangrid.transform.GetChild(i).gameObject);
		}
		foreach (Wujiang wj in wujiangtujians) {
			if(wj.ur != currentur && currentur != string.Empty)
			{
				continue;
			}
			if(wj.pro != currentpro && currentpro != string.Empty)
			{
				continue;
			}
			GameObject g = NGUITools.AddChild(wujiangtujiangrid,wujiangtujianpref);
			g.GetComponent<WujiangtujianPref>().UpdateShow(wj);
		}
		wujiangtujiangrid.GetComponent<UIGrid> ().repositionNow = true;
		
	}
	/// <summary>
	/// Refreshes the owned list and the selected-hero panel. At least one owned hero is needed,
	/// since wujiangs[0] is read.
	/// </summary>
	public void UpdateShowMywujiangs(string ur = "",string pro = "")
	{
		currentur = ur;
		currentpro = pro;
		WujiangListSort (wujiangs,string.Empty);

		JiazaiWujiangsStart (mywujiangsGrid, mywujiangslist,"mywujiangs");

		// A selection equal to the first hero falls to the else branch, which sets the same
		// fields.
		if (MyWujiangsManager._instance.selectedWJ != null && MyWujiangsManager._instance.selectedWJ != wujiangs[0]) {
			MyWujiangsManager._instance.selectedWJname.text = MyWujiangsManager._instance.selectedWJ.name;
			MyWujiangsManager._instance.wjui.Init (MyWujiangsManager._instance.selectedWJ, "onlyidle");
			MyWujiangsManager._instance.selectWjLv.text = "Lv." + MyWujiangsManager._instance.selectedWJ.level;
			int j = 1;
			if (MyWujiangsManager._instance.selectedWJ.skillsp == string.Empty) {
				MyWujiangsManager._instance.selectWjjie.text = j + "阶";
			}else{
				// skillsp looks like "key=n". The rank n is the text after the first '=' and must
				// parse as an integer.
				j = int.Parse (MyWujiangsManager._instance.selectedWJ.skillsp.Split('=')[1]);
				MyWujiangsManager._instance.selectWjjie.text = j + "阶";
			}

			if (j == 7) {
				MyWujiangsManager._instance.jinshengorjiyilabel.text = "回收记忆";
			}else{
				MyWujiangsManager._instance.jinshengorjiyilabel.text = "晋升";
			}
		} else {
			MyWujiangsManager._instance.selectedWJ = wujiangs[0];
			MyWujiangsManager._instance.wjui.Init (MyWujiangsManager._instance.selectedWJ, "onlyidle");
			MyWujiangsManager._instance.selectedWJname.text = wujiangs [0].name;
			MyWujiangsManager._instance.selectWjLv.text = "Lv."+wujiangs [0].level;
			int i = 1;
			if (MyWujiangsManager._instance.selectedWJ.skillsp == string.Empty) {
				MyWujiangsManager._instance.selectWjjie.text = i + "阶";
			}else{
				i = int.Parse (MyWujiangsManager._instance.selectedWJ.skillsp.Split('=')[1]);
				MyWujiangsManager._instance.selectWjjie.text = i + "阶";
			}

			if (i == 7) {
				MyWujiangsManager._instance.jinshengorjiyilabel.text = "回收记忆";
			}else{
				MyWujiangsManager._instance.jinshengorjiyilabel.text = "晋升";
			}
		}
		
		
		int jieduanInt = 1;
		if (MyWujiangsManager._instance.selectedWJ.skillsp == string.Empty) {
			jieduanInt = 0;
		}else{
			jieduanInt = int.Parse (MyWujiangsManager._instance.selectedWJ.skillsp.Split('=')[1]);
		}
		// Fragments needed are 0 at rank 7 and 50 otherwise. An empty skillsp counts as 0 here,
		// but only rank 7 changes the requirement.
		int needsuipiannum = jieduanInt == 7 ? 0 : 50;
		MyWujiangsManager._instance.jinshengspnum.text = "碎片 " +userziyuan.GetSuipianNumByWjid(MyWujiangsManager._instance.selectedWJ.wujiangid)+ "/" + needsuipiannum;
	}

	public bool HasThisWujiang(string id)
	{
		foreach (Wujiang wj in wujiangs) {
			if(wj.wujiangid.ToString() == id)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Rebuilds the fragment grid and selects the first fragment, so userziyuan.suipians must not
	/// be empty.
	/// </summary>
	public void UpdateShowMysuipians()
	{
		for (int i = mysuipiansGrid.transform.childCount -1 ; i >= 0; i--) {
			Destroy(mysuipiansGrid.transform.GetChild(i).gameObject);
		}
		
		foreach (Suipian sp in userziyuan.suipians) {
			GameObject wgo = NGUITools.AddChild (mysuipiansGrid, suipinpref);
			wgo.GetComponent<WujiangSuipianManager> ().Updateshow (sp);
		}
		mysuipiansGrid.GetComponent<UIGrid> ().repositionNow = true;
		MyWujiangsManager._instance.seletedSP = userziyuan.suipians [0];
		MyWujiangsManager._instance.selectedSPname.text = userziyuan.suipians [0].name + "碎片";
		MyWujiangsManager._instance.spnum.text = userziyuan.suipians [0].num + "/" + userziyuan.suipians [0].neednum;
		
	}
	
	/// <summary>
	/// A grade not listed here still enables the gradient but keeps the label's previous colours. The
	/// text becomes ur only when issetur is given; callers write their own text first.
	/// </summary>
	public static void ChangeColor(UILabel l,string ur,bool issetur = false)
	{
		l.applyGradient = true;
		if (issetur) {
			l.text = ur;
		}
		// Each grade sets the base colour and both gradient ends. Several grades share one palette
		// with a second label, such as "王" with "SSR".
		if (ur == "SSR" || ur == "王") {
			l.color = new Color (1f, 0.84f, 0f);
			l.gradientTop = new Color (1f, 0.56f, 0f);
			l.gradientBottom = new Color (1f, 0.84f, 0f);
		} else if (ur == "SP") {
			l.color = new Color (1f, 0.5f, 0.5f);
			l.gradientTop = new Color (1f, 0.0f, 0f);
			l.gradientBottom = new Color (1f, 1f, 1f);
		} else if (ur == "SR" || ur == "侯") {
			l.color = new Color (1f, 0.4f, 1f);
			l.gradientTop = new Color (0.6f, 0f, 1f);
			l.gradientBottom = new Color (1f, 1f, 1f);
		} else if (ur == "R" || ur == "将") {
			l.color = new Color (0.4f, 0.6f, 1f);
			l.gradientTop = new Color (0.01f, 0.38f, 1f);
			l.gradientBottom = new Color (1f, 1f, 1f);
		} else if (ur == "N" || ur == "兵") {
			l.color = new Color (0.6f, 0.6f, 0.6f);
			l.gradientTop = new Color (0.6f, 0.6f, 0.6f);
			l.gradientBottom = new Color (1f, 1f, 1f);
		} else if (ur == "W") {
			l.color = new Color (1f, 1f, 1f);
			l.gradientTop = new Color (1f, 1f, 1f);
			l.gradientBottom = new Color (1f, 1f, 1f);
		} else if (ur == "SILVER") {
			l.color = new Color (0.78f, 0.78f, 0.78f);
			l.gradientTop = new Color (0.78f, 0.78f, 0.78f);
			l.gradientBottom = new Color (1f, 1f, 1f);
		} else if (ur == "T") {
			l.color = new Color (1f, .6f, 0.23f);
			l.gradientTop = new Color (0.53f, 0.30f, 0.06f);
			l.gradientBottom = new Color (1f, 0.8f, .7f);
		} else if (ur == "MY") {
			l.color = new Color (0.9f, .8f, 0.7f);
			l.gradientTop = new Color (0.9f, .8f, 0.7f);
			l.gradientBottom = new Color (0.9f, .8f, 0.7f);
		} else if (ur == "G" || ur == "校") {
			l.color = new Color (0.01f, 1f, 0f);
			l.gradientTop = new Color (0.01f, 0.5f, 0f);
			l.gradientBottom = new Color (0.01f, 1f, 0f);
		}
		
	}
	
	/// <summary>
	/// Unlike ChangeColor, this always writes the text. SSS, SS and S share the gold palette, and
	/// unknown grades keep the previous colours.
	/// </summary>
	public static void ChangeSlevelColor(UILabel l,string sl)
	{
		l.text = sl;
		l.applyGradient = true;
		if (sl == "SSS") {
			l.color = new Color (1f, 0.84f, 0f);
			l.gradientTop = new Color (1f, 0.56f, 0f);
			l.gradientBottom = new Color (1f, 0.84f, 0f);
		} else if (sl == "SS") {
			l.color = new Color (1f, 0.84f, 0f);
			l.gradientTop = new Color (1f, 0.56f, 0f);
			l.gradientBottom = new Color (1f, 0.84f, 0f);
		} else if (sl == "S") {
			l.color = new Color (1f, 0.84f, 0f);
			l.gradientTop = new Color (1f, 0.56f, 0f);
			l.gradientBottom = new Color (1f, 0.84f, 0f);
		} else if (sl == "A") {
			l.color = new Color (1f, 0.4f, 1f);
			l.gradientTop = new Color (0.6f, 0f, 1f);
			l.gradientBottom = new Color (1f, 1f, 1f);
		} else if (sl == "B") {
			l.color = new Color (0.4f, 0.6f, 1f);
			l.gradientTop = new Color (0.01f, 0.38f, 1f);
			l.gradientBottom = new Color (1f, 1f, 1f);
		} else if (sl == "D") {
			l.color = new Color (0.6f, 0.6f, 0.6f);
			l.gradientTop = new Color (0.6f, 0.6f, 0.6f);
			l.gradientBottom = new Color (1f, 1f, 1f);
		} else if (sl == "C") {
			l.color = new Color (0.6f, 1f, 0.6f);
			l.gradientTop = new Color (0f, 1f, 0f);
			l.gradientBottom = new Color (1f, 1f, 1f);
		}
	}
	
	/// <summary>
	/// Returns the expinfo entry for levels 1 to 40 and 0 above 40; lv must be at least 1. "精英校尉"
	/// halves the value with integer division, so level 3 gives 420, or 210 for that name.
	/// </summary>
	public int GetExpByLevel(int lv,string wjname)
	{
		string[] exp = expinfo.Split (',');
		int e = 0;
		if (lv <= 40) {
			e = int.Parse (exp [lv-1]);
		}
		
		if (wjname == "精英校尉") {
			e = e / 2;
		}

		return e;
	}
	
	/// <summary>
	/// Grades one stat from S to D. The stat is first scaled to level 60 by alpahe^(60 - (lv +
	/// (star - 2) * 5)). The awakening bonus, rank bonus and matching specialty level are then
	/// divided out before the thresholds apply. spd and crt grade num directly, and any other type
	/// returns "S".
	/// </summary>
	public string GetSLevel(Wujiang wj,string type, int num, int lv,int star)
	{
		string result = "S";
		float alpahe = 1.0528f;
		if (type == "str") {
			alpahe = 1.0528f;
		}else if(type == "hp")
		{
			alpahe = 1.041f;
		}else if(type == "def")
		{
			alpahe = 1.0305f;
		}
		
		// Example: lv 50 with star 2 gives exponent 10, so str num 2000 becomes 2000 * 1.0528^10,
		// about 3345. Lv 55 with star 3 gives exponent 0, so num is kept.
		int baseNum = (int)((float)(num * Mathf.Pow (alpahe, 60 - (lv + (star - 2)*5))));

		int sp = 1;
		if (wj.skillsp != string.Empty && wj.skillsp != null && wj.skillsp != string.Empty) {
			sp = int.Parse (wj.skillsp.Split('=')[1]);
		}
		
		// juexinginfo alternates fields around '='. The integers at indices 1, 3, 5 and 7 are
		// summed into hezhi, which sets a tier: below 10 is 0, below 20 is 1, below 40 is 2,
		// otherwise 3.
		string[] jj = wj.juexinginfo.Split('=');
		int hezhi = int.Parse (jj [1]) + int.Parse (jj [3]) + int.Parse (jj [5]) + int.Parse (jj [7]);
		int hezhiguanjian = hezhi < 10 ? 0 : (hezhi < 20 ? 1 : (hezhi < 40 ? 2 : 3));
		int gjjinfo1 = int.Parse (jj [1]);
		// Values up to 5 count once, each point above 5 counts twice, and tier 3 adds 5. So 8
		// gives (8-5)*2+5 = 11, or 16 at tier 3.
		int gjjiacheng1 = (gjjinfo1 <= 5 ? gjjinfo1 : (gjjinfo1 - 5) * 2 + 5) + (hezhiguanjian == 3 ? 5 : 0);
		
		int gjjinfo2 = int.Parse (jj [3]);
		int gjjiacheng2 = gjjinfo2 + (hezhiguanjian == 3 ? 5 : 0);
		
		int gjjinfo3 = int.Parse (jj [5]);
		int gjjiacheng3 = (gjjinfo3 <= 5 ? gjjinfo3 : (gjjinfo3 - 5) * 2 + 5) + (hezhiguanjian == 3 ? 5 : 0);
		
		int gjjinfo4 = int.Parse (jj [7]);
		int gjjiacheng4 = (gjjinfo4 <= 5 ? gjjinfo4 : (gjjinfo4 - 5) * 2 + 5) + (hezhiguanjian == 3 ? 5 : 0);
		
		// Below rank 4 the bonus from awakening and rank is divided back out, so grades compare
		// the base stat. The multiply comes before both integer divisions to keep precision.
		// Example: sp 1, bonus 0 divides 3342 * 10000 by 100 and then by 80, which gives 4177.
		// The awakening bonus is the graded stat's own: tong for hp, shou for def, gong for str.
		int gjjiacheng = type == "hp" ? gjjiacheng1 : (type == "def" ? gjjiacheng4 : gjjiacheng3);
		if (sp <= 3) {
			baseNum = baseNum * 10000 / (100 + gjjiacheng) / (80 + (sp - 1) * 5);
		} else {
			baseNum = baseNum * 100 / (100 + gjjiacheng);
		}
		
		if (type == "spd") {
			baseNum = baseNum - gjjiacheng2 + 10;
		}
		
		if (type == "str") {
			// The specialty level here is the count of the item named pro+"职进攻", used as a
			// percentage. 3300 with level 10 becomes 3300*100/110 = 3000, which is not above 3000
			// and so grades A.
			baseNum = baseNum * 100 / (100 + _instance.GetZhuanjingNumByProNameAndLv(wj.pro,wj.pro+"职进攻",GetDaojuNumByName (wj.pro + "职进攻")));
			if (baseNum > 3000) {
				result = "S";
			} else if (baseNum > 2700) {
				result = "A";
			} else if (baseNum > 2400) {
				result = "B";
			} else if (baseNum > 2100) {
				result = "C";
			} else {
				result = "D";
			}
		}else if(type == "hp")
		{
			baseNum = baseNum * 100 / (100 + _instance.GetZhuanjingNumByProNameAndLv(wj.pro,wj.pro+"职统帅",GetDaojuNumByName (wj.pro + "职统帅")));
			if (baseNum > 12700) {
				result = "S";
			} else if (baseNum > 11200) {
				result = "A";
			} else if (baseNum > 10100) {
				result = "B";
			} else if (baseNum > 9000) {
				result = "C";
			} else {
				result = "D";
			}
		}else if(type == "def")
		{
			baseNum = baseNum * 100 / (100 + _instance.GetZhuanjingNumByProNameAndLv(wj.pro,wj.pro+"职守备",GetDaojuNumByName (wj.pro + "职守备")));
			if (baseNum > 480) {
				result = "S";
			} else if (baseNum > 440) {
				result = "A";
			} else if (baseNum > 400) {
				result = "B";
			} else if (baseNum > 360) {
				result = "C";
			} else {
				result = "D";
			}
		}else if(type == "spd")
		{
			// spd ignores the scaled value and grades num itself: 105 is above 104 and grades A.
			baseNum = num;
			if (baseNum > 109) {
				result = "S";
			} else if (baseNum > 104) {
				result = "A";
			} else if (baseNum > 99) {
				result = "B";
			} else if (baseNum > 94) {
				result = "C";
			} else {
				result = "D";
			}
		}else if(type == "crt")
		{
			// A crt of 8 is above 7 and grades A; 2 or less grades D.
			baseNum = num;
			if (baseNum > 9) {
				result = "S";
			} else if (baseNum > 7) {
				result = "A";
			} else if (baseNum > 4) {
				result = "B";
			} else if (baseNum > 2) {
				result = "C";
			} else {
				result = "D";
			}
		}
		

		return result;
	}
	
	/// <summary>
	/// Sorts in place by GetJiaquan: largest first when iszheng, smallest first otherwise. A
	/// non-empty pro switches to the class-weighted variant, and n is not read. After pass j the
	/// first j+1 entries are in order, so descending [1,3,2] becomes [3,1,2] and then [3,2,1]. The
	/// cost is quadratic in list size.
	/// </summary>
	public void WujiangListSort(List<Wujiang> list, string n,bool iszheng = true,string pro = "")
	{
		if (pro != string.Empty) {
			for (int j = 0; j < list.Count; j++) {
				for (int i = 0; i < j; i++) {
					if (iszheng) {
						if (list [j].GetJiaquan (true, pro) > list [i].GetJiaquan (true, pro)) {
							Wujiang temp = list [j];
							list [j] = list [i];
							list [i] = temp;
						}
					} else {
						if (list [j].GetJiaquan (true, pro) < list [i].GetJiaquan (true, pro)) {
							Wujiang temp = list [j];
							list [j] = list [i];
							list [i] = temp;
						}
					}
				}
			}
		} else {
			for (int j = 0; j < list.Count; j++) {
				for (int i = 0; i < j; i++) {
					if (iszheng) {
						if (list [j].GetJiaquan () > list [i].GetJiaquan ()) {
							Wujiang temp = list [j];
							list [j] = list [i];
							list [i] = temp;
						}
					} else {
						if (list [j].GetJiaquan () < list [i].GetJiaquan ()) {
							Wujiang temp = list [j];
							list [j] = list [i];
							list [i] = temp;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Same exchange sort, with the largest GetProByProType(con) first.
	/// </summary>
	public void JianghunListSortBycon(List<Jianghun> list,string con)
	{
		for (int j = 0; j < list.Count; j++) {
			for (int i = 0; i < j; i++) {
				if (list [j].GetProByProType (con) > list [i].GetProByProType (con)) {
					Jianghun temp = list [j];
					list [j] = list [i];
					list [i] = temp;
				}
			}
		}
	}
	
	/// <summary>
	/// Sort weight for a jianghun. Start at 10,000,000, subtract 10 per type index, add 10,000 per
	/// level, 1,000 per star, 1,000 if IsSp and 100 per GetXiyouduNum. Then subtract pos, and
	/// subtract 1,000,000 when isqizhi is 1. Example: type index 2, level 3, star 4, xiyoudu 2 and
	/// pos 1 give 10,034,179.
	/// </summary>
	public int JianghunQuanzhong(Jianghun jh)
	{
		int qz = 10000000;
		
		qz -= GetJianghunTypeNum (jh.type) * 10; 
		
		qz += jh.level * 10000; 
		
		if(jh.IsSp())
		{
			qz += 1000;
		}
		
		qz += jh.GetXiyouduNum()*100;
		
		qz += jh.star * 1000;
		
		qz -= jh.pos;
		
		if (jh.isqizhi == 1) {
			qz -= 1000000;
		}
		
		return qz;
	}
	
	/// <summary>
	/// Highest JianghunQuanzhong first, using the same exchange sort. Weights are recomputed on
	/// every comparison.
	/// </summary>
	public void JianghunListSort(List<Jianghun> list)
	{
		for (int j = 0; j < list.Count; j++) {
			for (int i = 0; i < j; i++) {
				if (JianghunQuanzhong(list [j]) > JianghunQuanzhong(list [i])) {
					Jianghun temp = list [j];
					list [j] = list [i];
					list [i] = temp;
				}
			}
		}
	}
	
	/// <summary>
	/// Unknown types read as 0, the same index as the first listed type.
	/// </summary>
	public int GetJianghunTypeNum(string type)
	{
		int n = 0;
		jhtypeDic.TryGetValue (type, out n);
		return n;
	}
	
	/// <summary>
	/// Returns the first line of the enemy table whose first comma field equals n, or an empty
	/// string.
	/// </summary>
	public string GetEnemyinfoByName(string n)
	{
		string[] temp = enemywujianginfo.Split ('\n');
		foreach (string ss in temp) {
			if(ss.Split(',')[0] == n)
			{
				return ss;
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Skill lines are keyed by the text before the first '+'.
	/// </summary>
	public string GetSkillinfoByName(string n)
	{
		string[] temp = skillinfo.Split ('\n');
		foreach (string ss in temp) {
			if(ss.Split('+')[0] == n)
			{
				return ss;
			}
		}
		return string.Empty;
	}

	public GameObject zhandou;
	public GameObject zhandouresult;
	public GameObject zhandoumap;

	/// <summary>
	/// Stores the battle string on the shared instance, then swaps the map for the battle object.
	/// </summary>
	public void OpenZhandou( string s)
	{
		zhandoustr = s;
		zhandoumap.SetActive(false);
		zhandou.SetActive (true);
	}

	public void OpenZhandou( string s,string ac)
	{
		zhandoustartaction = ac;
		zhandoustr = s;
		zhandoumap.SetActive(false);
		zhandou.SetActive (true);
	}
	
	public bool ishuifang = false;
	public bool isshangluo = false;
	/// <summary>
	/// ishf can only set ishuifang; nothing here clears it.
	/// </summary>
	public void OpenPvpZhandou( string s,string a,bool ishf = false)
	{
		if (ishf) {
			ishuifang = true;
		}
		zhandouactions = a;
		zhandoustr = s;
		sggame.SetActive(false);
		zhandou.SetActive (true);
	}
	
	public void XieliZhandouOver()
	{
		zhandou.SetActive (false);
	}
	
	public void GongdajudianZhandouOver()
	{
		zhandou.SetActive (false);
		sggame.SetActive (true);
	}
	
	public void ZhandouOver()
	{
		zhandou.SetActive (false);
		zhandoumap.SetActive (true);
	}
	
	public void MapOver()
	{
		zhandoumap.SetActive (false);
		zhandouresult.SetActive (true);
	}
	
	public void OpenMap()
	{
		chuzhan.SetActive (false);
		zhandoumap.SetActive (true);
		ZhandouMapManager._instance.MapInit ();
	}
	
	/// <summary>
	/// Every chuzhan entry sets zhunbeiType to "zhandou" and swaps the main game object for the
	/// chuzhan panel. zhandoutype records which kind of battle follows.
	/// </summary>
	public void Zhanyichuzhan()
	{
		zhunbeiType = "zhandou";
		zhandoutype = "zhanyi";
		sggame.SetActive (false);
		chuzhan.SetActive (true);
	}
	
	public void Zhanyishijianchuzhan()
	{
		zhunbeiType = "zhandou";
		zhandoutype = "zhanyishijianfight";
		sggame.SetActive (false);
		chuzhan.SetActive (true);
		ZhanyishijianManager._instance.zhandoushiijan.SetActive (false);
		ZhanyishijianManager._instance.bg.SetActive (false);
	}
	
	/// <summary>
	/// Leaves zhandoutype as it was.
	/// </summary>
	public void ZhuxianChuzhan()
	{
		zhunbeiType = "zhandou";
		sggame.SetActive (false);
		chuzhan.SetActive (true);
	}

	public void GGZJChuzhan()
	{
		zhunbeiType = "zhandou";
		zhandoutype = "guoguanzhanjiang";
		sggame.SetActive (false);
		chuzhan.SetActive (true);
	}
	
	/// <summary>
	/// Differs from ShangluoChuzhan only in isshangluo.
	/// </summary>
	public void YuanzhengChuzhan()
	{
		isshangluo = false;
		zhunbeiType = "zhandou";
		zhandoutype = "yuanzhengfight";
		sggame.SetActive (false);
		chuzhan.SetActive (true);
	}
	public void ShangluoChuzhan()
	{
		isshangluo = true;
		zhunbeiType = "zhandou";
		zhandoutype = "yuanzhengfight";
		sggame.SetActive (false);
		chuzhan.SetActive (true);
	}

	public void ChuzhanCancel()
	{
		chuzhan.SetActive (false);
		sggame.SetActive (true);
	}

	/// <summary>
	/// Flattens pian and zhangjie into one chapter index, with offsets 0, 7, 12 and 20 for pian 1
	/// to 4. For example, pian 3 with zhangjie 2 gives 14; any other pian gives 0.
	/// </summary>
	public int GetZhangjieIndex()
	{
		int zhangjieindex = 0;
		if (piannow == 1) {
			zhangjieindex = zhangjienow;
		} else if (piannow == 2) {
			zhangjieindex = zhangjienow + 7;
		} else if (piannow == 3) {
			zhangjieindex = zhangjienow + 12;
		} else if (piannow == 4) {
			zhangjieindex = zhangjienow + 20;
		}
		return zhangjieindex;
	}
	
	/// <summary>
	/// Current pian and zhangjie, read by GetZhangjieIndex and by the info-key builders above.
	/// </summary>
	public int piannow = 1;
	public int zhangjienow = 1;
	
	public int pianIndex = 1;
	public int zhangjieIndex = 2;

	/// <summary>
	/// Seconds added to the device clock by GetNowTime and GetDateTime.
	/// </summary>
	public long timesp;

	
	public void Chetui()
	{
		SGGameManager._instance.SetAction2000 ("chetui", "");
	}
	
	/// <summary>
	/// Returns the current time shifted by timesp seconds, as local time. The elapsed seconds are
	/// rounded to a whole number, multiplied by 10,000,000 ticks per second and added to the
	/// local-time 1970 epoch.
	/// </summary>
	public static DateTime GetNowTime()
	{
		TimeSpan ts = DateTime.UtcNow - new DateTime (1970, 1, 1, 0, 0, 0, 0);
		long chuo = Convert.ToInt64(ts.TotalSeconds);
		chuo = (chuo + _instance.timesp) * 10000000;
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime (1970, 1, 1, 0, 0, 0, 0));
		DateTime dt = dtStart.Add (new TimeSpan (chuo));
		return dt;
	}
	
	/// <summary>
	/// Converts a seconds stamp plus timesp to local time; a sum of 0 or less returns DateTime.Now
	/// instead. long.Parse throws on non-numeric text.
	/// </summary>
	public static DateTime GetDateTime(string timechuo)
	{
		long chuo = 0L;
		
		chuo = (long.Parse (timechuo) + _instance.timesp) * 10000000;
		
		if (chuo > 0) {
			DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime (1970, 1, 1, 0, 0, 0, 0));
			DateTime dt = dtStart.Add (new TimeSpan (chuo));
			return dt;
		}else{
			DateTime dt = DateTime.Now;
			return dt;
		}
	}
	
	/// <summary>
	/// Same as GetDateTime, but without timesp and without the fallback.
	/// </summary>
	public static DateTime GetCurrentDateTime(string timechuo)
	{
		long chuo = 0L;
		
		chuo = long.Parse (timechuo) * 10000000;
		
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime (1970, 1, 1, 0, 0, 0, 0));
		DateTime dt = dtStart.Add (new TimeSpan (chuo));
		return dt;

	}
	
	/// <summary>
	/// Unshifted Unix seconds in UTC, rounded to a whole number, unlike GetNowTime.
	/// </summary>
	public static long GetNowTimechuo()
	{
		return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
	}

	/// <summary>
	/// Unix milliseconds as text; GetNowTimechuoMillL returns the same value as a long.
	/// </summary>
	public static string GetNowTimechuoMill()
	{
		return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds) + string.Empty;
	}
	public static long GetNowTimechuoMillL()
	{
		return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds);
	}

	/// <summary>
	/// A Java time stamp counts milliseconds since 1970-01-01 UTC; the result is that moment in
	/// local time as .NET ticks (100 ns), ready for new DateTime(ticks, DateTimeKind.Local).
	/// </summary>
	public long JavaTimeStampStr2DotNetTimeStampLong(string javatimestamp)
	{
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime (1970, 1, 1, 0, 0, 0, 0));
		return dtStart.Ticks + long.Parse (javatimestamp) * 10000;
	}
	
	/// <summary>
	/// Fills the jianghun view according to jianghunzhenglitype. "一" to "六" pick unequipped entries
	/// at pos 1 to 6, and a stat name sorts the full jianghuns list in place and shows all of it.
	/// An empty value shows everything, and any other value is treated as a type, showing that
	/// type's unequipped entries.
	/// </summary>
	public void JianghunZhengli()
	{
		string t = _instance.jianghunzhenglitype;


		int yeint = 0;
		
		if (t == "一") {
			yeint = 1;
		}
		if (t == "二") {
			yeint = 2;
		}
		if (t == "三") {
			yeint = 3;
		}
		if (t == "四") {
			yeint = 4;
		}
		if (t == "五") {
			yeint = 5;
		}
		if (t == "六") {
			yeint = 6;
		}
		
		if (t == "一" || t == "二" || t == "三" || t == "四" || t == "五" || t == "六") {
			MyWujiangsManager._instance.showlist.Clear ();
			foreach (Jianghun jh in _instance.jianghuns) {
				if(jh.pos == yeint && jh.equipid == string.Empty)
				{
					MyWujiangsManager._instance.showlist.Add(jh);
				}
			}
			_instance.JianghunListSort(MyWujiangsManager._instance.showlist);
			MyWujiangsManager._instance.UpdateJianghuns (MyWujiangsManager._instance.showlist);
		}else if(t == "攻击" || t == "攻击加成" || t == "防御" || t == "防御加成" || t == "兵力" || t == "兵力加成" || t == "暴击" || t == "暴击伤害" || t == "谋略命中" || t == "谋略抵抗" || t == "速度"){
			// This reorders the shared jianghuns list itself, equipped entries included.
			_instance.JianghunListSortBycon(_instance.jianghuns,t);
			MyWujiangsManager._instance.UpdateJianghuns (_instance.jianghuns);
		}else {
			//按类别
			MyWujiangsManager._instance.showlist.Clear ();
			foreach (Jianghun jh in _instance.jianghuns) {
				// An empty type shows every entry, equipped ones too.
				if (t == string.Empty) {
					MyWujiangsManager._instance.showlist.Add (jh);
				} else if (jh.type == t && jh.equipid == string.Empty) {
					MyWujiangsManager._instance.showlist.Add (jh);
				}
			}
			_instance.JianghunListSort (MyWujiangsManager._instance.showlist);
			MyWujiangsManager._instance.UpdateJianghuns (MyWujiangsManager._instance.showlist);
		}
	}
	
	public GameObject DiaoxianTip;
	public bool isdiaoxian = false;
	public bool iszidong = false;
	public bool iszhudizidong = false;
	public bool yuanzhengisquanli = false;
	/// <summary>
	/// Called from Update after isdiaoxian is set.
	/// </summary>
	public void Diaoxian()
	{
		DiaoxianTip.SetActive (true);
	}
	
	/// <summary>
	/// Loads scene 0, replacing the current scene.
	/// </summary>
	public void BackMain()
	{
		Application.LoadLevel (0);
	}
	
	/// <summary>
	/// Replaces in free text the separators this file's parsers split on (',', '_', '|', '.', ':')
	/// plus ';'. ',' and '.' become full-width marks and the rest become spaces.
	/// </summary>
	public static string MsgStrReplace(string s)
	{
		s = s.Replace (',', '，').Replace ('_', ' ').Replace ('|', ' ').Replace ('.', '。').Replace (';', ' ').Replace (':', ' ');
		return s;
	}
	
	
	/// <summary>
	/// Specialty bonus for a level. The three pro stat names return lv itself. The first skill
	/// group gives 5 at lv 1, 9 at lv 5, then 11, 13, 15 and 17 for lv 6 to 9, and 20 at lv 10. The
	/// second group gives 5 at lv 1, 13 at lv 5, then 16, 19, 22 and 25 for lv 6 to 9, and 30 at lv
	/// 10. Levels above 10 and unknown names give 0.
	/// </summary>
	public int GetZhuanjingNumByProNameAndLv(string pro,string n,int lv)
	{
		int num = 0;
		if (n == pro + "职进攻" || n == pro + "职守备" || n == pro + "职统帅") {
			num = lv;
		} else if (n == "对枪专长" || n == "对骑专长" || n == "对剑专长" || n == "正面交锋" || n == "高速移动" || n == "先发制人" || n == "压制射击" || n == "运筹帷幄") {
			if (lv == 0) {
				num = 0;
			} else if (lv <= 5) {
				num = lv - 1 + 5;
			} else if (lv <= 9) {
				num = (lv - 6) * 2 + 11;
			} else if (lv == 10) {
				num = 20;
			}
		} else if (n == "背水一战" || n == pro + "职领袖" || n == "韬光养晦") {
			if (lv == 0) {
				num = 0;
			} else if (lv <= 5) {
				num = (lv - 1) * 2 + 5;
			} else if (lv <= 9) {
				num = (lv - 5) * 3 + 13;
			} else if (lv == 10) {
				num = 30;
			}
		}
		return num;
	}

	/// <summary>
	/// Returns to the main game and sets FriendsManager's islistening back to true.
	/// </summary>
	public void BackGuanli()
	{
		sggame.SetActive (true);
		guanli.SetActive (false);
		FriendsManager._instance.islistening = true;
	}

	/// <summary>
	/// Returns the top four heroes with a non-empty zhenying by GetWcd(pro), highest first. Once
	/// four are held, each new hero is added and the lowest of the five removed. The newcomer is
	/// the one dropped when no entry is strictly lower; otherwise the earliest entry holding the
	/// lowest value goes.
	/// </summary>
	public List<Wujiang> GetMax4Weipai(string pro)
	{
		List<Wujiang> wjs = new List<Wujiang> ();
		foreach (Wujiang wj in wujiangs) {
			if (wj.zhenying != string.Empty) {
				if(wjs.Count < 4)
				{
					wjs.Add (wj);
				}else{
					wjs.Add (wj);
					
					int min = wj.GetWcd(pro);
					Wujiang t = wj;
					for (int i = 0; i < wjs.Count; i++) {
						if(t.GetWcd(pro) > wjs[i].GetWcd(pro))
						{
							min = wjs[i].GetWcd(pro);
							t = wjs[i];
						}
					}
					wjs.Remove(t);
				}
			}
		}

		// The final ordering uses the same exchange sort, largest first.
		for (int j = 0; j < wjs.Count; j++) {
			for (int i = 0; i < j; i++) {
				if (wjs [j].GetWcd (pro) > wjs [i].GetWcd (pro)) {
					Wujiang temp = wjs [j];
					wjs [j] = wjs [i];
					wjs [i] = temp;
				}
			}
		}

		return wjs;
	}

	//指引
	public void OpenYindao()
	{
		yindao.SetActive (true);
	}
	public void CloseYindao()
	{
		yindao.SetActive (false);
	}
	GameObject zhujianshowg = null;
	public bool isshowing = false;

	//主界面主键
	public GameObject zhaomubtn;
	public GameObject chuzhengbtn;
	public GameObject zhanyibtn;
	public GameObject jiangyinfanhunbtn;
	public GameObject ciyaobtns;
	public GameObject ciyaobtns2;
	public GameObject ciyaobtns3;
	public GameObject zhuyaobtns;
	public GameObject wujiangbtn;
	public GameObject lianmengbtn;
	public GameObject daojubtn;
	public GameObject juexingbtn;
	public GameObject jianghunfanganAndCelueBtn;
	public GameObject jianghunpilianghuishoubtn;
	public GameObject ciyaokachibtn;
	public GameObject gaojiejuexingbtn;
	public GameObject weipaibtn;
	public GameObject qqquntishi;
	public GameObject zhiyekezhig;
	public GameObject zhiyekezhi2g;
	public UILabel zhuxiandesc;

	public GameObject shichangtanhao;
	public GameObject chuzhengTanhao;

	public SGChangjingBtnPref currentclickbtn;
	public GameObject sgzhujiemian;
	
	/// <summary>
	/// Makes go fully transparent, and Update then fades it in; go must carry a UISprite.
	/// </summary>
	public void ZhujianShow(GameObject go)
	{
		zhujianshowg = go;
		zhujianshowg.SetActive (true);
		zhujianshowg.GetComponent<UISprite> ().alpha = 0f;
		isshowing = true;
	}

	//白字
	public GameObject pangbaitable;
	public GameObject pangbaipref;
	List<string> pangbais = new List<string> ();
	List<string> showpangbais = new List<string>();
	float pangbaitimer = 2f;
	/// <summary>
	/// Appends a narration line and restarts the wait at 2, so the next reveal comes about 0.5
	/// seconds later. Lines already shown are kept, so only the new ones appear.
	/// </summary>
	public void PangbaiAdd(string s)
	{
		pangbaitimer = 2f;
		pangbais.Add (s);
	}
	/// <summary>
	/// Reveals the next unshown line as the table's first child. When all lines are shown, it stops
	/// the narration and uses the "引导" and "引导主线" item counts to send a follow-up action or reveal
	/// the next main-screen buttons.
	/// </summary>
	public void ShowPangbai()
	{
		if (showpangbais.Count < pangbais.Count) {
			showpangbais.Add(pangbais[showpangbais.Count]);
			GameObject g = NGUITools.AddChild(pangbaitable,pangbaipref);
			g.transform.SetSiblingIndex(0);
			g.GetComponent<PangbaiprefManager>().UpdateShow(pangbais[showpangbais.Count-1]);
			pangbaitable.GetComponent<UITable>().repositionNow = true;
		} else {
			pangbaishowing = false;
			
			if(GetDaojuNumByName ("引导") == 1 || GetDaojuNumByName ("引导") == 5 || GetDaojuNumByName ("引导") == 7 || GetDaojuNumByName ("引导") == 9 || GetDaojuNumByName ("引导") == 11)
			{
				SGGameManager._instance.SetAction2000 ("yindaoswitch", string.Empty);
			}
			if(GetDaojuNumByName ("引导主线") == 2 || GetDaojuNumByName ("引导主线") == 4 || GetDaojuNumByName ("引导主线") == 6 || GetDaojuNumByName ("引导主线") == 8)
			{
				SGGameManager._instance.SetAction2000 ("yindaoswitch2", string.Empty);
			}
			if(GetDaojuNumByName ("引导") == 2)
			{
				zhuyaobtns.SetActive(true);
				chuzhengbtn.SetActive(false);
				zhanyibtn.SetActive(false);
				wujiangbtn.SetActive(false);
				zhaomubtn.SetActive(false);
				ZhujianShow(zhaomubtn);
			}
			if(GetDaojuNumByName ("引导") == 3)
			{
				ZhujianShow(zhanyibtn);
			}
			if(GetDaojuNumByName ("引导") == 4)
			{
				ZhujianShow(wujiangbtn);
			}
			if(GetDaojuNumByName ("引导") == 5)
			{
				ciyaobtns.SetActive(true);
			}
			if (GetDaojuNumByName ("引导") == 6 && GetDaojuNumByName ("引导主线") == 2) {
				ZhujianShow(chuzhengbtn);
				daojubtn.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Queues the narration for the current tutorial step, which is the count of the "引导" item, and
	/// sets pangbaishowing. Nothing is queued above level 20 or for steps without text.
	/// </summary>
	public void YindaoSwitch()
	{
		Debug.Log ("switch:" + GetDaojuNumByName ("引导"));
		if (userziyuan.lv <= 20) {
			if (GetDaojuNumByName ("引导") == 1) {
				PangbaiAdd ("你来到了校场。");
				PangbaiAdd ("回忆起一个月前发生的事，还有点不敢相信。");
				PangbaiAdd ("那天你像平常一样在床上睁开双眼，竟发现自己身在三国时代。");
				PangbaiAdd ("把你召唤至此的三个老头告诉你。");
				PangbaiAdd ("「三国的时空因不明原因错乱，」");
				PangbaiAdd ("「唯有汉室重新统一天下才可找到缘由让时空归位。」");
				PangbaiAdd ("「我们无法直接干涉天下之争，」");
				PangbaiAdd ("「你是我们选中熟知三国历史的未来之人。」");
				PangbaiAdd ("「请你务必辅助刘备统一天下。」");
				PangbaiAdd ("你一个月内得到刘备的认可，成为了刘备军指挥");
				PangbaiAdd ("黄巾军大将程远志兵临城下，");
				PangbaiAdd ("此战是你作为指挥官的第一战。");
				pangbaishowing = true;
			} else if (GetDaojuNumByName ("引导") == 2) {
				PangbaiAdd ("出战前先招募一些可用的良将吧。");
				pangbaishowing = true;
			} else if (GetDaojuNumByName ("引导") == 3) {
				PangbaiAdd ("「就让俺张飞助你一臂之力吧。」");
				PangbaiAdd ("「愿意为您冲锋陷阵。」");
				PangbaiAdd ("招募到了良将，是时候发挥你的指挥才能了。");
				PangbaiAdd ("点击战役，打一场漂亮的战斗吧。");
				pangbaishowing = true;
			} else if (GetDaojuNumByName ("引导") == 4) {
				PangbaiAdd ("装备了将魂可以提高将领的属性，请在武将-将魂界面装备将魂吧。");
				pangbaishowing = true;
			} else if (GetDaojuNumByName ("引导") == 5) {
				PangbaiAdd ("现在你已经熟悉如何指挥了，就此踏上一统天下的道路吧。");
				pangbaishowing = true;
			} else if (GetDaojuNumByName ("引导") == 6) {
				if(GetDaojuNumByName ("引导主线") == 2)
				{
					PangbaiAdd ("虽然黄巾军大将程远志已被斩于马下。");
					PangbaiAdd ("但要解救大汉被动防守是不够的。");
					PangbaiAdd ("人公将军张梁在青州作乱，接下来就前往青州平乱吧。");
					PangbaiAdd ("现在可以在出征功能里攻略主线关卡了。");
					PangbaiAdd ("主线关卡里可以挖取宝藏，每个关卡都有暗藏的宝物。");
					PangbaiAdd ("主线章节「英雄首立功」解锁了");
					pangbaishowing = true;
				}else if(GetDaojuNumByName ("引导主线") == 4)
				{
					PangbaiAdd ("青州的叛乱在你英明领导下平定了，但黄巾之乱还在继续");
					PangbaiAdd ("地公将军张宝在曲阳一带传教，下一步就往曲阳进军吧");
					PangbaiAdd ("主线章节「青州破张梁」解锁了");
					pangbaishowing = true;
				}else if(GetDaojuNumByName ("引导主线") == 6)
				{
					PangbaiAdd ("平定了曲阳的叛乱，离剿灭黄巾的目标更近一步了");
					PangbaiAdd ("张角大军围困了冀州，火速赶往冀州救援吧");
					PangbaiAdd ("主线章节「曲阳战张宝」解锁了");
					pangbaishowing = true;
				}else if(GetDaojuNumByName ("引导主线") == 8)
				{
					PangbaiAdd ("冀州黄巾已灭，剩下的黄巾势力已经集中到了广宗");
					PangbaiAdd ("但张角的道法难以匹敌，先按南华的指点去神兽祠获取神兽的力量吧。");
					PangbaiAdd ("主线章节「冀州解围」解锁了");
					pangbaishowing = true;
				}
			}else if (GetDaojuNumByName ("引导") == 7) {
				PangbaiAdd ("你得到了神兽的帮助，觉醒系统开启了。依次点击武将-详细-觉醒可以打开武将的觉醒界面进行觉醒。");
				PangbaiAdd ("觉醒可以解锁新谋略，提升属性值。");
				PangbaiAdd ("要对抗张角，现在的力量恐怕还是不够。");
				PangbaiAdd ("再去上古之地寻求上古诸神的力量吧。");
				PangbaiAdd ("现在可以在出征功能里攻略神兽祠了。");
				if(GetDaojuNumByName ("引导主线") >= 1)
				{
					PangbaiAdd ("主线章节「神兽祠」解锁了");
				}
				pangbaishowing = true;

				ZhujianShow(chuzhengbtn);
				ciyaobtns2.SetActive(true);
				juexingbtn.SetActive(true);
			} else if (GetDaojuNumByName ("引导") == 9) {
				PangbaiAdd ("获得了上古诸神的帮助，击败张角已有十足把握。");
				PangbaiAdd ("前往广宗与黄巾军决战吧。");
				PangbaiAdd ("现在可以在出征功能里攻略上古之地了。");
				if(GetDaojuNumByName ("引导主线") >= 1)
				{
					PangbaiAdd ("主线章节「上古之地」解锁了");
				}
				pangbaishowing = true;
			} else if (GetDaojuNumByName ("引导") == 11) {
				PangbaiAdd ("经历了千辛万苦，终于平定了黄巾之乱。");
				PangbaiAdd ("混乱的大汉迎来了和平");
				PangbaiAdd ("然而这和平并未持续多久，随着董卓的叛变，天下再次动荡起来。");
				PangbaiAdd ("现在可以在出征里攻打驻地和组队了。");
				if(GetDaojuNumByName ("引导主线") >= 1)
				{
					PangbaiAdd ("主线章节「广宗决战」解锁了");
				}
				pangbaishowing = true;
				ciyaobtns2.SetActive(true);
				ciyaobtns3.SetActive(true);
			}
		}
	}

	//检查是否按钮显示
	public void YindaoCheck()
	{
		// Sets button visibility by level. Below level 10 it follows the tutorial step, and steps
		// above 4 show both main groups. daojubtn appears from level 4, four more buttons from 30
		// and gaojiejuexingbtn and weipaibtn from 60. Below 30, qqquntishi is shown only when the
		// "加群提示" count is at least 1; from 30 it is hidden.
		Debug.Log ("check:" + GetDaojuNumByName ("引导"));
		Debug.Log ("战役:" + GetDaojuNumByName ("战役"));
		//10级以下
		if (userziyuan.lv < 10) {
			if (GetDaojuNumByName ("引导") == 1) {
				ciyaobtns.SetActive (false);
				zhuyaobtns.SetActive (false);
			} else if (GetDaojuNumByName ("引导") == 2) {
				ciyaobtns.SetActive (false);
				zhuyaobtns.SetActive (true);
				wujiangbtn.SetActive (false);
				zhaomubtn.SetActive (true);
				chuzhengbtn.SetActive (false);
				zhanyibtn.SetActive (false);
			} else if (GetDaojuNumByName ("引导") == 3) {
				ciyaobtns.SetActive (false);
				zhuyaobtns.SetActive (true);
				wujiangbtn.SetActive (false);
				zhaomubtn.SetActive (true);
				zhanyibtn.SetActive (true);
			} else if (GetDaojuNumByName ("引导") == 4) {
				ciyaobtns.SetActive (false);
				zhuyaobtns.SetActive (true);
				wujiangbtn.SetActive (true);
				zhaomubtn.SetActive (true);
				zhanyibtn.SetActive (true);
			} else {
				ciyaobtns.SetActive (true);
				zhuyaobtns.SetActive (true);
			}
			ciyaobtns2.SetActive(false);
			ciyaobtns3.SetActive(false);
		} else {
			ciyaobtns.SetActive(true);
			zhuyaobtns.SetActive(true);
			ciyaobtns2.SetActive(true);
			ciyaobtns3.SetActive(true);
		}
		
		if (userziyuan.lv < 4) {
			daojubtn.SetActive(false);
		}
		else
		{
			daojubtn.SetActive(true);
		}
		
		if (userziyuan.lv < 30) {
			jianghunfanganAndCelueBtn.SetActive(false);
			jianghunpilianghuishoubtn.SetActive(false);
			lianmengbtn.SetActive(false);
			if(GetDaojuNumByName("加群提示") >= 1)
			{
				qqquntishi.SetActive(true);
			}
			jiangyinfanhunbtn.SetActive(false);
		}
		else
		{
			jianghunfanganAndCelueBtn.SetActive(true);
			jianghunpilianghuishoubtn.SetActive(true);
			lianmengbtn.SetActive(true);
			qqquntishi.SetActive(false);
			jiangyinfanhunbtn.SetActive(true);
		}
		
		if (userziyuan.lv < 60) {
			gaojiejuexingbtn.SetActive(false);
			weipaibtn.SetActive(false);
		}
		else
		{
			gaojiejuexingbtn.SetActive(true);
			weipaibtn.SetActive(true);
		}
		
		
		Debug.Log ("zhangjieindex:" + userziyuan.zhangjieIndex);
		
		
		
	}
	
	public void OpenZhiyekezhiInter()
	{
		zhiyekezhig.SetActive (true);
	}
	
	public void CloseZhiyeKezhiInter()
	{
		zhiyekezhig.SetActive (false);
	}
	
	public void OpenZhiyekezhi2Inter()
	{
		zhiyekezhi2g.SetActive (true);
	}
	
	public void CloseZhiyeKezhi2Inter()
	{
		zhiyekezhi2g.SetActive (false);
	}
	public void GetJiaqunurl()
	{
		SGGameManager._instance.SetAction2000 ("jiaqun", string.Empty);
	}
	
	
	
	/// <summary>
	/// Main-screen data keyed by the integer first field of each '.'-separated record.
	/// InitZhujiemian rebuilds all three dictionaries.
	/// </summary>
	public Dictionary<int,SGDiaAndChoose> zjmdias = new Dictionary<int, SGDiaAndChoose>();
	public Dictionary<int,SGChangjing> zjmcjs = new Dictionary<int, SGChangjing>();

	public SGZhujiemian userzhujiemian;

	public Dictionary<int,SGTask> zjmsgtasks = new Dictionary<int,SGTask>();

	public string yindaostatus = string.Empty;
	public int currentnpcid = -1;
	public List<string> xiandingchuzhan = new List<string>();
	public int sgzxzhandouid = -1;
	public List<SGChangjingBtnPref> currentchangjingbtns = new List<SGChangjingBtnPref>();

	/// <summary>
	/// Order matters: scenes must exist before InitNPC attaches NPCs to them, and EnterChangjing
	/// runs last on the saved posnum.
	/// </summary>
	public void InitZhujiemian()
	{
		zjmcjs.Clear ();
		zjmdias.Clear ();
		zjmsgtasks.Clear ();
		InitDia (userzhujiemian.diainfo);
		InitChangjing (userzhujiemian.cjinfo);
		InitSGTask (userzhujiemian.taskinfo);
		InitNPC ();
		zhuxiandesc.text = userzhujiemian.currenttask.desc;

		if (userzhujiemian.currenttask.id == 6) {
			shichangtanhao.SetActive(true);
		}else{
			shichangtanhao.SetActive(false);
		}
		Debug.Log ("overtiaojian-----" + userzhujiemian.currenttask.overtiaojian);
		// A first '_' field of "14" in overtiaojian shows chuzhengTanhao, just as task id 6 shows
		// shichangtanhao.
		if (userzhujiemian.currenttask.overtiaojian.Split ('_') [0] == "14") {
			chuzhengTanhao.SetActive(true);
		}else{
			chuzhengTanhao.SetActive(false);
		}

		SGZhujiemianManager._instance.EnterChangjing (userzhujiemian.posnum);
	}

	/// <summary>
	/// Partial refresh after a merged update. Only the scenes are rebuilt, then NPCs are reattached
	/// and the current scene re-entered; dialogues and tasks stay as they were.
	/// </summary>
	public void Updatezhujiemian()
	{
		zjmcjs.Clear ();
		InitChangjing (userzhujiemian.cjinfo);
		InitNPC ();
		zhuxiandesc.text = userzhujiemian.currenttask.desc;
		if (userzhujiemian.currenttask.id == 6) {
			shichangtanhao.SetActive(true);
		}else{
			shichangtanhao.SetActive(false);
		}
		Debug.Log ("overtiaojian-----" + userzhujiemian.currenttask.overtiaojian);
		if (userzhujiemian.currenttask.overtiaojian.Split ('_') [0] == "14") {
			chuzhengTanhao.SetActive(true);
		}else{
			chuzhengTanhao.SetActive(false);
		}
		SGZhujiemianManager._instance.EnterChangjing (SGZhujiemianManager._instance.currentcj.id);
	}
	
	
	/// <summary>
	/// Records are '.'-separated and keyed by their first ',' field as an integer. A repeated key
	/// throws from Dictionary.Add, so the dictionary must be cleared before rebuilding.
	/// </summary>
	public void InitDia(string info)
	{
		Debug.Log (info);
		string[] ss1 = info.Split ('.');
		foreach (string s in ss1) {
			string[] ss = s.Split(',');
			zjmdias.Add(int.Parse (ss[0]),new SGDiaAndChoose(s));
		}
	}
	
	public void InitChangjing(string info)
	{
		string[] ss1 = info.Split ('.');
		foreach (string s in ss1) {
			string[] ss = s.Split(',');
			zjmcjs.Add(int.Parse (ss[0]),new SGChangjing(s));
		}

		// A second pass links each scene to its parent by lastchangjingid: 0 marks a top scene,
		// and an unknown id leaves the scene unlinked. It runs after all scenes are added, so
		// parents listed later are still found.
		foreach (SGChangjing s in zjmcjs.Values) {
			if(s.lastchangjingid == 0)
			{
				continue;
			}
			SGChangjing ss = null;
			zjmcjs.TryGetValue(s.lastchangjingid,out ss);
			if(ss != null)
			{
				s.lastchangjing = ss;
				ss.ownchangjings.Add(s);
			}
		}
	}
	
	public void InitSGTask(string info)
	{
		string[] ss1 = info.Split ('.');
		foreach (string s in ss1) {
			string[] ss = s.Split(',');
			zjmsgtasks.Add(int.Parse (ss[0]),new SGTask(s));
		}
	}
	
	/// <summary>
	/// Attaches each NPC to the scene whose key equals its posnum; NPCs for missing scenes are
	/// skipped.
	/// </summary>
	public void InitNPC()
	{
		foreach (SGNPC n in userzhujiemian.npcs) {
			SGChangjing c = null;
			zjmcjs.TryGetValue (n.posnum, out c);
			if (c != null) {
				c.ownnpcs.Add (n);
			}
		}
	}

	/// <summary>
	/// The back button shows its marker only when some NPC has one and none of the current scene
	/// buttons does.
	/// </summary>
	public void CheckTanhao()
	{
		bool iscjhave = false;
		foreach (SGNPC sn in userzhujiemian.npcs) {
			if(sn.HasTanhao())
			{
				iscjhave = true;
				break;
			}
		}

		bool iscjbtnhave = false;
		foreach (SGChangjingBtnPref scb in currentchangjingbtns) {
			if(scb.HasTanhao())
			{
				iscjbtnhave = true;
				break;
			}
		}

		if (!iscjbtnhave && iscjhave) {
			SGZhujiemianManager._instance.backbtn.GetComponent<SGChangjingBtnPref>().tanhao.gameObject.SetActive(true);
		}else{
			SGZhujiemianManager._instance.backbtn.GetComponent<SGChangjingBtnPref>().tanhao.gameObject.SetActive(false);
		}
	}

	public void OpenSGzhujiemian()
	{
		sgzhujiemian.SetActive (true);
		CheckTanhao ();
		zhuyaobtns.SetActive(true);
		ciyaobtns.SetActive(true);
	}
	public void CloseSGzhujiemian()
	{
		sgzhujiemian.SetActive (false);
		zhuyaobtns.SetActive(false);
		ciyaobtns.SetActive(false);
	}

	/// <summary>
	/// Clears the three saved login keys and the server choice, then reloads scene 0.
	/// </summary>
	public void LoginOut()
	{
		PlayerPrefs.SetString ("sanguouuid", string.Empty);
		PlayerPrefs.SetString ("sanguoid", string.Empty);
		PlayerPrefs.SetString ("sanguopsw", string.Empty);
		PlayerPrefs.SetInt ("nowserver", 0);

		Application.LoadLevel (0);
	}

	public void CloseCaijichu()
	{
		caijichu.SetActive (false);
		sgzhujiemian.SetActive (true);
	}

	public GameObject caijichu;

	/// <summary>
	/// Display width in full-width units: digits, spaces and '%' count as half and every other
	/// character as one, rounded up. "ab 12" has 7 halves, so it gives 4.
	/// </summary>
	public static int GetStringLength(string s)
	{
		int length = 0;
		
		int length1 = s.Length;
		int length2 = 0;
		for(int i = 0;i < s.Length;i ++)  
		{  
			if (s [i] >= '0' && s [i] <= '9') {
				length2 ++;
			}
			if (s[i] == ' ' || s[i] == '%') {
				length2 ++;
			}
		}
		
		length1 = 2 * length1 - length2;
		length = length1 / 2;
		if (length1 % 2 != 0) {
			length++;
		}
		
		return length;
	}

	/// <summary>
	/// True if any attack of zs has shiji equal to time.
	/// </summary>
	public static bool HasTheBeidongXiaoguoType (string time,ZhandouSkill zs)
	{
		bool hassametime = false;
		foreach (ZhandouAttack za in zs.attacks) {
			if (za.shiji == time) {
				hassametime = true;
				break;
			}
		}
		
		return hassametime;
	}

	/// <summary>
	/// Returns the first effect of the first attack whose shiji matches time. That attack must have
	/// at least one entry in xiaoguos.
	/// </summary>
	public static string GetTheBeidongXiaoguoType (string time,ZhandouSkill zs)
	{
		bool hassametime = false;
		foreach (ZhandouAttack za in zs.attacks) {
			if (za.shiji == time) {
				hassametime = true;
				return za.xiaoguos[0];
			}
		}
		
		return string.Empty;
		
	}

}
