/*
 * Drives a scrolling tile map and the panels around it. It keeps a map model parsed from delimited
 * strings, lays a 12 by 14 window of that model onto a fixed set of tile managers, and fills
 * labels and grids for node details, a minimap, resources, recruiting, training, tech,
 * achievements and forging. Player actions go out as SGGameManager.SetAction2000 calls with a
 * command name and an argument, often the chosen node's "x,y". The public Init, Update and Open
 * methods take '|', '_', ',' or 'x'-delimited strings and redraw from them. choosenodemanager is
 * the shared selection that most node commands read, so ChooseNode must run before them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Single scene component, reached by other code through _instance once Awake has run.
/// </summary>
public class TaofaManager : MonoBehaviour
{
	public static TaofaManager _instance;

	/// <summary>
	/// Map model with one TaoFaNode per cell, filled by InitMap and searched linearly by
	/// GetNodeByPos.
	/// </summary>
	private List<TaoFaNode> map = new List<TaoFaNode>();

	/// <summary>
	/// Fixed tile managers that show the current window of the map, each addressed by its nodex and
	/// nodey.
	/// </summary>
	public List<TaofanodeManager> nodes = new List<TaofanodeManager>();

	/// <summary>
	/// Player items and counters rebuilt by UpdateZiyuanUI and looked up by name; a missing name
	/// counts as 0 in GetShangluoItemNum.
	/// </summary>
	public List<ShangluoItem> items = new List<ShangluoItem>();

	/// <summary>
	/// Tech entries rebuilt, not merged, by each UpdateLianmengKeji call.
	/// </summary>
	public List<ShangluoItem> lianmengitems = new List<ShangluoItem>();

	public Transform left;

	public Transform right;

	public Transform up;

	public Transform down;

	public GameObject xiangxi;

	public UILabel choosezuobiaoandname;

	public UILabel gongzhanorfangqi;

	public GameObject fxiangxi;

	public UILabel fchoosezuobiaoandname;

	public UILabel fname;

	public TaofanodeManager choosenodemanager;

	public GameObject qingbao;

	public UILabel qingbaoNameAndLevel;

	public UILabel guishu;

	public UILabel lingditype;

	public UILabel ziyuantype;

	public UILabel chanliang;

	public UILabel zhiyechanchu;

	public UILabel zuobiao;

	public UILabel yuanjuntime;

	public UILabel yjtmel;

	public UILabel tuntiannum;

	public GameObject tuntianxuanxiang;

	public GameObject zhujungrid;

	public GameObject zhujunpref;

	public UILabel juewei;

	public UILabel lingdi;

	public UILabel shili;

	public UILabel jin;

	public UILabel yin;

	public UILabel tong;

	public UILabel yinchanliang;

	public UILabel tongchanliang;

	public UILabel jinchanliang;

	public UILabel junliang;

	public float leftx;

	public float rightx;

	public float upy;

	public float downy;

	public float topleftx;

	public ShangluoSmapNode choosesmapnode;

	public GameObject smap;

	public GameObject smapc;

	public GameObject self;

	public GameObject lu;

	public GameObject ld;

	public GameObject rd;

	public GameObject ru;

	public GameObject smapguishupref;

	public List<ShangluoSmapNode> smapnodes = new List<ShangluoSmapNode>();

	/// <summary>
	/// lies1 to lies12 each hold one column of tile managers; CkeckPosChange moves a whole column
	/// based on its first entry.
	/// </summary>
	public List<TaofanodeManager> lies1 = new List<TaofanodeManager>();

	public List<TaofanodeManager> lies2 = new List<TaofanodeManager>();

	public List<TaofanodeManager> lies3 = new List<TaofanodeManager>();

	public List<TaofanodeManager> lies4 = new List<TaofanodeManager>();

	public List<TaofanodeManager> lies5 = new List<TaofanodeManager>();

	public List<TaofanodeManager> lies6 = new List<TaofanodeManager>();

	public List<TaofanodeManager> lies7 = new List<TaofanodeManager>();

	public List<TaofanodeManager> lies8 = new List<TaofanodeManager>();

	public List<TaofanodeManager> lies9 = new List<TaofanodeManager>();

	public List<TaofanodeManager> lies10 = new List<TaofanodeManager>();

	public List<TaofanodeManager> lies11 = new List<TaofanodeManager>();

	public List<TaofanodeManager> lies12 = new List<TaofanodeManager>();

	/// <summary>
	/// Horizontal world distance between neighbouring tiles, measured in Awake.
	/// </summary>
	public float dis = 1f;

	/// <summary>
	/// Minimap markers made by InitSmap, kept so the next opening can destroy them.
	/// </summary>
	public List<GameObject> smapguishus = new List<GameObject>();

	public GameObject main;

	public GameObject ui;

	public GameObject dabenying;

	public GameObject neizheng;

	public GameObject xunlian;

	public GameObject keji;

	public GameObject zhengbing;

	public GameObject achieve;

	public GameObject xunlianpref;

	public GameObject xunlianGrid;

	public UILabel xunlianname;

	public UILabel xunlianxiaoguo;

	public UILabel xunliandangqianxiaoguo;

	public UILabel xunliantongxiaohao;

	public UILabel xunlianzhiye1;

	public UILabel xunlianzhiye2;

	public UILabel xunlianxiaohao1;

	public UILabel xunlianxiaohao2;

	public UILabel xunliantiaojian;

	public GameObject xunliandesc;

	public ShangluoItem choosexunlian;

	public UILabel jianlv;

	public UILabel qianglv;

	public UILabel qilv;

	public UILabel gonglv;

	public UILabel celv;

	public GameObject kejiGrid;

	public UILabel choosekejiname;

	public UILabel kejixiaoguo;

	public UILabel kejitongxiaohao;

	public UILabel kejiyinxiaohao;

	public UILabel kejichengchidianxiaohao;

	public UILabel lianmengtong;

	public UILabel lianmengyin;

	public UILabel zijitong;

	public UILabel zijiyin;

	public UIInput juanxiantong;

	public UIInput juanxianyin;

	public GameObject kejidesc;

	public ShangluoItem choosekeji;

	public UILabel currentjuewei;

	public UILabel nextjuewei;

	public UILabel taskjindu;

	public GameObject achievegrid;

	public GameObject achievepref;

	public UILabel achievequanli1;

	public UILabel achievequanli2;

	public UILabel achievequanli3;

	public UILabel zhengbingbili;

	public UILabel zhengbingneedtime;

	public UILabel zhengbingnum;

	public UILabel restneedtime;

	public UILabel restneednum;

	public UILabel restbili;

	public UILabel zhengbingorcancel;

	public UILabel restorcancel;

	public UILabel tansuonum;

	public UILabel gaojitansuonum;

	public UILabel zhengshuinum;

	public UILabel neizhenggold;

	public GameObject tansuogrid;

	public GameObject tansuopref;

	public GameObject duanzaogrid;

	public GameObject duanzaopref;

	public UILabel duanzaoneedcailiao;

	public UILabel duanzaoneedyinandtong;

	public GameObject gettip;

	public UILabel gettiplabel;

	public GameObject shangluozhandoujilu;

	public GameObject shangluozhandoujiluGrid;

	public GameObject shangluozhandoujilupref;

	public GameObject help;

	/// <summary>
	/// Seconds gathered since the last recruit refresh in Update.
	/// </summary>
	public float zbtimer;

	public int shangluozhengbingnum;

	public int shangluorestnum;

	public bool iszhengbing;

	public bool isresting;

	/// <summary>
	/// Remaining seconds shown by UpdateZhengbing; in this class only UpdateZiyuanUI writes this
	/// and resttime.
	/// </summary>
	public int zhengbingtime;

	public int resttime;

	public int zhengbingbilinum;

	public string fenglu;

	/// <summary>
	/// Forging choice set by UpdateDuanzaocailiao; empty means nothing is chosen, and Duanzao then
	/// shows a tip instead of sending.
	/// </summary>
	public string chooseduanzao = string.Empty;

	/// <summary>
	/// Entries from the third section of UpdateZiyuanUI, shown as rows by UpdateNeizheng.
	/// </summary>
	public List<string> tansuos = new List<string>();

	private void Awake()
	{
		// The instance is set first because the next line measures through _instance.
		_instance = this;
		// Tile managers (0,0) and (1,0) must already be in nodes, or GetNodeManagerByPos returns
		// null and this access throws.
		dis = _instance.GetNodeManagerByPos(1, 0).transform.position.x - _instance.GetNodeManagerByPos(0, 0).transform.position.x;
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Runs every frame so tile columns wrap as soon as the map moves.
		CheckPos();
		if (qingbao.activeInHierarchy)
		{
			// Seconds until the node's beattacktime. Needs choosenodemanager while the panel is
			// shown; e.g. 125 seconds left gives min 2, sec 5 and the text "2:5", since seconds
			// are not padded.
			int lefttime = (int)(choosenodemanager.node.beattacktime - SGManager.GetNowTime()).TotalSeconds;
			if (lefttime > 0)
			{
				// Only isneedyuanjun "1" with time left shows the countdown; "0", any other value,
				// or an expired time hides both labels.
				if (choosenodemanager.node.isneedyuanjun == "0")
				{
					yuanjuntime.gameObject.SetActive(false);
					yjtmel.gameObject.SetActive(false);
				}
				else if (choosenodemanager.node.isneedyuanjun == "1")
				{
					yuanjuntime.gameObject.SetActive(true);
					yjtmel.gameObject.SetActive(true);
					int min = lefttime / 60;
					int sec = lefttime % 60;
					yuanjuntime.text = min + ":" + sec;
				}
				else
				{
					yuanjuntime.gameObject.SetActive(false);
					yjtmel.gameObject.SetActive(false);
				}
			}
			else
			{
				yuanjuntime.gameObject.SetActive(false);
				yjtmel.gameObject.SetActive(false);
			}
		}
		if (zhengbing.activeInHierarchy)
		{
			// zbtimer is reset to 0 rather than reduced by 1, so the leftover fraction is dropped
			// and refreshes come slightly more than a second apart.
			zbtimer += Time.deltaTime;
			if (zbtimer > 1f)
			{
				zbtimer = 0f;
				UpdateZhengbing();
			}
		}
		// Any left-button release closes the reward tip, wherever it lands.
		if (Input.GetMouseButtonUp(0) && gettip.activeInHierarchy)
		{
			gettip.SetActive(false);
		}
	}

	public void RefreshShangluotansuo()
	{
		SGGameManager._instance.SetAction2000("shangluorefresh", string.Empty);
	}

	public void OpenHelp()
	{
		help.SetActive(true);
	}

	public void CloseHelp()
	{
		help.SetActive(false);
	}

	public void Zhengshui()
	{
		SGGameManager._instance.SetAction2000("shangluozhengshui", string.Empty);
	}

	public void Zhengshou()
	{
		// The selected node's map position is sent as "x,y"; choosenodemanager must be set.
		SGGameManager._instance.SetAction2000("shangluozhengshou", choosenodemanager.node.pos.x + "," + choosenodemanager.node.pos.y);
	}

	public void Tuntian()
	{
		SGGameManager._instance.SetAction2000("tuntian", choosenodemanager.node.pos.x + "," + choosenodemanager.node.pos.y);
	}

	public void CloseZhandoujilu()
	{
		shangluozhandoujilu.SetActive(false);
	}

	public void OnClickOpenShangluozhandoujilu()
	{
		SGGameManager._instance.SetAction2000("openshangluozhandoujilu", choosenodemanager.node.pos.x + "," + choosenodemanager.node.pos.y);
	}

	public void OpenShangluoZhandoujilu(string info)
	{
		shangluozhandoujilu.SetActive(true);
		// Old rows are destroyed back to front before new ones are added; Object.Destroy itself is
		// deferred to the end of the frame.
		for (int i = shangluozhandoujiluGrid.transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(shangluozhandoujiluGrid.transform.GetChild(i).gameObject);
		}
		// Records are '_'-separated. Splitting an empty string gives one empty element, so the
		// check below keeps the grid empty instead of building one blank row.
		string[] records = info.Split('_');
		if (info != string.Empty)
		{
			foreach (string backinfo in records)
			{
				GameObject row = NGUITools.AddChild(shangluozhandoujiluGrid, shangluozhandoujilupref);
				YuanzhengZhandoujiluPref pref = row.GetComponent<YuanzhengZhandoujiluPref>();
				pref.UpdateShow(backinfo);
			}
			// Asks NGUI's UIGrid to lay out the rebuilt rows again.
			shangluozhandoujiluGrid.GetComponent<UIGrid>().repositionNow = true;
		}
	}

	public void Duanzao()
	{
		if (chooseduanzao != string.Empty)
		{
			SGGameManager._instance.SetAction2000("shangluoduanzao", chooseduanzao);
		}
		else
		{
			AllSTipManager._intance.Add("选择需要锻造的项目");
		}
	}

	public void Tansuo()
	{
		SGGameManager._instance.SetAction2000("shangluotansuo", "探索");
	}

	public void gaojiTansuo()
	{
		SGGameManager._instance.SetAction2000("shangluotansuo", "高级探索");
	}

	public void OpenTip(string s)
	{
		gettip.SetActive(true);
		gettiplabel.text = s;
		// The colour tier follows the exact item name: the first chain covers materials and
		// blueprints, the second the 兵法书* books. No name appears in both chains, so at most one
		// colour is applied, and an unlisted name leaves the label colour as it was.
		if (s == "精铁" || s == "橡木" || s == "皮革" || s == "兵法点")
		{
			SGManager.ChangeColor(gettiplabel, "R", false);
		}
		else if (s == "玄铁" || s == "乌木" || s == "花纹钢" || s == "精金" || s == "刚玉" || s == "天蚕丝" || s == "兵法点x5")
		{
			SGManager.ChangeColor(gettiplabel, "SR", false);
		}
		else if (s == "青龙偃月刀图纸" || s == "方天画戟图纸" || s == "青缸剑图纸")
		{
			SGManager.ChangeColor(gettiplabel, "SSR", false);
		}
		if (s == "兵法书*突袭" || s == "兵法书*固守" || s == "兵法书*极略" || s == "兵法书*识破" || s == "兵法书*冲锋" || s == "兵法书*压制")
		{
			SGManager.ChangeColor(gettiplabel, "SR", false);
		}
		else if (s == "兵法书*洞察" || s == "兵法书*谨慎" || s == "兵法书*不惑" || s == "兵法书*看破")
		{
			SGManager.ChangeColor(gettiplabel, "SSR", false);
		}
		else if (s == "兵法书*先机" || s == "兵法书*鬼谋" || s == "兵法书*神算" || s == "兵法书*围攻" || s == "兵法书*八阵" || s == "兵法书*破阵" || s == "兵法书*仁德" || s == "兵法书*霸主" || s == "兵法书*英明")
		{
			SGManager.ChangeColor(gettiplabel, "SP", false);
		}
	}

	public void UpdateDuanzaocailiao(string s)
	{
		// The choice is stored even for names not handled below, in which case the cost labels
		// keep their earlier text.
		chooseduanzao = s;
		if (s == "普通武器")
		{
			// Each part reads as needed count then "/" and the owned count from SGManager; the
			// silver and copper cost is fixed text.
			duanzaoneedcailiao.text = "精铁x2/" + SGManager._instance.GetDaojuNumByName("精铁") + " 橡木x2/" + SGManager._instance.GetDaojuNumByName("橡木");
			duanzaoneedyinandtong.text = "银x50000 铜x50000";
		}
		else if (s == "普通防具")
		{
			duanzaoneedcailiao.text = "精铁x2/" + SGManager._instance.GetDaojuNumByName("精铁") + " 皮革x2/" + SGManager._instance.GetDaojuNumByName("皮革");
			duanzaoneedyinandtong.text = "银x50000 铜x50000";
		}
		else if (s == "高级武器")
		{
			duanzaoneedcailiao.text = "玄铁x2/" + SGManager._instance.GetDaojuNumByName("玄铁") + " 乌木x2/" + SGManager._instance.GetDaojuNumByName("乌木") + " 花纹钢x2/" + SGManager._instance.GetDaojuNumByName("花纹钢");
			duanzaoneedyinandtong.text = "银x150000 铜x150000";
		}
		else if (s == "高级防具")
		{
			duanzaoneedcailiao.text = "精金x2/" + SGManager._instance.GetDaojuNumByName("精金") + " 刚玉x2/" + SGManager._instance.GetDaojuNumByName("刚玉") + " 天蚕丝x2/" + SGManager._instance.GetDaojuNumByName("天蚕丝");
			duanzaoneedyinandtong.text = "银x150000 铜x150000";
		}
		else if (s == "方天画戟" || s == "青龙偃月刀" || s == "青缸剑")
		{
			// The three named weapons share one branch, building their blueprint name as the
			// weapon name plus "图纸".
			duanzaoneedcailiao.text = s + "图纸x1/" + SGManager._instance.GetDaojuNumByName(s + "图纸") + " 玄铁x6/" + SGManager._instance.GetDaojuNumByName("玄铁") + " 乌木x6/" + SGManager._instance.GetDaojuNumByName("乌木") + " 花纹钢x6/" + SGManager._instance.GetDaojuNumByName("花纹钢");
			duanzaoneedyinandtong.text = "银x150000 铜x150000";
		}
	}

	public void UpdateNeizheng()
	{
		// Counts come from items; the "/5" and "/3" caps are fixed text, while the first cap is
		// itself an item count.
		tansuonum.text = GetShangluoItemNum("探索次数") + "/" + GetShangluoItemNum("最大探索次数");
		gaojitansuonum.text = GetShangluoItemNum("高级探索次数") + "/5";
		zhengshuinum.text = GetShangluoItemNum("征税次数") + "/3";
		neizhenggold.text = GetShangluoItemNum("金") + string.Empty;
		for (int i = tansuogrid.transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(tansuogrid.transform.GetChild(i).gameObject);
		}
		foreach (string tansuo in tansuos)
		{
			GameObject row = NGUITools.AddChild(tansuogrid, tansuopref);
			ShangluoTansuoShopPref pref = row.GetComponent<ShangluoTansuoShopPref>();
			pref.Init(tansuo);
		}
		tansuogrid.GetComponent<UIGrid>().repositionNow = true;
		// The four base options always show; each named weapon is added only when its blueprint
		// count is above 0.
		List<string> options = new List<string>();
		options.Add("普通武器");
		options.Add("普通防具");
		options.Add("高级武器");
		options.Add("高级防具");
		if (SGManager._instance.GetDaojuNumByName("青龙偃月刀图纸") > 0)
		{
			options.Add("青龙偃月刀");
		}
		if (SGManager._instance.GetDaojuNumByName("方天画戟图纸") > 0)
		{
			options.Add("方天画戟");
		}
		if (SGManager._instance.GetDaojuNumByName("青缸剑图纸") > 0)
		{
			options.Add("青缸剑");
		}
		for (int i = duanzaogrid.transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(duanzaogrid.transform.GetChild(i).gameObject);
		}
		foreach (string option in options)
		{
			GameObject row = NGUITools.AddChild(duanzaogrid, duanzaopref);
			// Each row's first child carries the label, which shows the option name.
			row.transform.GetChild(0).GetComponent<UILabel>().text = option;
		}
		duanzaogrid.GetComponent<UIGrid>().repositionNow = true;
		// Costs stay blank until a pick calls UpdateDuanzaocailiao.
		duanzaoneedcailiao.text = string.Empty;
		duanzaoneedyinandtong.text = string.Empty;
	}

	public void ZhengbingOrCancel()
	{
		// The caption doubles as state: UpdateZhengbing writes "征兵" while not recruiting and "取消"
		// while recruiting, so this picks the start or cancel command from it.
		if (zhengbingorcancel.text == "征兵")
		{
			SGGameManager._instance.SetAction2000("shangluozhengbing", string.Empty);
		}
		else
		{
			SGGameManager._instance.SetAction2000("shangluozhengbingcancel", string.Empty);
		}
	}

	public void RestOrCancel()
	{
		// Same pattern as ZhengbingOrCancel, with "紧急征兵" as the idle caption set by
		// UpdateZhengbing.
		if (restorcancel.text == "紧急征兵")
		{
			SGGameManager._instance.SetAction2000("shangluorest", string.Empty);
		}
		else
		{
			SGGameManager._instance.SetAction2000("shangluorestcancel", string.Empty);
		}
	}

	public void UpdateZhengbing()
	{
		// Seconds are split into minutes and unpadded seconds, e.g. 75 gives "1:15" and 65 gives
		// "1:5".
		int zbmin = zhengbingtime / 60;
		int zbsec = zhengbingtime % 60;
		int restmin = resttime / 60;
		int restsec = resttime % 60;
		zhengbingneedtime.text = zbmin + ":" + zbsec;
		restneedtime.text = restmin + ":" + restsec;
		if (iszhengbing)
		{
			zhengbingorcancel.text = "取消";
		}
		else
		{
			zhengbingorcancel.text = "征兵";
		}
		if (isresting)
		{
			restorcancel.text = "取消";
		}
		else
		{
			restorcancel.text = "紧急征兵";
		}
		zhengbingnum.text = shangluozhengbingnum + string.Empty;
		restneednum.text = shangluorestnum + string.Empty;
		zhengbingbili.text = zhengbingbilinum + "%";
		// The second rate is a quarter of the first by integer division, e.g. 30 gives "7%".
		restbili.text = zhengbingbilinum / 4 + "%";
	}

	public void OnClickZhengbing()
	{
		// Shows this tab, hides the other three and fills it at once rather than waiting for the
		// once-per-second refresh in Update.
		zhengbing.SetActive(true);
		xunlian.SetActive(false);
		neizheng.SetActive(false);
		keji.SetActive(false);
		UpdateZhengbing();
	}

	public void FangqiLingdi()
	{
		SGGameManager._instance.SetAction2000("fangqishangluonode", choosenodemanager.node.pos.x + "," + choosenodemanager.node.pos.y);
	}

	public void CloseAchieve()
	{
		main.SetActive(true);
		ui.SetActive(true);
		achieve.SetActive(false);
	}

	public void OnClickTask()
	{
		SGGameManager._instance.SetAction2000("getshangluoachieve", string.Empty);
	}

	public void OpenAchieve(string info1, string info2)
	{
		main.SetActive(false);
		ui.SetActive(false);
		achieve.SetActive(true);
		// info1 is comma-separated with at least eight fields; the third label shows field 7
		// before field 6, the reverse of how fields 2 and 3 are shown.
		string[] fields = info1.Split(',');
		currentjuewei.text = fields[0];
		nextjuewei.text = fields[1];
		taskjindu.text = fields[2] + "/" + fields[3];
		achievequanli1.text = fields[4];
		achievequanli2.text = fields[5];
		achievequanli3.text = fields[7] + "/" + fields[6];
		for (int i = achievegrid.transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(achievegrid.transform.GetChild(i).gameObject);
		}
		// Each '|'-separated part of info2, even an empty one, becomes an Achieve and one row.
		string[] achinfos = info2.Split('|');
		foreach (string achInfo in achinfos)
		{
			Achieve achieve = new Achieve(achInfo);
			GameObject row = NGUITools.AddChild(achievegrid, achievepref);
			ShangluoAchievePref pref = row.GetComponent<ShangluoAchievePref>();
			pref.UpdateShow(achieve);
		}
		achievegrid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void Juanzengtong()
	{
		// Sends the raw text of the input box; no number check is made here.
		SGGameManager._instance.SetAction2000("juanxiantong", juanxiantong.value);
	}

	public void Juanzengyin()
	{
		SGGameManager._instance.SetAction2000("juanxianyin", juanxianyin.value);
	}

	public void KejiLvup()
	{
		// Needs choosekeji, set by UpdateShowShangluoKejiDesc.
		SGGameManager._instance.SetAction2000("shangluokejilvup", choosekeji.name);
	}

	public void OnClickKeji()
	{
		SGGameManager._instance.SetAction2000("getlianmengkeji", string.Empty);
	}

	public void Openkeji(string info)
	{
		xunlian.SetActive(false);
		neizheng.SetActive(false);
		keji.SetActive(true);
		zhengbing.SetActive(false);
		UpdateLianmengKeji(info);
	}

	public void UpdateLianmengKeji(string info)
	{
		string[] entries = info.Split('_');
		// The list is cleared and rebuilt from the '_'-separated entries, so entries absent from
		// info do not survive.
		lianmengitems.Clear();
		foreach (string item in entries)
		{
			ShangluoItem shangluoItem = new ShangluoItem(item);
			lianmengitems.Add(shangluoItem);
		}
		// The detail panel is hidden because choosekeji still points at an object from the
		// replaced list until a new row is picked.
		kejidesc.SetActive(false);
		UpdateKeji();
	}

	public void UpdateShowShangluoKejiDesc(ShangluoItem item)
	{
		choosekeji = item;
		kejidesc.SetActive(true);
		// desc is split on capital 'X' into one block per level, and each block on lowercase 'x'
		// into fields. The block shown is the next level's, blocks[num], or at max level the last
		// one, blocks[num - 1]; e.g. with nummax 3, num 1 shows blocks[1] and num 3 shows
		// blocks[2]. The first assignment is always replaced.
		string[] blocks = item.desc.Split('X');
		string[] fields = blocks[0].Split('x');
		if (item.num == item.nummax)
		{
			fields = blocks[item.num - 1].Split('x');
		}
		else
		{
			fields = blocks[item.num].Split('x');
		}
		choosekejiname.text = item.name;
		kejixiaoguo.text = fields[0];
		// Costs read as needed over owned, with owned counts of the named items from SGManager.
		kejitongxiaohao.text = fields[1] + "/" + SGManager._instance.GetDaojuNumByName("将魄");
		kejiyinxiaohao.text = fields[2] + "/" + SGManager._instance.GetDaojuNumByName("王魄");
		kejichengchidianxiaohao.text = fields[3] + "/" + SGManager._instance.GetDaojuNumByName("科技点");
	}

	public void UpdateKeji()
	{
		for (int i = kejiGrid.transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(kejiGrid.transform.GetChild(i).gameObject);
		}
		foreach (ShangluoItem lianmengitem in lianmengitems)
		{
			if (lianmengitem.type == "keji")
			{
				// Tech rows reuse the training row prefab and its UpdateShow.
				GameObject row = NGUITools.AddChild(kejiGrid, xunlianpref);
				ShangluoXunlianPref pref = row.GetComponent<ShangluoXunlianPref>();
				pref.UpdateShow(lianmengitem);
			}
		}
		kejiGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Returns 0 when the name is absent, so a missing entry looks the same as a count of 0.
	/// </summary>
	public int GetLianmengItemNum(string kjname)
	{
		foreach (ShangluoItem lianmengitem in lianmengitems)
		{
			if (lianmengitem.name == kjname)
			{
				return lianmengitem.num;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the first entry with that name, or null if none.
	/// </summary>
	public ShangluoItem GetLianmengItem(string n)
	{
		foreach (ShangluoItem lianmengitem in lianmengitems)
		{
			if (lianmengitem.name == n)
			{
				return lianmengitem;
			}
		}
		return null;
	}

	public void XunlianLvup()
	{
		// Needs choosexunlian, set by UpdateShowShangluoXunlianDesc.
		SGGameManager._instance.SetAction2000("shangluoxunlianlvup", choosexunlian.name);
	}

	public void EnterDabenying()
	{
		// Hides the main map and UI while the camp is open and starts on the neizheng tab;
		// CloseDabenying restores them.
		main.SetActive(false);
		ui.SetActive(false);
		dabenying.SetActive(true);
		neizheng.SetActive(true);
		xunlian.SetActive(false);
		keji.SetActive(false);
		zhengbing.SetActive(false);
		UpdateNeizheng();
	}

	public void CloseDabenying()
	{
		main.SetActive(true);
		ui.SetActive(true);
		dabenying.SetActive(false);
	}

	public void OnClickXunlian()
	{
		neizheng.SetActive(false);
		xunlian.SetActive(true);
		keji.SetActive(false);
		zhengbing.SetActive(false);
		UpdateXunlian();
		// The detail panel stays hidden until a row is picked and UpdateShowShangluoXunlianDesc
		// runs.
		xunliandesc.SetActive(false);
	}

	public void UpdateShowShangluoXunlianDesc(ShangluoItem item)
	{
		choosexunlian = item;
		xunliandesc.SetActive(true);
		string[] blocks = item.desc.Split('X');
		string[] fields = blocks[0].Split('x');
		if (item.num == item.nummax)
		{
			fields = blocks[item.num - 1].Split('x');
		}
		else
		{
			fields = blocks[item.num].Split('x');
		}
		// current is the effect of the level already reached: "无" at level 0, else field 0 of
		// blocks[num - 1]; e.g. num 2 reads blocks[1]. The first assignment is always replaced.
		string current = blocks[0].Split('x')[0];
		current = ((item.num != 0) ? blocks[item.num - 1].Split('x')[0] : "无");
		// bingfa blocks hold the effect, then two pairs of item name and cost. Other blocks hold
		// the effect, a condition and a copper cost, then two such pairs, where an empty second
		// name hides its cost.
		if (item.type == "bingfa")
		{
			xunlianname.text = item.name + " lv." + item.num;
			xunliandangqianxiaoguo.text = current;
			xunlianxiaoguo.text = fields[0];
			xunliantiaojian.text = string.Empty;
			xunliantongxiaohao.text = string.Empty;
			xunlianzhiye1.text = fields[1];
			xunlianxiaohao1.text = fields[2] + "/" + GetShangluoItemNum(fields[1]);
			xunlianzhiye2.text = fields[3];
			xunlianxiaohao2.text = fields[4] + "/" + GetShangluoItemNum(fields[3]);
			// At max level the next effect shows "无" and each cost shows "-" with the owned count,
			// since no further level exists.
			if (item.num == item.nummax)
			{
				xunlianxiaoguo.text = "无";
				xunliantiaojian.text = string.Empty;
				xunliantongxiaohao.text = string.Empty;
				xunlianzhiye1.text = fields[1];
				xunlianxiaohao1.text = "-/" + GetShangluoItemNum(fields[1]);
				xunlianzhiye2.text = fields[3];
				xunlianxiaohao2.text = "-/" + GetShangluoItemNum(fields[3]);
			}
		}
		else
		{
			xunlianname.text = item.name + " lv." + item.num;
			xunliandangqianxiaoguo.text = current;
			xunlianxiaoguo.text = fields[0];
			xunliantiaojian.text = fields[1];
			xunliantongxiaohao.text = fields[2] + "/" + GetShangluoItemNum("铜");
			xunlianzhiye1.text = fields[3];
			xunlianxiaohao1.text = fields[4] + "/" + GetShangluoItemNum(fields[3]);
			xunlianzhiye2.text = fields[5];
			xunlianxiaohao2.text = ((fields[5] == string.Empty) ? string.Empty : (fields[6] + "/" + GetShangluoItemNum(fields[5])));
			if (item.num == item.nummax)
			{
				xunlianxiaoguo.text = "无";
				xunliantiaojian.text = fields[1];
				xunliantongxiaohao.text = "-/" + GetShangluoItemNum("铜");
				xunlianzhiye1.text = fields[3];
				xunlianxiaohao1.text = "-/" + GetShangluoItemNum(fields[3]);
				xunlianzhiye2.text = fields[5];
				xunlianxiaohao2.text = ((fields[5] == string.Empty) ? string.Empty : ("-/" + GetShangluoItemNum(fields[5])));
			}
		}
	}

	public void UpdateXunlian()
	{
		for (int i = xunlianGrid.transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(xunlianGrid.transform.GetChild(i).gameObject);
		}
		foreach (ShangluoItem item in items)
		{
			// Both keji and bingfa entries from items are listed here; UpdateKeji lists keji
			// entries from lianmengitems instead.
			if (item.type == "keji" || item.type == "bingfa")
			{
				GameObject row = NGUITools.AddChild(xunlianGrid, xunlianpref);
				ShangluoXunlianPref pref = row.GetComponent<ShangluoXunlianPref>();
				pref.UpdateShow(item);
			}
		}
		xunlianGrid.GetComponent<UIGrid>().repositionNow = true;
		// Five level counts from items, 0 for any that are missing.
		qianglv.text = GetShangluoItemNum("枪职等级") + string.Empty;
		jianlv.text = GetShangluoItemNum("剑职等级") + string.Empty;
		qilv.text = GetShangluoItemNum("骑职等级") + string.Empty;
		gonglv.text = GetShangluoItemNum("弓职等级") + string.Empty;
		celv.text = GetShangluoItemNum("策职等级") + string.Empty;
	}

	public void OnClickNeizheng()
	{
		keji.SetActive(false);
		neizheng.SetActive(true);
		xunlian.SetActive(false);
		zhengbing.SetActive(false);
		UpdateNeizheng();
	}

	public void InitSmap(string info)
	{
		// A selected tile is unhighlighted and its detail panels closed, but choosenodemanager
		// itself stays set.
		if (choosenodemanager != null)
		{
			choosenodemanager.chooseframe.SetActive(false);
			choosenodemanager.UpdateShow(choosenodemanager.node);
			xiangxi.SetActive(false);
			fxiangxi.SetActive(false);
		}
		smap.SetActive(true);
		// The minimap maps coordinates 0 to 100 linearly between corner markers: x scales the
		// lu-to-ru width and y the lu-to-ld height, e.g. centerx 50 puts self halfway across.
		string centerNodePos = GetCenterNodePos();
		int centerx = int.Parse(centerNodePos.Split(',')[0]);
		int centery = int.Parse(centerNodePos.Split(',')[1]);
		self.transform.position = lu.transform.position + new Vector3((ru.transform.position.x - lu.transform.position.x) * centerx / 100f, (ld.transform.position.y - lu.transform.position.y) * centery / 100f, 0f);
		// Markers from the previous opening are destroyed before new ones are built. The list
		// is then cleared, so it only holds the markers of this opening.
		for (int i = smapguishus.Count - 1; i >= 0; i--)
		{
			Object.Destroy(smapguishus[i].gameObject);
		}
		smapguishus.Clear();
		// Each '|' entry is "x_y_kind", placed like self; kind "s" is green, "k" yellow, any other
		// cyan.
		string[] entries = info.Split('|');
		foreach (string entry in entries)
		{
			string[] fields = entry.Split('_');
			int x = int.Parse(fields[0]);
			int y = int.Parse(fields[1]);
			string kind = fields[2];
			GameObject marker = NGUITools.AddChild(smapc, smapguishupref);
			marker.transform.position = lu.transform.position + new Vector3((ru.transform.position.x - lu.transform.position.x) * x / 100f, (ld.transform.position.y - lu.transform.position.y) * y / 100f, 0f);
			smapguishus.Add(marker);
			if (kind == "s")
			{
				marker.GetComponent<UISprite>().color = new Color(0.01f, 1f, 0f);
			}
			else if (kind == "k")
			{
				marker.GetComponent<UISprite>().color = new Color(1f, 1f, 0f);
			}
			else
			{
				marker.GetComponent<UISprite>().color = new Color(0.01f, 1f, 1f);
			}
		}
	}

	public void OpenSmap()
	{
		SGGameManager._instance.SetAction2000("opensmap", string.Empty);
	}

	public void CloseSmap()
	{
		smap.SetActive(false);
	}

	public void Qianwang()
	{
		// A minimap node must be picked first; otherwise a tip is shown and the view does not
		// move.
		if (choosesmapnode == null)
		{
			AllSTipManager._intance.Add("先点击想要前往的地点");
			return;
		}
		smap.SetActive(false);
		// If tile row 1 sits left of row 0 in world space, SetCenter gets isright, which chooses
		// the other y parity; InitMap and Qianwang2 use the same test.
		if (GetNodeManagerByPos(0, 1).transform.position.x < GetNodeManagerByPos(0, 0).transform.position.x)
		{
			SetCenter(choosesmapnode.x, choosesmapnode.y, true);
		}
		else
		{
			SetCenter(choosesmapnode.x, choosesmapnode.y);
		}
	}

	public void Qianwang2(string zuobiao)
	{
		// zuobiao is "x,y", and both parts must parse as integers.
		string[] parts = zuobiao.Split(',');
		int x = int.Parse(parts[0]);
		int y = int.Parse(parts[1]);
		if (GetNodeManagerByPos(0, 1).transform.position.x < GetNodeManagerByPos(0, 0).transform.position.x)
		{
			SetCenter(x, y, true);
		}
		else
		{
			SetCenter(x, y);
		}
	}

	public void CheckPos()
	{
		// Each of the twelve column lists is checked in turn, then each tile in nodes checks its
		// vertical position.
		CkeckPosChange(lies1);
		CkeckPosChange(lies2);
		CkeckPosChange(lies3);
		CkeckPosChange(lies4);
		CkeckPosChange(lies5);
		CkeckPosChange(lies6);
		CkeckPosChange(lies7);
		CkeckPosChange(lies8);
		CkeckPosChange(lies9);
		CkeckPosChange(lies10);
		CkeckPosChange(lies11);
		CkeckPosChange(lies12);
		foreach (TaofanodeManager node in nodes)
		{
			node.CheckPosY();
		}
	}

	public void CkeckPosChange(List<TaofanodeManager> list)
	{
		// Only the first tile decides for the column: "r" shifts every tile right, "l" every tile
		// left, any other answer leaves the column as is. An empty list throws here.
		string shift = list[0].CheckPosIsNeedChange();
		if (shift == "r")
		{
			foreach (TaofanodeManager node in list)
			{
				node.RifhtChange();
			}
		}
		else
		{
			if (!(shift == "l"))
			{
				return;
			}
			foreach (TaofanodeManager node in list)
			{
				node.LeftChange();
			}
		}
	}

	/// <summary>
	/// Linear search returning the first match's count, or 0 if none.
	/// </summary>
	public int GetShangluoItemNum(string n)
	{
		foreach (ShangluoItem item in items)
		{
			if (item.name == n)
			{
				return item.num;
			}
		}
		return 0;
	}

	public ShangluoItem GetShangluoItem(string n)
	{
		foreach (ShangluoItem item in items)
		{
			if (item.name == n)
			{
				return item;
			}
		}
		return null;
	}

	public void CloseNodeQingbao()
	{
		// Hiding the panel keeps Update from reading choosenodemanager once it is cleared below.
		qingbao.SetActive(false);
		if (choosenodemanager != null)
		{
			choosenodemanager.UpdateShow(choosenodemanager.node);
			choosenodemanager = null;
		}
	}

	public void UpdateZiyuanUI(string info)
	{
		Debug.Log(info);
		// Sections split on '|': section 0 holds at least 14 '_' fields of counts, flags and
		// times, section 1 the items, section 2 the tansuo entries. A flag is true only for "1".
		string[] sections = info.Split('|');
		string[] fields = sections[0].Split('_');
		juewei.text = fields[0];
		lingdi.text = fields[1] + "/" + fields[2];
		shili.text = fields[3];
		junliang.text = fields[4] + "/" + fields[5];
		shangluozhengbingnum = int.Parse(fields[6]);
		shangluorestnum = int.Parse(fields[7]);
		iszhengbing = ((fields[8] == "1") ? true : false);
		isresting = ((fields[9] == "1") ? true : false);
		zhengbingtime = int.Parse(fields[10]);
		resttime = int.Parse(fields[11]);
		zhengbingbilinum = int.Parse(fields[12]);
		fenglu = fields[13];
		string[] iteminfos = sections[1].Split('_');
		string[] tansuoinfos = sections[2].Split('_');
		items.Clear();
		foreach (string iteminfo in iteminfos)
		{
			items.Add(new ShangluoItem(iteminfo));
		}
		tansuos.Clear();
		// An empty third section leaves tansuos empty, since splitting it would give one blank
		// entry.
		if (sections[2] != string.Empty)
		{
			foreach (string tansuo in tansuoinfos)
			{
				tansuos.Add(tansuo);
			}
		}
		// Totals read the freshly rebuilt items, so they must follow the rebuild; a missing item
		// shows 0.
		jin.text = GetShangluoItemNum("金") + string.Empty;
		yin.text = GetShangluoItemNum("银") + string.Empty;
		tong.text = GetShangluoItemNum("铜") + string.Empty;
		yinchanliang.text = "+" + GetShangluoItemNum("银产量") + string.Empty;
		tongchanliang.text = "+" + GetShangluoItemNum("铜产量") + string.Empty;
		// This rate shows fenglu as received, not an item count.
		jinchanliang.text = "+" + fenglu;
	}

	public void InitNodeQingbao(string info)
	{
		fxiangxi.SetActive(false);
		xiangxi.SetActive(false);
		// Updatenode refreshes the chosen node's data in place, so choosenodemanager must be set,
		// normally by ChooseNode.
		choosenodemanager.node.Updatenode(info);
		TaoFaNode node = choosenodemanager.node;
		qingbao.SetActive(true);
		qingbaoNameAndLevel.text = node.name + " Lv." + node.lv;
		guishu.text = node.guishu;
		lingditype.text = node.type;
		ziyuantype.text = node.ziyuantype;
		chanliang.text = node.chanliang + "/小时";
		zhiyechanchu.text = node.zhiyechanchu + ":" + node.zhiyechanliang + "/小时";
		zuobiao.text = "(" + node.pos.x + "," + node.pos.y + ")";
		// Only a "普通领地" node whose resource is "铜" shows the tuntian option and its count.
		if (node.type == "普通领地" && node.ziyuantype == "铜")
		{
			tuntianxuanxiang.SetActive(true);
			tuntiannum.text = GetShangluoItemNum("屯田次数") + string.Empty;
		}
		else
		{
			tuntianxuanxiang.SetActive(false);
		}
		// The garrison grid is rebuilt with one row per entry in node.enemys.
		for (int i = zhujungrid.transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(zhujungrid.transform.GetChild(i).gameObject);
		}
		foreach (string enemy in node.enemys)
		{
			GameObject row = NGUITools.AddChild(zhujungrid, zhujunpref);
			TaofaZhujunPref pref = row.GetComponent<TaofaZhujunPref>();
			pref.UpdateShow(enemy);
		}
		zhujungrid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void UpdateNodeQingbao(string info)
	{
		Debug.Log(info);
		fxiangxi.SetActive(false);
		xiangxi.SetActive(false);
		choosenodemanager.node.Updatenode(info);
		TaoFaNode node = choosenodemanager.node;
		qingbao.SetActive(true);
		qingbaoNameAndLevel.text = node.name + " Lv." + node.lv;
		guishu.text = node.guishu;
		lingditype.text = node.type;
		ziyuantype.text = node.ziyuantype;
		chanliang.text = node.chanliang + "/小时";
		zhiyechanchu.text = node.zhiyechanchu + ":" + node.zhiyechanliang + "/小时";
		zuobiao.text = "(" + node.pos.x + "," + node.pos.y + ")";
		if (node.type == "普通领地" && node.ziyuantype == "铜")
		{
			tuntianxuanxiang.SetActive(true);
			tuntiannum.text = GetShangluoItemNum("屯田次数") + string.Empty;
		}
		else
		{
			tuntianxuanxiang.SetActive(false);
		}
		// Rows are reused, not rebuilt: the grid must already hold one row per entry in
		// node.enemys, as InitNodeQingbao leaves it, and each row is refreshed in place.
		for (int i = 0; i < zhujungrid.transform.childCount; i++)
		{
			zhujungrid.transform.GetChild(i).GetComponent<TaofaZhujunPref>().UpdateShow(node.enemys[i]);
		}
	}

	/// <summary>
	/// The tile at (5, 5) is the window centre: SetCenter starts the window at x - 5, y - 5, so map
	/// cell (x, y) lands there. Returns "0,0" if no such tile exists.
	/// </summary>
	public string GetCenterNodePos()
	{
		foreach (TaofanodeManager node in nodes)
		{
			if (node.nodex == 5 && node.nodey == 5)
			{
				return node.node.pos.x + "," + node.node.pos.y;
			}
		}
		return "0,0";
	}

	public void ChooseNode(TaofanodeManager tanm)
	{
		// A node owned by anyone other than the name from GetWujiangByWjId("45") opens the panel
		// fxiangxi; an unowned node, or one owned by that name, opens xiangxi.
		if (tanm.node.guishu != string.Empty && tanm.node.guishu != SGManager._instance.GetWujiangByWjId("45").name)
		{
			if (choosenodemanager != null)
			{
				// The old selection's frame is hidden and its look refreshed before the new tile
				// replaces it.
				choosenodemanager.chooseframe.SetActive(false);
				choosenodemanager.UpdateShow(choosenodemanager.node);
			}
			xiangxi.SetActive(false);
			fxiangxi.SetActive(true);
			choosenodemanager = tanm;
			fchoosezuobiaoandname.text = choosenodemanager.node.name + "(" + choosenodemanager.node.pos.x + "," + choosenodemanager.node.pos.y + ")";
			fname.text = tanm.node.guishu;
		}
		else
		{
			if (choosenodemanager != null)
			{
				choosenodemanager.chooseframe.SetActive(false);
				choosenodemanager.UpdateShow(choosenodemanager.node);
			}
			choosenodemanager = tanm;
			// An owned node with issendjiangli "0" sends Zhengshou once, then the flag is set to
			// "1" locally so later clicks do not send again. Zhengshou reads choosenodemanager,
			// which is why it is assigned first.
			if (tanm.node.issendjiangli == "0" && tanm.node.guishu != string.Empty)
			{
				Zhengshou();
				tanm.node.issendjiangli = "1";
			}
			xiangxi.SetActive(true);
			fxiangxi.SetActive(false);
			choosezuobiaoandname.text = choosenodemanager.node.name + "(" + choosenodemanager.node.pos.x + "," + choosenodemanager.node.pos.y + ")";
			// The caption decides what GongzhanOrFangqi does: "放弃" leads to FangqiLingdi, "攻占" to
			// the attack request.
			if (choosenodemanager.node.guishu != string.Empty)
			{
				gongzhanorfangqi.text = "放弃";
			}
			else
			{
				gongzhanorfangqi.text = "攻占";
			}
		}
	}

	public void QuanliGongzhan()
	{
		// Target and flag are stored on SGManager before the request is sent; this method sets the
		// flag true, while Gongzhan and the attack branch of GongzhanOrFangqi set it false.
		SGManager._instance.targetid = choosenodemanager.node.pos.x + "," + choosenodemanager.node.pos.y;
		SGManager._instance.yuanzhengisquanli = true;
		SGGameManager._instance.SetAction2000("getshangluowjhp", string.Empty);
	}

	public void Gongzhan()
	{
		SGManager._instance.targetid = choosenodemanager.node.pos.x + "," + choosenodemanager.node.pos.y;
		SGManager._instance.yuanzhengisquanli = false;
		SGGameManager._instance.SetAction2000("getshangluowjhp", string.Empty);
	}

	public void GongzhanOrFangqi()
	{
		if (gongzhanorfangqi.text == "攻占")
		{
			SGManager._instance.targetid = choosenodemanager.node.pos.x + "," + choosenodemanager.node.pos.y;
			SGManager._instance.yuanzhengisquanli = false;
			SGGameManager._instance.SetAction2000("getshangluowjhp", string.Empty);
		}
		else
		{
			FangqiLingdi();
		}
	}

	public void Qingbao()
	{
		SGGameManager._instance.SetAction2000("getshangluonodeqingbao", choosenodemanager.node.pos.x + "," + choosenodemanager.node.pos.y);
	}

	public void InitMap(string info)
	{
		// parts[0] is skipped, parts[1] is the centre "x,y" and each later part becomes one
		// TaoFaNode. The map is cleared first, so it holds only this call's nodes.
		map.Clear();
		string[] parts = info.Split('|');
		for (int i = 2; i < parts.Length; i++)
		{
			TaoFaNode item = new TaoFaNode(parts[i]);
			map.Add(item);
		}
		if (GetNodeManagerByPos(0, 1).transform.position.x < GetNodeManagerByPos(0, 0).transform.position.x)
		{
			SetCenter(int.Parse(parts[1].Split(',')[0]), int.Parse(parts[1].Split(',')[1]), true);
		}
		else
		{
			SetCenter(int.Parse(parts[1].Split(',')[0]), int.Parse(parts[1].Split(',')[1]));
		}
	}

	public void UpdateMap(string info)
	{
		// Same layout as InitMap, but only guishu and isfight are copied into existing nodes. Each
		// position must already be in the map, or node is null and the assignment throws; a node
		// outside the shown window has no manager, so only the model changes.
		string[] parts = info.Split('|');
		for (int i = 2; i < parts.Length; i++)
		{
			TaoFaNode newnode = new TaoFaNode(parts[i]);
			TaoFaNode node = GetNodeByPos((int)newnode.pos.x, (int)newnode.pos.y);
			node.guishu = newnode.guishu;
			node.isfight = newnode.isfight;
			TaofanodeManager manager = GetNodeMByNode(node);
			if (manager != null)
			{
				manager.UpdateShow(node);
			}
		}
	}

	public TaofanodeManager GetNodeMByNode(TaoFaNode nd)
	{
		foreach (TaofanodeManager node in nodes)
		{
			// Compares with == against the node each tile was last given.
			if (node.node == nd)
			{
				return node;
			}
		}
		return null;
	}

	public TaoFaNode GetNodeByPos(int x, int y)
	{
		foreach (TaoFaNode item in map)
		{
			// Positions are cast to int before comparing, and the first match wins.
			if ((int)item.pos.x == x && (int)item.pos.y == y)
			{
				return item;
			}
		}
		return null;
	}

	public TaofanodeManager GetNodeManagerByPos(int x, int y)
	{
		foreach (TaofanodeManager node in nodes)
		{
			if (node.nodex == x && node.nodey == y)
			{
				return node;
			}
		}
		return null;
	}

	public void SetCenter(int x, int y, bool isright = false)
	{
		Debug.Log(x);
		Debug.Log(y);
		// The centre is clamped to 6..91 on both axes, then y's parity is set by lowering it by
		// one if needed: isright makes y even, otherwise odd. E.g. (3, 50) without isright becomes
		// (6, 49), and the window starts at (1, 44).
		if (x < 6)
		{
			x = 6;
		}
		if (x > 91)
		{
			x = 91;
		}
		if (y < 6)
		{
			y = 6;
		}
		if (y > 91)
		{
			y = 91;
		}
		if (isright)
		{
			if (y % 2 == 1)
			{
				y--;
			}
		}
		else if (y % 2 == 0)
		{
			y--;
		}
		Debug.Log(x);
		Debug.Log(y);
		int startx = x - 5;
		int starty = y - 5;
		// Fills the 12 by 14 tile grid: tile (i, j) shows map cell (startx + i, starty + j). After
		// clamping, cells span 1 to 97 on x and 0 to 99 on y; a cell missing from the map passes
		// null to UpdateShow.
		for (int i = 0; i < 12; i++)
		{
			for (int j = 0; j < 14; j++)
			{
				TaofanodeManager manager = GetNodeManagerByPos(i, j);
				if (manager != null)
				{
					manager.UpdateShow(GetNodeByPos(startx + i, starty + j));
				}
				else
				{
					Debug.Log("null");
				}
			}
		}
	}
}
