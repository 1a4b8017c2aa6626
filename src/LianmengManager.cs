/*
 * Drives the alliance screens: creating or joining an alliance, the alliance home page, stronghold
 * defence setup, choosing and attacking an enemy stronghold or boss, and three timed side modes
 * with maps, contribution rankings, battle logs and reward chests. Button handlers mostly send an
 * action name and an argument through SGGameManager._instance.SetAction2000. The methods that take
 * a string split delimited text into labels and into rows built from prefabs under NGUI grids.
 * Update polls the open mode every five seconds and ticks the attack countdown. Panels are
 * switched by toggling GameObjects, and many handlers refuse to act while an overlay panel is
 * open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class LianmengManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so other scripts reach the one scene instance through this static; it is null
	/// until Awake has run.
	/// </summary>
	public static LianmengManager _instance;

	public GameObject nolianmeng;
	public GameObject buildlianmeng;

	public GameObject lianmengmain;
	public GameObject lianmengzhuye;
	public GameObject lianmengjudian;
	public GameObject lianmengjudianshezhi;
	public GameObject lianmengchooseenemy;
	public GameObject lianmenggongdajudian;
	public GameObject baguazhen;
	public GameObject yuanzheng;
	public GameObject yuanzhengmap;
	public GameObject yuanzhengshop;
	public GameObject taofa;

	public GameObject lianmengGrid;
	public GameObject lianmengPref;

	public UIInput newlianmengname;
	public UILabel level;
	public UILabel lianmenggongxun;
	public UILabel lianmengmembernum;
	public UILabel lianmengzijin;
	public UILabel personzonggongxian;
	public UILabel personshangzhougongxian;
	public UILabel persongongxun;

	public GameObject memberGrid;
	public GameObject memberpref;

	public Lianmeng lianmeng;
	public UILabel chengchilevel;
	public UILabel fangshoushixian;
	public UILabel shiqi;
	public GameObject xianfenglistGrid;
	public GameObject xianfenglistpref;
	public UILabel zhushuailvandname;
	public UILabel zhushuaistar;
	public UILabel zhushuaizhenrong1;
	public UILabel zhushuaizhenrong2;
	public GameObject requestGrid;
	public GameObject requestpref;
	public GameObject requestinter;
	public GameObject zhudiGrid;
	public GameObject zhudiPref;

	/// <summary>
	/// Defence slot objects. UpdateshowJudianShezhi uses indices 0–4 for the first defence list and
	/// 5–9 for the second, so at least ten entries are needed. Shoubei walks all of them in list
	/// order.
	/// </summary>
	public List<GameObject> chuzhanlist=new List<GameObject>();

	public GameObject mengzhuzhudi;

	public GameObject enemylianmengGrid;
	public GameObject enemylianmengpref;



	public UILabel djzhushuailvandname;
	public UILabel djzhushuaistar;
	public UILabel djzhushuaizhenrong1;
	public UILabel djzhushuaizhenrong2;

	public UILabel minute;
	public UILabel second;

	/// <summary>
	/// Seconds left at the moment sydttime was stamped. Update subtracts the elapsed wall-clock
	/// time from this value instead of counting it down, so dropped frames do not make the display
	/// drift.
	/// </summary>
	public int shengyusecond;
	/// <summary>
	/// Collects frame time so the countdown labels are rewritten roughly once per second instead of
	/// every frame.
	/// </summary>
	public float sytimer;

	void Awake () {
		_instance=this;
	}

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Base time for the attack countdown. UpdateGongdaJudian restamps it each time a new
	/// shengyusecond arrives.
	/// </summary>
	public DateTime sydttime=DateTime.Now;
	public DateTime yuanzhengsttime=DateTime.Now;

	// Update is called once per frame
	void Update () {
		// The countdown only runs while the attack panel is in the hierarchy and there is
		// remaining time to show.
		if (shengyusecond > 0 && lianmenggongdajudian.activeInHierarchy)
		{
			sytimer+=Time.deltaTime;
			if (sytimer>1.0f)
			{
				sytimer=0;
				// Elapsed seconds come from the clock, not from sytimer. For example,
				// shengyusecond 300 with 75 seconds since sydttime gives 225, shown as minute 3
				// and second 45.
				int secondint=shengyusecond-(int)(System.DateTime.Now-sydttime).TotalSeconds;
				int m1 =secondint/ 60;
				int s1 = secondint%60;
				minute.text=m1+"";
				second.text=s1+"";
			}
		}

		// One-shot follow-up. Once the flag is set and the attack panel is open, about a second
		// later the flag is cleared and Gongdajudianing sends its action once. The code here only
		// ever clears the flag, so another request needs it set again.
		if (issenggdzding && lianmenggongdajudian.activeInHierarchy)
		{
			gongdazhudiingtimer+=Time.deltaTime;
			if (gongdazhudiingtimer>1.0f)
			{
				issenggdzding=false;
				gongdazhudiingtimer=0;
				Gongdajudianing();
			}
		}

		// baguaTimer is shared by this block and the next two. Each open mode adds frame time to
		// it and resets it when it fires, so a refresh action goes out after about five
		// accumulated seconds.
		if (baguazhen.activeInHierarchy)
		{
			baguaTimer+=Time.deltaTime;
			if (baguaTimer>=5)
			{
				baguaTimer=0;
				SGGameManager._instance.SetAction2000("updatebaguazhen","");
			}
		}

		if (yuanzheng.activeInHierarchy)
		{
			baguaTimer+=Time.deltaTime;
			if (baguaTimer>=5)
			{
				baguaTimer=0;
				SGGameManager._instance.SetAction2000("updateyuanzheng","");
			}
		}

		if (taofa.activeInHierarchy)
		{
			baguaTimer+=Time.deltaTime;
			if (baguaTimer>=5)
			{
				baguaTimer=0;
				// The argument is the map centre from GetCenterNodePos, then a comma, then the
				// chosen node's "x,y". The part after the comma stays empty unless the qingbao
				// panel is open.
				string s="";
				if (TaofaManager._instance.qingbao.activeInHierarchy)
				{
					s=TaofaManager._instance.choosenodemanager.node.pos.x+","+TaofaManager._instance.choosenodemanager.node.pos.y;
				}
				SGGameManager._instance.SetAction2000("updateshangluo",TaofaManager._instance.GetCenterNodePos()+","+s);
			}
		}
	}




	public void EnterShangluo()
	{
		// The confirm popup is hidden before the action is sent, so it does not stay on top of
		// whatever opens next.
		shangluosure.SetActive(false);
		SGGameManager._instance.SetAction2000("entershangluo","");
	}

	public void OpenTaofa(string info)
	{
		taofa.SetActive(true);
		lianmengmain.SetActive(false);
		// Fields are separated by '|'. The whole string also goes to TaofaManager.InitMap, and the
		// first field is the elapsed time counted in this method.
		string[] tmps=info.Split(new char[]{'|'});
		TaofaManager._instance.InitMap(info);
		shangluotime = int.Parse(tmps[0]);
		// The remainder is treated as minutes: 1440 per day and 60 per hour. InitMap has already
		// run before the expiry check, and when nothing remains the panel closes again at once.
		int tmpsec = 20160 - shangluotime;
		if (tmpsec<=0)
		{
			CloseTaofa();
			return;
		}
		int daynum= tmpsec / 1440;
		int m1 =tmpsec% 1440/60;
		int s1 = tmpsec% 1440%60;
		// Only days and hours are shown. For example, shangluotime 5000 leaves 15160, which is 10
		// days and 12 hours.
		shangluoshengyushijian.text=daynum+"天"+m1+"小时";
	}
	public void CloseTaofa()
	{
		taofa.SetActive(false);
		lianmengmain.SetActive(true);
	}

	public void CloseShangluoNandu()
	{
		shangluonandu.SetActive(false);
	}

	public void GetShangluoNandu()
	{
		SGGameManager._instance.SetAction2000("getshangluonandu","");
	}

	public void SetShangluoNanduEasy()
	{
		SGGameManager._instance.SetAction2000("setshangluonandu","简单");
	}

	public void SetShangluoNanduNormal()
	{
		SGGameManager._instance.SetAction2000("setshangluonandu","普通");
	}

	public void GetYuanzhengNandu()
	{
		SGGameManager._instance.SetAction2000("getyuanzhengnandu","");
	}

	public void SetYuanzhengNanduEasy()
	{
		SGGameManager._instance.SetAction2000("setyuanzhengnandu","简单");
	}

	public void SetYuanzhengNanduNormal()
	{
		SGGameManager._instance.SetAction2000("setyuanzhengnandu","普通");
	}




	
	/// <summary>
	/// Opens the difficulty popup and shows the given string as the current setting. The two
	/// setters send fixed difficulty strings as their argument.
	/// </summary>
	public void OpenShangluoNandu(string s)
	{
		shangluonandu.SetActive(true);
		currentshangluonandu.text=s;
	}

	public void OpenYuanzhengNandu(string s)
	{
		yuanzhengnandu.SetActive(true);
		currentyuanzhengnandu.text=s;
	}

	public void CloseYuanzhengNandu()
	{
		yuanzhengnandu.SetActive(false);
	}

	public void CheckShangluoIsFirst()
	{
		SGGameManager._instance.SetAction2000("checkshangluoisfirst","");
	}

	

	public void CheckYuanzhengIsFirst()
	{
		SGGameManager._instance.SetAction2000("checkyuanzhengisfirst","");
	}

	/// <summary>
	/// Like the other map buttons, this does nothing while IsYuanzhengmapInterActive reports an
	/// open overlay, so popups do not stack.
	/// </summary>
	public void OnClickOpenYuanzhengGongxian()
	{
		if (IsYuanzhengmapInterActive())
		{
			return;
		}
		SGGameManager._instance.SetAction2000("openyuanzhenggongxian","");
	}

	public void CloseYuanzhengGongxian()
	{
		yuanzhenggongxian.SetActive(false);
	}

	public void OnClickShangluoZhangong()
	{
		SGGameManager._instance.SetAction2000("openshangluozhangong","");
	}



	public void CloseShangluoZhangong()
	{
		shangluozhangong.SetActive(false);
	}


	public void OpenYuanzhengGongxian(string info)
	{
		yuanzhenggongxian.SetActive(true);
		Debug.Log(yuanzhenggongxiangrid.transform.childCount);
		// Clears the old rows by walking the children from the last one to the first. New rows are
		// added after this.
		for (int i = yuanzhenggongxiangrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(yuanzhenggongxiangrid.transform.GetChild(i).gameObject);
		}
		
		// Splitting an empty string still gives one empty element. The check on info below keeps
		// that element from being parsed as a row and failing int.Parse.
		string[] tmps=info.Split(new char[]{'_'});
		
		if (info!="")
		{
			List<string> ss=new List<string>();
			foreach (var s in tmps)
			{
				ss.Add(s);
			}
			// Sorts the '_'-separated entries in descending order of their third comma field. For
			// each i, every earlier entry that is smaller than entry i is swapped with it. For
			// example, third fields 5, 20, 12 end up in the order 20, 12, 5.
			for (int i = 0; i < ss.Count; i++)
			{
				for (int j = 0; j < i; j++)
				{
					if (int.Parse(ss[j].Split(new char[]{','})[2])<int.Parse(ss[i].Split(new char[]{','})[2]))
					{
						string tmp=ss[j];
						ss[j]=ss[i];
						ss[i]=tmp;
					}
				}
			}
			for (int i = 0; i < ss.Count; i++)
			{
				GameObject yzgongxian=NGUITools.AddChild(yuanzhenggongxiangrid,yuanzhenggongxianpref);
				// Each row gets its rank, starting from 1, after sorting, so the entry with the
				// largest value is rank 1.
				yzgongxian.GetComponent<YuanzhengGongxianPref>().UpdateShow(ss[i],i+1);
			}
			yuanzhenggongxiangrid.GetComponent<UIGrid>().repositionNow = true;
		
		}
	}

	public void OpenShangluoZhangong(string info)
	{
		shangluozhangong.SetActive(true);
		
		for (int i = shangluozhangonggrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(shangluozhangonggrid.transform.GetChild(i).gameObject);
		}
		
		string[] tmps=info.Split(new char[]{'_'});
		
		if (info!="")
		{
			List<string> ss=new List<string>();
			foreach (var s in tmps)
			{
				ss.Add(s);
			}
			for (int i = 0; i < ss.Count; i++)
			{
				for (int j = 0; j < i; j++)
				{
					// The same descending sort as in OpenYuanzhengGongxian, but it compares the
					// fourth comma field (index 3) of each '_'-separated entry.
					if (int.Parse(ss[j].Split(new char[]{','})[3])<int.Parse(ss[i].Split(new char[]{','})[3]))
					{
						string tmp=ss[j];
						ss[j]=ss[i];
						ss[i]=tmp;
					}
				}
			}
			for (int i = 0; i < ss.Count; i++)
			{
				GameObject yzgongxian=NGUITools.AddChild(shangluozhangonggrid,shangluozhangongpref);
				yzgongxian.GetComponent<ShangluoZhangongPref>().UpdateShow(ss[i],i+1);
			}
			shangluozhangonggrid.GetComponent<UIGrid>().repositionNow = true;
		
		}
	}


	public void OpenYuanzhengHelp()
	{
		if (IsYuanzhengmapInterActive())
		{
			return;
		}
		yuanzhenghelp.SetActive(true);
	}

	public void CloseYuanzhengHelp()
	{
		yuanzhenghelp.SetActive(false);
	}

	public void Yuanzhengzhengbing()
	{
		SGGameManager._instance.SetAction2000("yuanzhengzhengbing","");
	}

	public void CloseYuanzhengzhandoujilu()
	{
		yuanzhengzhandoujilu.SetActive(false);
	}

	public void OnClickOpenYuanzhengzhandoujilu()
	{
		// Sends the index of currentyn, which OpenYuanzhengGuanqiaDesc sets. This needs a stage
		// description to have been opened first, or currentyn is null.
		SGGameManager._instance.SetAction2000("openyuanzhengzhandoujilu", currentyn.index+"");
	}

	public void OpenYuanzhengZhandoujilu(string info)
	{
		yuanzhengzhandoujilu.SetActive(true);
		for (int i = yuanzhengzhandoujilugrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(yuanzhengzhandoujilugrid.transform.GetChild(i).gameObject);
		}
		// Each '_'-separated record is handed whole to the row prefab, which parses it. An empty
		// info string builds no rows.
		string[] tmps = info.Split(new char[]{'_'});
		if (info != "")
		{
			foreach (string tmp in tmps)
			{

				GameObject baguajl=NGUITools.AddChild(yuanzhengzhandoujilugrid,yuanzhengzhandoujilupref);
				baguajl.GetComponent<YuanzhengZhandoujiluPref>().UpdateShow(tmp);
			}
			yuanzhengzhandoujilugrid.GetComponent<UIGrid>().repositionNow = true;
		}
	}


	/// <summary>
	/// Stores the selected stage index in SGManager.targetid before sending. This version and
	/// YuanzhengGetWjInfoQuanli differ only in the yuanzhengisquanli flag they set.
	/// </summary>
	public void YuanzhengGetWjInfo()
	{
		SGManager._instance.targetid=currentyn.index+"";
		SGManager._instance.yuanzhengisquanli=false;
		SGGameManager._instance.SetAction2000("getyuanzhengwujianghp","");
	}

	public void YuanzhengGetWjInfoQuanli()
	{
		SGManager._instance.targetid=currentyn.index+"";
		SGManager._instance.yuanzhengisquanli=true;
		SGGameManager._instance.SetAction2000("getyuanzhengwujianghp","");
	}


	



	public void CloseYuanzhengGuanqiaDesc()
	{
		yuanzhengguanqiadesc.SetActive(false);
	}

	public void OpenYuanzhengGuanqiaDesc(YuanzhengNode yn)
	{
		if (IsYuanzhengmapInterActive())
		{
			return;
		}
		// currentyn is assigned before the refresh, because UpdateYuanzhengGuanqiaDesc reads it
		// and UpdateYuanzhengMapInfo compares against it to refresh the open description.
		currentyn=yn;
		yuanzhengguanqiadesc.SetActive(true);

		UpdateYuanzhengGuanqiaDesc();
	}

	public void InitYuanzhengwj()
	{
		SGGameManager._instance.SetAction2000("qiangzhiinityuanzheng","");
	}

	public void openYuanzheng()
	{
		SGGameManager._instance.SetAction2000("openyuanzheng","");
	}

	public void Yuanzheng()
	{
		yuanzhengsure.SetActive(false);
		SGGameManager._instance.SetAction2000("yuanzheng","");
	}

	public void OnClickYuanzheng()
	{
		yuanzhengsure.SetActive(true);
	}

	public void OnClickShangluo()
	{
		shangluosure.SetActive(true);
	}

	public void CloseShangluoSure()
	{
		shangluosure.SetActive(false);
	}

	public void CloseYuanzhengSure()
	{
		yuanzhengsure.SetActive(false);
	}

	public void OpenYuanzhengShopsend()
	{
		if (IsYuanzhengmapInterActive())
		{
			return;
		}
		SGGameManager._instance.SetAction2000("openyuanzhengshop","");
	}

	public void OpenYuanzhengShop(Yuanzheng info)
	{
		yuanzhengmap.SetActive(false);
		yuanzhengshop.SetActive(true);
		// The map is hidden while the shop is shown. CloseYuanzhengShop restores it.
		YuanzhengManager._instance.UpdateShowShopInter(info);
	}

	public void CloseYuanzhengShop()
	{
		// Closing is ignored while the shop's equipment detail popup is open, so that popup has to
		// be closed first.
		if (YuanzhengManager._instance.equipdesc.activeInHierarchy)
		{
			return;
		}
		yuanzhengmap.SetActive(true);
		yuanzhengshop.SetActive(false);
	}

	public void UpdateYuanzhengGuanqiaDesc()
	{
		guanqiadescyuanzhengpian.text=currentyn.pian;
		guanqiadescyuanzhengzhang.text=currentyn.zhang;
		// Walks the fixed enemy display rows and fills only as many as the node has enemies. Rows
		// past that count are not touched and keep whatever they showed before.
		for (int i = 0; i < yuanzhengenemys.Count; i++)
		{
			if (i < currentyn.enemys.Count)
			{
				yuanzhengenemys[i].UpdateShow(currentyn.enemys[i]);
			}
		}
	}

	public void YuanzhengBackLianmeng()
	{
		// Guarded like the other map actions, so leaving is ignored while an overlay is open. That
		// includes the automatic call from UpdateYuanzhengMapInfo when time runs out.
		if (IsYuanzhengmapInterActive())
		{
			return;
		}
		yuanzheng.SetActive(false);
		lianmengmain.SetActive(true);
	}

	public GameObject yuanzhengguanqiadesc;
	public GameObject baguagongxian;
	public GameObject yuanzhenggongxian;
	public GameObject shangluozhangong;
	public GameObject zhandoujilu;
	public GameObject yuanzhengzhandoujilu;
	public GameObject yuanzhengzhandoujilugrid;
	public GameObject yuanzhengbaozang;
	public GameObject shangluobaozang;
	public GameObject baguagongxianpref;
	public GameObject yuanzhenggongxianpref;
	public GameObject shangluozhangongpref;
	public GameObject zhandoujilupref;
	public GameObject yuanzhengzhandoujilupref;
	public GameObject yuanzhengbaoxiangGrid;
	public GameObject yuanzhengbaoxiangPref;
	public GameObject yuanzhengbaozanginfoInter;
	public GameObject yuanzhengbaoxianginfoGrid;
	public GameObject yuanzhengbaoxianginfopref;
	public GameObject shangluobaozanginfoInter;
	public GameObject shangluobaoxiangGrid;
	public GameObject shangluobaoxiangPref;
	public GameObject shangluobaoxianginfoGrid;
	public GameObject shangluobaoxianginfopref;
	public GameObject yuanzhengsure;
	public GameObject shangluosure;
	public GameObject yuanzhengnandu;
	public GameObject shangluonandu;
	public GameObject yuanzhenghelp;
	public UILabel currenzhangjiename;

	public UILabel currentyuanzhengnandu;
	public UILabel currentshangluonandu;





	public UILabel guanqiadescyuanzhengpian;
	public UILabel guanqiadescyuanzhengzhang;

	public YuanzhengNode currentyn;

	/// <summary>
	/// Row counts from the previous attack update. UpdateGongdaJudian reuses the existing rows when
	/// the new count matches, instead of rebuilding the grid.
	/// </summary>
	public int lastmengyounum;
	public int lastxianfengnum;
	
	public Gongdajudian gongdajd;

	/// <summary>
	/// Flag and timer for the delayed follow-up in Update. Both attack-panel close methods clear
	/// the flag.
	/// </summary>
	public bool issenggdzding;
	public float gongdazhudiingtimer;



	public GameObject xuanzhanboss;
	public GameObject xuanzhanchengchi;
	public GameObject gongdaboss;
	public GameObject gongdachengchi;

	public UILabel bossname;
	public UISlider bosshpbar;
	public UILabel bosshpnow;

	public GameObject gongdajudianmengyouGrid;
	public GameObject gongdajudianmengyoupref;

	public GameObject gongdajudianxianfengGrid;
	public GameObject gongdajudianxianfengpref;

	public UILabel gongdajudianzhushuailabel;

	public UILabel mryh;
	public UILabel mrjh;
	public UILabel mrlc;
	public UILabel mrjb;

	public GameObject quitsure;
	public UILabel quitlianmengL;


	//八卦阵***************************************
	public int baguazhentime;

	public GameObject baguaguanqiadesc;
	public GameObject baguasystem;

	public UILabel guanqiapoint;
	public UILabel guanqiatype;
	public UILabel guanqiazhenrong;
	public UILabel guanqianandu;
	public BaguaNode currentbn;


	/// <summary>
	/// Poll timer shared by the three timed map modes in Update.
	/// </summary>
	public float baguaTimer;

	public GameObject baguajiangliinfo;

	public UILabel chujijiangli1;
	public UILabel chujijiangli2;
	public UILabel zhongjijiangli1;
	public UILabel zhongjijiangli2;
	public UILabel gaojijiangli1;
	public UILabel gaojijiangli2;
	public UILabel zhuanjiajiangli1;
	public UILabel zhuanjiajiangli2;

	/// <summary>
	/// Map node views. GetBGNDManager looks them up by x,y coordinates to apply parsed node data.
	/// </summary>
	public List<BguaNodeManager> baguanodes=new List<BguaNodeManager>();

	/// <summary>
	/// Ids parsed from the second field of the map data. The list is rebuilt on every map update.
	/// </summary>
	public List<string> baguacannotuseids = new List<string>();

	public List<string> baguabaozanginfos = new List<string>();
	public List<string> yuanzhengbaozanginfos = new List<string>();
	public List<string> shangluobaozanginfos = new List<string>();

	public List<YuanzhengNodeManager> yuanzhengnodes=new List<YuanzhengNodeManager>();
	public List<YuanzhengEnemyPref> yuanzhengenemys=new List<YuanzhengEnemyPref>();

	public GameObject zhandoujilugrid;

	public GameObject baguagongxiangrid;
	public GameObject yuanzhenggongxiangrid;
	public GameObject shangluozhangonggrid;

	public UILabel baguashengyutime;
	public UILabel baguapingji;

	public GameObject baguabaozang;
	public GameObject baozanginfoInter;
	public GameObject baguabaoxiangGrid;
	public GameObject baguabaoxiangPref;
	public GameObject baguabaoxianginfoGrid;
	public GameObject baguabaoxianginfopref;
	public UILabel choosestatus;
	public UILabel currentcishu;
	/// <summary>
	/// Position of the chest record shown now in baguabaozanginfos. It starts at the last record
	/// and is moved by the Last and Next buttons.
	/// </summary>
	public int baozangindex;
	public int baozangid;
	
	
	//远征************************************
	public int yuanzhengtime;
	public int yuanzhengshengyusecond;
	public UILabel yuanzhengshengyushijian;
	public int shangluotime;
	public UILabel shangluoshengyushijian;

	public UILabel yuanzhengchoosestatus;
	public UILabel yuanzhengcurrentcishu;
	public int yuanzhengbaozangindex;
	public int yuanzhengbaozangid;


	public UILabel shangluochoosestatus;
	public UILabel shangluocurrentcishu;
	public int shangluobaozangindex;
	public int shangluobaozangid;
	

	/// <summary>
	/// Every node manager is reset with Init before the map data is applied, so nodes that appear
	/// in the new data start from a fresh state.
	/// </summary>
	public void InitYuanzheng(string info)
	{
		lianmengmain.SetActive(false);
		yuanzheng.SetActive(true);
		foreach (var ynm in yuanzhengnodes)
		{
			ynm.Init();
		}

		UpdateYuanzhengMapInfo(info);
	}

	/// <summary>
	/// True while any map overlay (stage description, chests, help, ranking, shop) or the friends
	/// interface is open. Map buttons use this to ignore clicks.
	/// </summary>
	public bool IsYuanzhengmapInterActive()
	{
		if (yuanzhengguanqiadesc.activeInHierarchy || yuanzhengbaozang.activeInHierarchy || yuanzhenghelp.activeInHierarchy
		 || yuanzhenggongxian.activeInHierarchy || yuanzhengshop.activeInHierarchy)
		{
			return true;
		}
		if(FriendsManager._instance.IsFriendInterActive())
		{
			return true;
		}
		return false;
	}

	public void UpdateYuanzhengMapInfo(string info)
	{
		// Fields are separated by '|': elapsed time, chapter name, then one serialized node per
		// field from index 2 on.
		string[] tmps=info.Split(new char[]{'|'});
		yuanzhengtime = int.Parse(tmps[0]);
		// The remaining time is in minutes. For example, 3000 elapsed leaves 7080, which is 4
		// days, 22 hours and 0 minutes.
		int tmpsec = 10080 - yuanzhengtime;
		if (tmpsec<=0)
		{
			YuanzhengBackLianmeng();
			return;
		}
		
		int daynum= tmpsec / 1440;
		int m1 =tmpsec% 1440/60;
		int s1 = tmpsec% 1440%60;
		yuanzhengshengyushijian.text=daynum+"天"+m1+"小时"+s1+"分";


		currenzhangjiename.text=tmps[1];
		
		Debug.Log(tmps.Length);
		// Node data is matched to a view by its index, and indices with no matching manager are
		// ignored. A view that already holds a node updates it in place. A view without one takes
		// the parsed node directly.
		for (int i = 2; i < tmps.Length; i++)
		{
			YuanzhengNode node=new YuanzhengNode(tmps[i]);

			YuanzhengNodeManager ynd=GetYZNDManager(node.index);

			if (ynd!=null)
			{
				if (ynd.yuanzhengnode!=null)
				{
					ynd.yuanzhengnode.UpdateShow(node);
					ynd.UpdateShow();
					// The open description is refreshed only when it shows this same node, so
					// periodic polls keep it current without switching stages.
					if (yuanzhengguanqiadesc.activeInHierarchy && currentyn.index==node.index)
					{
						UpdateYuanzhengGuanqiaDesc();
					}
				}else{
					ynd.yuanzhengnode=node;
					ynd.UpdateShow();
				}
			}
		}
	}

	/// <summary>
	/// Records are separated by ':', and each record has '|' fields: id, a flag, and the chests
	/// separated by '_'. The panel opens even for empty info, but then the list and grid keep their
	/// previous contents.
	/// </summary>
	public void InitShangluobaozang(string info)
	{
		Debug.Log(info);
		shangluobaozang.SetActive(true);
		if (info != "")
		{
			string[] tmps=info.Split(new char[]{':'});
			shangluobaozanginfos.Clear();
			foreach (var tmp in tmps)
			{
				shangluobaozanginfos.Add(tmp);
			}
			// Starts at the last record. Next then refuses to go further, and Last steps back
			// toward index 0.
			shangluobaozangindex = shangluobaozanginfos.Count - 1;

			for (int i = shangluobaoxiangGrid.transform.childCount - 1; i >= 0; i--)
			{
				Destroy(shangluobaoxiangGrid.transform.GetChild(i).gameObject);
			}
			string[] tmp2s = shangluobaozanginfos[shangluobaozangindex].Split(new char[]{'|'});
			shangluobaozangid=int.Parse(tmp2s[0]);
			shangluocurrentcishu.text = tmp2s[0];
			// Only the flag value "1" shows the first status text; any other value shows the
			// second one.
			if (tmp2s[1]=="1")
			{
				shangluochoosestatus.text = "可选取";
			}else
			{
				shangluochoosestatus.text = "不可选";
			}
			string[] tmp3s = tmp2s[2].Split(new char[]{'_'});
			int xb = 0;
			foreach (var tmp3 in tmp3s)
			{
				GameObject bx=NGUITools.AddChild(shangluobaoxiangGrid,shangluobaoxiangPref);
				// xb is the chest's position within the record, counting from 0, and is passed
				// along with its text.
				bx.GetComponent<BaguaBaoxiangPref>().UpdateShow(tmp3,xb);
				xb++;
			}
			shangluobaoxiangGrid.GetComponent<UIGrid>().repositionNow = true;
		
		}
	}

	public void CloseShangluoBaoxianginfo()
	{
		shangluobaozanginfoInter.SetActive(false);
	}

	public void CloseShangluoBaozang()
	{
		shangluobaozang.SetActive(false);
	}

	/// <summary>
	/// Reward items are separated by '+', and each item splits on 'x' into name and count. For
	/// example, "Ax2+Bx5" builds two rows, (A, 2) and (B, 5).
	/// </summary>
	public void OpenShangluoBaoxiang(string info)
	{
		shangluobaozanginfoInter.SetActive(true);
		for (int i = shangluobaoxianginfoGrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(shangluobaoxianginfoGrid.transform.GetChild(i).gameObject);
		}
		string[] tmps = info.Split(new char[]{'+'});
		foreach (var tmp in tmps)
		{
			string[] tmp2s=tmp.Split(new char[]{'x'});
			GameObject bx=NGUITools.AddChild(shangluobaoxianginfoGrid,shangluobaoxianginfopref);
			bx.GetComponent<ZhandouResultItem>().UpdateShow(tmp2s[0],int.Parse(tmp2s[1]),null);
		}
		shangluobaoxianginfoGrid.GetComponent<UIGrid>().repositionNow = true;

	}

	/// <summary>
	/// Same layout as OpenShangluoBaoxiang, but the text comes from the clicked chest's content
	/// instead of an argument.
	/// </summary>
	public void OpenShangluoBaoxiangInfo(BaguaBaoxiangPref bx)
	{
		shangluobaozanginfoInter.SetActive(true);
		for (int i = shangluobaoxianginfoGrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(shangluobaoxianginfoGrid.transform.GetChild(i).gameObject);
		}
		string[] tmps = bx.content.Split(new char[]{'+'});
		foreach (var tmp in tmps)
		{
			string[] tmp2s=tmp.Split(new char[]{'x'});
			GameObject bx2=NGUITools.AddChild(shangluobaoxianginfoGrid,shangluobaoxianginfopref);
			bx2.GetComponent<ZhandouResultItem>().UpdateShow(tmp2s[0],int.Parse(tmp2s[1]),null);
		}
		shangluobaoxianginfoGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void LastShangluoBaoxiang()
	{
		// Moving back stops at index 0. At the first record a tip is shown and the grid is left as
		// it is.
		if (shangluobaozangindex > 0)
		{
			for (int i = shangluobaoxiangGrid.transform.childCount - 1; i >= 0; i--)
			{
				Destroy(shangluobaoxiangGrid.transform.GetChild(i).gameObject);
			}
			shangluobaozangindex--;
			string[] tmp2s = shangluobaozanginfos[shangluobaozangindex].Split(new char[]{'|'});
			shangluobaozangid=int.Parse(tmp2s[0]);
			shangluocurrentcishu.text = tmp2s[0];
			if (tmp2s[1]=="1")
			{
				shangluochoosestatus.text = "可选取";
			}else
			{
				shangluochoosestatus.text = "不可选";
			}
			string[] tmp3s = tmp2s[2].Split(new char[]{'_'});
			int xb = 0;

			foreach (var tmp3 in tmp3s)
			{

				GameObject bx=NGUITools.AddChild(shangluobaoxiangGrid,shangluobaoxiangPref);
				bx.GetComponent<BaguaBaoxiangPref>().UpdateShow(tmp3,xb);
				xb++;
			}
			shangluobaoxiangGrid.GetComponent<UIGrid>().repositionNow = true;
		}else
		{
			AllSTipManager._intance.Add("已经是最早的宝藏了");
		}
	}

	public void NextShangluoBaoxiang()
	{
		// Moving forward stops at the last record, which is also where the list starts when it is
		// loaded.
		if (shangluobaozangindex < shangluobaozanginfos.Count - 1)
		{
			for (int i = shangluobaoxiangGrid.transform.childCount - 1; i >= 0; i--)
			{
				Destroy(shangluobaoxiangGrid.transform.GetChild(i).gameObject);
			}

			shangluobaozangindex++;
			string[] tmp2s = shangluobaozanginfos[shangluobaozangindex].Split(new char[]{'|'});
			shangluobaozangid=int.Parse(tmp2s[0]);
			shangluocurrentcishu.text = tmp2s[0];
			if (tmp2s[1]=="1")
			{
				shangluochoosestatus.text = "可选取";
			}else
			{
				shangluochoosestatus.text = "不可选";
			}
			string[] tmp3s = tmp2s[2].Split(new char[]{'_'});
			int xb = 0;
			foreach (var tmp3 in tmp3s)
			{

				GameObject bx=NGUITools.AddChild(shangluobaoxiangGrid,shangluobaoxiangPref);
				bx.GetComponent<BaguaBaoxiangPref>().UpdateShow(tmp3,xb);
				xb++;
			}
			shangluobaoxiangGrid.GetComponent<UIGrid>().repositionNow = true;

		}else
		{
			AllSTipManager._intance.Add("已经是最近的宝藏了");
		}
	}

	public void OnClickShangluojiangli()
	{
		SGGameManager._instance.SetAction2000("getshangluobaozanginfo", "");
	}

	/// <summary>
	/// Same record format and navigation as the other two chest panels, using the yuanzheng lists,
	/// indices and grids.
	/// </summary>
	public void InitYuanzhengbaozang(string info)
	{
		Debug.Log(info);
		yuanzhengbaozang.SetActive(true);
		if (info != "")
		{
			string[] tmps=info.Split(new char[]{':'});
			yuanzhengbaozanginfos.Clear();
			foreach (var tmp in tmps)
			{
				yuanzhengbaozanginfos.Add(tmp);
			}
			yuanzhengbaozangindex = yuanzhengbaozanginfos.Count - 1;

			for (int i = yuanzhengbaoxiangGrid.transform.childCount - 1; i >= 0; i--)
			{
				Destroy(yuanzhengbaoxiangGrid.transform.GetChild(i).gameObject);
			}
			string[] tmp2s = yuanzhengbaozanginfos[yuanzhengbaozangindex].Split(new char[]{'|'});
			yuanzhengbaozangid=int.Parse(tmp2s[0]);
			yuanzhengcurrentcishu.text = tmp2s[0];
			if (tmp2s[1]=="1")
			{
				yuanzhengchoosestatus.text = "可选取";
			}else
			{
				yuanzhengchoosestatus.text = "不可选";
			}
			string[] tmp3s = tmp2s[2].Split(new char[]{'_'});
			int xb = 0;
			foreach (var tmp3 in tmp3s)
			{
				GameObject bx=NGUITools.AddChild(yuanzhengbaoxiangGrid,yuanzhengbaoxiangPref);
				bx.GetComponent<BaguaBaoxiangPref>().UpdateShow(tmp3,xb);
				xb++;
			}
			yuanzhengbaoxiangGrid.GetComponent<UIGrid>().repositionNow = true;
		
		}
	}

	public void CloseYuanzhengBaoxianginfo()
	{
		yuanzhengbaozanginfoInter.SetActive(false);
	}

	public void CloseYuanzengBaozang()
	{
		yuanzhengbaozang.SetActive(false);
	}

	public void OpenYuanzhengBaoxiang(string info)
	{
		yuanzhengbaozanginfoInter.SetActive(true);
		for (int i = yuanzhengbaoxianginfoGrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(yuanzhengbaoxianginfoGrid.transform.GetChild(i).gameObject);
		}
		string[] tmps = info.Split(new char[]{'+'});
		foreach (var tmp in tmps)
		{
			string[] tmp2s=tmp.Split(new char[]{'x'});
			GameObject bx=NGUITools.AddChild(yuanzhengbaoxianginfoGrid,yuanzhengbaoxianginfopref);
			bx.GetComponent<ZhandouResultItem>().UpdateShow(tmp2s[0],int.Parse(tmp2s[1]),null);
		}
		yuanzhengbaoxianginfoGrid.GetComponent<UIGrid>().repositionNow = true;

	}

	public void OpenYuanzhengBaoxiangInfo(BaguaBaoxiangPref bx)
	{
		yuanzhengbaozanginfoInter.SetActive(true);
		for (int i = yuanzhengbaoxianginfoGrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(yuanzhengbaoxianginfoGrid.transform.GetChild(i).gameObject);
		}
		string[] tmps = bx.content.Split(new char[]{'+'});
		foreach (var tmp in tmps)
		{
			string[] tmp2s=tmp.Split(new char[]{'x'});
			GameObject bx2=NGUITools.AddChild(yuanzhengbaoxianginfoGrid,yuanzhengbaoxianginfopref);
			bx2.GetComponent<ZhandouResultItem>().UpdateShow(tmp2s[0],int.Parse(tmp2s[1]),null);
		}
		yuanzhengbaoxianginfoGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Mirrors LastShangluoBaoxiang using the yuanzheng record list and grid.
	/// </summary>
	public void LastYuanzhengBaoxiang()
	{
		if (yuanzhengbaozangindex > 0)
		{
			for (int i = yuanzhengbaoxiangGrid.transform.childCount - 1; i >= 0; i--)
			{
				Destroy(yuanzhengbaoxiangGrid.transform.GetChild(i).gameObject);
			}
			yuanzhengbaozangindex--;
			string[] tmp2s = yuanzhengbaozanginfos[yuanzhengbaozangindex].Split(new char[]{'|'});
			yuanzhengbaozangid=int.Parse(tmp2s[0]);
			yuanzhengcurrentcishu.text = tmp2s[0];
			if (tmp2s[1]=="1")
			{
				yuanzhengchoosestatus.text = "可选取";
			}else
			{
				yuanzhengchoosestatus.text = "不可选";
			}
			string[] tmp3s = tmp2s[2].Split(new char[]{'_'});
			int xb = 0;

			foreach (var tmp3 in tmp3s)
			{

				GameObject bx=NGUITools.AddChild(yuanzhengbaoxiangGrid,yuanzhengbaoxiangPref);
				bx.GetComponent<BaguaBaoxiangPref>().UpdateShow(tmp3,xb);
				xb++;
			}
			yuanzhengbaoxiangGrid.GetComponent<UIGrid>().repositionNow = true;
		}else
		{
			AllSTipManager._intance.Add("已经是最早的宝藏了");
		}
	}

	/// <summary>
	/// Mirrors NextShangluoBaoxiang using the yuanzheng record list and grid.
	/// </summary>
	public void NextYuanzhengBaoxiang()
	{
		if (yuanzhengbaozangindex < yuanzhengbaozanginfos.Count - 1)
		{
			for (int i = yuanzhengbaoxiangGrid.transform.childCount - 1; i >= 0; i--)
			{
				Destroy(yuanzhengbaoxiangGrid.transform.GetChild(i).gameObject);
			}

			yuanzhengbaozangindex++;
			string[] tmp2s = yuanzhengbaozanginfos[yuanzhengbaozangindex].Split(new char[]{'|'});
			yuanzhengbaozangid=int.Parse(tmp2s[0]);
			yuanzhengcurrentcishu.text = tmp2s[0];
			if (tmp2s[1]=="1")
			{
				yuanzhengchoosestatus.text = "可选取";
			}else
			{
				yuanzhengchoosestatus.text = "不可选";
			}
			string[] tmp3s = tmp2s[2].Split(new char[]{'_'});
			int xb = 0;
			foreach (var tmp3 in tmp3s)
			{

				GameObject bx=NGUITools.AddChild(yuanzhengbaoxiangGrid,yuanzhengbaoxiangPref);
				bx.GetComponent<BaguaBaoxiangPref>().UpdateShow(tmp3,xb);
				xb++;
			}
			yuanzhengbaoxiangGrid.GetComponent<UIGrid>().repositionNow = true;

		}else
		{
			AllSTipManager._intance.Add("已经是最近的宝藏了");
		}
	}

	public void CloseBaoxianginfo()
	{
		baozanginfoInter.SetActive(false);
	}

	public void CloseBaozang()
	{
		baguabaozang.SetActive(false);
	}

	/// <summary>
	/// Same '+' and 'x' item format as the other chest detail panels, filling the bagua detail
	/// grid.
	/// </summary>
	public void OpenBaoxiang(string info)
	{
		baozanginfoInter.SetActive(true);
		for (int i = baguabaoxianginfoGrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(baguabaoxianginfoGrid.transform.GetChild(i).gameObject);
		}
		string[] tmps = info.Split(new char[]{'+'});
		foreach (var tmp in tmps)
		{
			string[] tmp2s=tmp.Split(new char[]{'x'});
			GameObject bx=NGUITools.AddChild(baguabaoxianginfoGrid,baguabaoxianginfopref);
			bx.GetComponent<ZhandouResultItem>().UpdateShow(tmp2s[0],int.Parse(tmp2s[1]),null);
		}
		baguabaoxianginfoGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void OpenBaoxiangInfo(BaguaBaoxiangPref bx)
	{
		baozanginfoInter.SetActive(true);
		for (int i = baguabaoxianginfoGrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(baguabaoxianginfoGrid.transform.GetChild(i).gameObject);
		}
		string[] tmps = bx.content.Split(new char[]{'+'});
		foreach (var tmp in tmps)
		{
			string[] tmp2s=tmp.Split(new char[]{'x'});
			GameObject bx2=NGUITools.AddChild(baguabaoxianginfoGrid,baguabaoxianginfopref);
			bx2.GetComponent<ZhandouResultItem>().UpdateShow(tmp2s[0],int.Parse(tmp2s[1]),null);
		}
		baguabaoxianginfoGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Same ':', '|' and '_' record format as the other chest panels. The list index and id are
	/// kept in baozangindex and baozangid.
	/// </summary>
	public void InitBaguabaozang(string info)
	{
		Debug.Log(info);
		baguabaozang.SetActive(true);
		if (info != "")
		{
			string[] tmps=info.Split(new char[]{':'});
			baguabaozanginfos.Clear();
			foreach (var tmp in tmps)
			{
				baguabaozanginfos.Add(tmp);
			}
			baozangindex = baguabaozanginfos.Count - 1;

			for (int i = baguabaoxiangGrid.transform.childCount - 1; i >= 0; i--)
			{
				Destroy(baguabaoxiangGrid.transform.GetChild(i).gameObject);
			}
			string[] tmp2s = baguabaozanginfos[baozangindex].Split(new char[]{'|'});
			baozangid=int.Parse(tmp2s[0]);
			currentcishu.text = tmp2s[0];
			if (tmp2s[1]=="1")
			{
				choosestatus.text = "可选取";
			}else
			{
				choosestatus.text = "不可选";
			}
			string[] tmp3s = tmp2s[2].Split(new char[]{'_'});
			int xb = 0;
			foreach (var tmp3 in tmp3s)
			{
				GameObject bx=NGUITools.AddChild(baguabaoxiangGrid,baguabaoxiangPref);
				bx.GetComponent<BaguaBaoxiangPref>().UpdateShow(tmp3,xb);
				xb++;
			}
			baguabaoxiangGrid.GetComponent<UIGrid>().repositionNow = true;
		}
	}

	public void LastBaguaBaoxiang()
	{
		if (baozangindex > 0)
		{
			for (int i = baguabaoxiangGrid.transform.childCount - 1; i >= 0; i--)
			{
				Destroy(baguabaoxiangGrid.transform.GetChild(i).gameObject);
			}
			baozangindex--;
			string[] tmp2s = baguabaozanginfos[baozangindex].Split(new char[]{'|'});
			baozangid=int.Parse(tmp2s[0]);
			currentcishu.text = tmp2s[0];
			if (tmp2s[1]=="1")
			{
				choosestatus.text = "可选取";
			}else
			{
				choosestatus.text = "不可选";
			}
			string[] tmp3s = tmp2s[2].Split(new char[]{'_'});
			int xb = 0;
			foreach (var tmp3 in tmp3s)
			{
				GameObject bx=NGUITools.AddChild(baguabaoxiangGrid,baguabaoxiangPref);
				bx.GetComponent<BaguaBaoxiangPref>().UpdateShow(tmp3,xb);
				xb++;
			}
			baguabaoxiangGrid.GetComponent<UIGrid>().repositionNow = true;
		}else
		{
			AllSTipManager._intance.Add("已经是最早的宝藏了");
		}
	}

	public void NextBaguaBaoxiang()
	{
		if (baozangindex < baguabaozanginfos.Count - 1)
		{
			for (int i = baguabaoxiangGrid.transform.childCount - 1; i >= 0; i--)
			{
				Destroy(baguabaoxiangGrid.transform.GetChild(i).gameObject);
			}
			baozangindex++;
			string[] tmp2s = baguabaozanginfos[baozangindex].Split(new char[]{'|'});
			baozangid=int.Parse(tmp2s[0]);
			currentcishu.text = tmp2s[0];
			if (tmp2s[1]=="1")
			{
				choosestatus.text = "可选取";
			}else
			{
				choosestatus.text = "不可选";
			}
			string[] tmp3s = tmp2s[2].Split(new char[]{'_'});
			int xb = 0;
			foreach (var tmp3 in tmp3s)
			{
				GameObject bx=NGUITools.AddChild(baguabaoxiangGrid,baguabaoxiangPref);
				bx.GetComponent<BaguaBaoxiangPref>().UpdateShow(tmp3,xb);
				xb++;
			}
			baguabaoxiangGrid.GetComponent<UIGrid>().repositionNow = true;
		}else
		{
			AllSTipManager._intance.Add("已经是最近的宝藏了");
		}
	}

	public void OnClickYuanzhengjiangli()
	{
		if (IsYuanzhengmapInterActive())
		{
			return;
		}
		SGGameManager._instance.SetAction2000("getyuanzhengbaozanginfo", "");
	}



	public void OnClickBaguajiangli()
	{
		// Ignored while any bagua overlay is open. The same four-panel check guards every bagua
		// button that opens something.
		if (baguaguanqiadesc.activeInHierarchy || baguasystem.activeInHierarchy || baguagongxian.activeInHierarchy || baguabaozang.activeInHierarchy)
		{
			return;
		}
		SGGameManager._instance.SetAction2000("getbaguabaozanginfo", "");
	}

	public void OnClickchongzhimeiri()
	{
		SGGameManager._instance.SetAction2000("chongzhibaguameiri", "");
	}

	public void OnClickOpenBaguaGongxian()
	{
		if (baguaguanqiadesc.activeInHierarchy || baguasystem.activeInHierarchy || baguagongxian.activeInHierarchy || baguabaozang.activeInHierarchy)
		{
			return;
		}
		SGGameManager._instance.SetAction2000("openbaguagongxian", "");
	}

	public void CloseBaguaGongxian()
	{
		baguagongxian.SetActive(false);
	}

	public void OpenBaguaGongxian(string info)
	{
		baguagongxian.SetActive(true);
		for (int i = baguagongxiangrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(baguagongxiangrid.transform.GetChild(i).gameObject);
		}
		
		// Entries are separated by '_' and sorted descending on their third comma field before
		// ranking, exactly as in OpenYuanzhengGongxian.
		string[] tmps=info.Split(new char[]{'_'});
		
		if (info!="")
		{
			List<string> ss=new List<string>();
			foreach (var s in tmps)
			{
				ss.Add(s);
			}
			for (int i = 0; i < ss.Count; i++)
			{
				for (int j = 0; j < i; j++)
				{
					if (int.Parse(ss[j].Split(new char[]{','})[2])<int.Parse(ss[i].Split(new char[]{','})[2]))
					{
						string tmp=ss[j];
						ss[j]=ss[i];
						ss[i]=tmp;
					}
				}
			}
			for (int i = 0; i < ss.Count; i++)
			{
				GameObject baguagx=NGUITools.AddChild(baguagongxiangrid,baguagongxianpref);
				baguagx.GetComponent<BaguagongxianPref>().UpdateShow(ss[i],i+1);
			}
			baguagongxiangrid.GetComponent<UIGrid>().repositionNow = true;
		
		}
	}

	public void OnClickOpenzhandoujilu()
	{
		// Sends the selected node's coordinates as "x,y". currentbn must have been set by
		// OpenGuanqiaDesc.
		SGGameManager._instance.SetAction2000("openzhandoujilu", currentbn.x+","+currentbn.y);
	}



	public void OpenZhandoujilu(string info)
	{
		zhandoujilu.SetActive(true);
		for (int i = zhandoujilugrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(zhandoujilugrid.transform.GetChild(i).gameObject);
		}
		
		string[] tmps=info.Split(new char[]{'_'});
		
		if (info!="")
		{
			foreach (var s in tmps)
			{
				// Each '_' record is parsed by BaguaZhandoujilu before its row is built.
				BaguaZhandoujilu bgjl=new BaguaZhandoujilu(s);
				GameObject baguajl=NGUITools.AddChild(zhandoujilugrid,zhandoujilupref);
				baguajl.GetComponent<Baguazhandoujilupref>().UpdateShow(bgjl);
			}
			zhandoujilugrid.GetComponent<UIGrid>().repositionNow = true;
		}

	}



	public void CloseZhandoujilu()
	{
		zhandoujilu.SetActive(false);
	}



	public void CloseJiangliInfo()
	{
		baguajiangliinfo.SetActive(false);
	}

	public void OpenJiangliInfo()
	{

		baguajiangliinfo.SetActive(true);
		// Chooses the reward texts from the node type. Two of the types clear the second reward
		// label at the lowest tier. A type matching none of the three branches leaves every label
		// as it was last set.
		if (currentbn.nodetype=="首领")
		{
			
			chujijiangli1.text="4星～5星将魂";
			chujijiangli2.text="兵级～将级玉";
			zhongjijiangli1.text="5星～6星将魂";
			zhongjijiangli2.text="兵级～侯级玉";
			gaojijiangli1.text="5星～6星将魂";
			gaojijiangli2.text="将级～侯级玉";
			zhuanjiajiangli1.text="6星将魂";
			zhuanjiajiangli2.text="侯级～王级玉";
		}
		else if (currentbn.nodetype=="合战")
		{
			chujijiangli1.text="4星～5星将魂";
			chujijiangli2.text="";
			zhongjijiangli1.text="5星～6星将魂";
			zhongjijiangli2.text="兵级～侯级玉";
			gaojijiangli1.text="5星～6星将魂";
			gaojijiangli2.text="将级～侯级玉";
			zhuanjiajiangli1.text="6星将魂";
			zhuanjiajiangli2.text="侯级～王级玉";
		}
		else if (currentbn.nodetype=="单挑")
		{
			chujijiangli1.text="4星～5星将魂";
			chujijiangli2.text="";
			zhongjijiangli1.text="5星～6星将魂";
			zhongjijiangli2.text="兵级～侯级玉";
			gaojijiangli1.text="5星～6星将魂";
			gaojijiangli2.text="将级～侯级玉";
			zhuanjiajiangli1.text="6星将魂";
			zhuanjiajiangli2.text="侯级玉";
		}
	}

	public void BaguaBackLianmeng()
	{
		// Leaving is blocked while an overlay is open. This also applies to the automatic call
		// from UpdateBaguazhenInfo when time has run out.
		if (baguaguanqiadesc.activeInHierarchy || baguasystem.activeInHierarchy || baguagongxian.activeInHierarchy || baguabaozang.activeInHierarchy)
		{
			return;
		}
		baguasystem.SetActive(false);
		baguazhen.SetActive(false);
		lianmengmain.SetActive(true);
	}

	public void CloseBaguaSystem()
	{
		baguasystem.SetActive(false);
	}

	public void OpenBaguaSystem()
	{
		if (baguaguanqiadesc.activeInHierarchy || baguasystem.activeInHierarchy || baguagongxian.activeInHierarchy || baguabaozang.activeInHierarchy)
		{
			return;
		}
		baguasystem.SetActive(true);
	}

	public void OpenBaguazhen()
	{
		SGGameManager._instance.SetAction2000("openbaguazhen","");
	}

	public void Baguazhen()
	{
		SGGameManager._instance.SetAction2000("baguazhen","");
	}

	public void ChangeBaguaGuanqiaNandu()
	{
		// Cycles through the four difficulty texts and wraps from the last back to the first. Any
		// other text is left unchanged. BaguaFight sends whatever text is shown here.
		if (guanqianandu.text=="初级")
		{
			guanqianandu.text="中级";
		}
		else if (guanqianandu.text=="中级")
		{
			guanqianandu.text="高级";
		}
		else if (guanqianandu.text=="高级")
		{
			guanqianandu.text="专家";
		}
		else if (guanqianandu.text=="专家")
		{
			guanqianandu.text="初级";
		}
	}

	public void CloseGuanqiaDesc()
	{
		baguaguanqiadesc.SetActive(false);
	}

	public void OpenGuanqiaDesc(BaguaNode bn)
	{
		currentbn=bn;
		baguaguanqiadesc.SetActive(true);
		UpdateGuanqiaDesc(bn,true);
	}

	/// <summary>
	/// Point progress is shown as "now/max". The difficulty resets only when refreshnandu is true:
	/// opening a node resets it, but periodic map refreshes keep the player's choice.
	/// </summary>
	public void UpdateGuanqiaDesc(BaguaNode bn,bool refreshnandu=false)
	{
		guanqiapoint.text=bn.pointnow+"/"+bn.pointmax;
		guanqiatype.text=bn.nodetype;
		guanqiazhenrong.text=bn.zhenrong;
		if (refreshnandu)
		{
			guanqianandu.text="初级";
		}
	}

	/// <summary>
	/// Linear search that returns the first manager with this index, or null. Callers skip data for
	/// which it returns null.
	/// </summary>
	public YuanzhengNodeManager GetYZNDManager(int ind)
	{
		foreach (var n in yuanzhengnodes)
		{
			if (n.index==ind)
			{
				return n;
			}
		}
		return null;
	}

	/// <summary>
	/// Same search by x and y coordinates over the bagua node views.
	/// </summary>
	public BguaNodeManager GetBGNDManager(int x,int y)
	{
		foreach (var n in baguanodes)
		{
			if (n.x==x && n.y==y)
			{
				return n;
			}
		}
		return null;
	}

	public void InitBaguazhen(string info)
	{
		lianmengmain.SetActive(false);
		baguazhen.SetActive(true);
		foreach (var bm in baguanodes)
		{
			bm.Init();
		}
		UpdateBaguazhenInfo(info);
	}

	public void UpdateBaguazhenInfo(string info)
	{
		Debug.Log(info);
		// Fields are separated by '|': elapsed minutes, a ':'-separated id list, then one
		// serialized node per field from index 2 on.
		string[] tmps=info.Split(new char[]{'|'});
		baguazhentime = int.Parse(tmps[0]);
		// Worked example: 5000 elapsed leaves 15160 minutes, which is 10 days (14400) plus 760,
		// giving 12 hours and 40 minutes.
		int tmpsec = 20160 - baguazhentime;
		if (tmpsec<=0)
		{
			BaguaBackLianmeng();
			return;
		}
		
		int daynum= tmpsec / 1440;
		int m1 =tmpsec% 1440/60;
		int s1 = tmpsec% 1440%60;
		baguashengyutime.text=daynum+"天"+m1+"小时"+s1+"分";
		// The grade comes from whole days left: 11 or more gives the highest, then 10, 9 and 8
		// each step down one, 6–7, 4–5, 2–3 and 0–1 step down further. In the example above, 10
		// days gives the second-highest grade.
		if (daynum>=11)
		{
			baguapingji.text="SSSS";
			SGManager.ChangeColor(baguapingji,"SP",false);
		}
		else if (daynum>=10)
		{
			baguapingji.text="SSS";
			SGManager.ChangeColor(baguapingji,"SP",false);
		}
		else if (daynum>=9)
		{
			baguapingji.text="SS";
			SGManager.ChangeColor(baguapingji,"SSR",false);
		}
		else if (daynum>=8)
		{
			baguapingji.text="S";
			SGManager.ChangeColor(baguapingji,"SSR",false);
		}
		else if (daynum>=6)
		{
			baguapingji.text="A";
			SGManager.ChangeColor(baguapingji,"SR",false);
		}
		else if (daynum>=4)
		{
			baguapingji.text="B";
			SGManager.ChangeColor(baguapingji,"SR",false);
		}
		else if (daynum>=2)
		{
			baguapingji.text="C";
			SGManager.ChangeColor(baguapingji,"R",false);
		}
		else if (daynum>=0)
		{
			baguapingji.text="D";
			SGManager.ChangeColor(baguapingji,"R",false);
		}

		string[] tmp2s=tmps[1].Split(new char[]{':'});
		// The list is cleared in both branches. An empty field leaves no ids instead of one empty
		// entry.
		if (tmps[1]!="")
		{
			baguacannotuseids.Clear();
			foreach (var s in tmp2s)
			{
				baguacannotuseids.Add(s);
			}
		}else
		{
			baguacannotuseids.Clear();
		}
		for (int i = 2; i < tmps.Length; i++)
		{
			BaguaNode node=new BaguaNode(tmps[i]);

			BguaNodeManager ynd=GetBGNDManager(node.x,node.y);

			if (ynd!=null)
			{
				if (ynd.nodeinfo!=null)
				{
					ynd.nodeinfo.UpdateShow(node);
					ynd.UpdateShow();

					// Refreshes the open description only when it shows the node at these
					// coordinates, and without resetting the difficulty.
					if (baguaguanqiadesc.activeInHierarchy && currentbn.x==node.x && currentbn.y==node.y)
					{
						UpdateGuanqiaDesc(currentbn);
					}
				}else{
					ynd.nodeinfo=node;
					ynd.UpdateShow();
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the alliance list from '|'-separated records, each parsed by the Lianmeng
	/// constructor. Empty info just clears the grid.
	/// </summary>
	public void UpdateNoLianmeng(string info)
	{
		for (int i = lianmengGrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(lianmengGrid.transform.GetChild(i).gameObject);
		}
		if (info != "")
		{
			string[] tmps = info.Split(new char[]{'|'});
			foreach (string tmp in tmps)
			{
				Lianmeng lm=new Lianmeng(tmp);
				GameObject lianmeng=NGUITools.AddChild(lianmengGrid,lianmengPref);
				lianmeng.GetComponent<LianmengPref>().UpdateShowLianmeng(lm);
			}
		}
		lianmengGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void OpenNewLianmeng()
	{
		nolianmeng.SetActive(false);
		buildlianmeng.SetActive(true);
	}

	public void CloseNewLianmeng()
	{
		nolianmeng.SetActive(true);
		buildlianmeng.SetActive(false);
	}

	public void NewLianmeng()
	{
		SGGameManager._instance.SetAction2000("newlianmeng",newlianmengname.value);
	}

	/// <summary>
	/// Same as OpenLianmengMain but reuses the stored lianmeng instead of replacing it.
	/// </summary>
	public void OpenLianmengMainNopa()
	{
		nolianmeng.SetActive(false);
		buildlianmeng.SetActive(false);
		lianmengmain.SetActive(true);
		lianmengzhuye.SetActive(true);
		lianmengjudian.SetActive(false);
		requestinter.SetActive(false);
		UpdateLianmengMain(lianmeng);
	}

	public void OpenLianmengMain(Lianmeng lm)
	{
		lianmeng=lm;
		nolianmeng.SetActive(false);
		buildlianmeng.SetActive(false);
		lianmengmain.SetActive(true);
		lianmengzhuye.SetActive(true);
		lianmengjudian.SetActive(false);
		requestinter.SetActive(false);
		UpdateLianmengMain(lm);
	}

	public void UpdateLianmengMain(Lianmeng lm)
	{
		level.text=lm.lv+"";
		lianmenggongxun.text=lm.gongxun+"";
		// The member count is shown over a fixed capacity of 6.
		lianmengmembernum.text=lm.members.Count+"/6";
		lianmengzijin.text=lm.gold+"";

		personzonggongxian.text=SGManager._instance.GetDaojuNumByName("总贡献")+"";
		personshangzhougongxian.text=SGManager._instance.GetDaojuNumByName("上周贡献")+"";
		persongongxun.text=SGManager._instance.GetDaojuNumByName("功勋")+"";

		for (int i = memberGrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(memberGrid.transform.GetChild(i).gameObject);
		}
		foreach (LianmengMember m in lm.members)
		{
			GameObject mp=NGUITools.AddChild(memberGrid,memberpref);
			// The viewer's role comes from the stored lianmeng field, not from lm, so the field
			// must already hold this alliance. OpenLianmengMain sets it before calling here.
			mp.GetComponent<LianmengMemberPref>().UpdateShow(m,lianmeng.Getzhiwu());
		}
		memberGrid.GetComponent<UIGrid>().repositionNow = true;

		// The quit button text depends on whether IsMengzhu is true, and Quitlianmeng sends the
		// same action either way.
		if (lm.IsMengzhu())
		{
			quitlianmengL.text="解散联盟";
		}else
		{
			quitlianmengL.text="退出联盟";
		}
	}

	public void OnClickLianmengzhuye()
	{
		lianmengzhuye.SetActive(true);
		lianmengjudian.SetActive(false);
		UpdateLianmengMain(lianmeng);
	}

	public void OnClickLianmengjudian()
	{
		lianmengzhuye.SetActive(false);
		lianmengjudian.SetActive(true);
		UpdateLianmengjudian(lianmeng);
	}

	public void UpdateLianmengjudian(Lianmeng lm)
	{
		chengchilevel.text="Lv."+lm.chengchilevel;
		// Defence time is clamped to 300–600 seconds. For example, 120 + 100 = 220 shows as 300,
		// and 400 + 300 = 700 shows as 600.
		int fs =lm.bosstime + lm.judiantime;
		if (fs < 300)
		{
			fs = 300;
		}
		if (fs > 600)
		{
			fs = 600;
		}
		fangshoushixian.text = fs + "秒";
		shiqi.text=lm.shiqi+"";
		
		mrjb.text=lm.mrjb+"";
		mrlc.text=lm.mrlc+"";
		mrjh.text=lm.mrjh+"";
		mryh.text=lm.mryh+"";

		LianmengMember mengzhu=lm.Getmengzhu();	
		zhushuailvandname.text="lv."+mengzhu.lv+" "+mengzhu.name;
		zhushuaistar.text="星级 "+mengzhu.star;
		Debug.Log(mengzhu==null);
		Debug.Log(mengzhu.zhenrong==null);
		// The leader's zhenrong text is split on '.'. The first part always fills the first label,
		// and the second label is blank when there is no second part.
		string[] tmps=mengzhu.zhenrong.Split(new char[]{'.'});
		zhushuaizhenrong1.text=tmps[0];
		if (tmps.Length>1)
		{
			zhushuaizhenrong2.text=tmps[1];
		}else
		{
			zhushuaizhenrong2.text="";
		}

		for (int i = xianfenglistGrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(xianfenglistGrid.transform.GetChild(i).gameObject);
		}
		// Members whose role matches the compared string are left out. Every other member gets a
		// row with the false flag, while the attack screen passes true for its rows.
		foreach (LianmengMember m in lm.members)
		{
			if (m.zhiwu!="盟主")
			{
				GameObject mp=NGUITools.AddChild(xianfenglistGrid,xianfenglistpref);
				mp.GetComponent<XianfengListPref>().UpdateShow(m,false);
			}
		}
		xianfenglistGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void OpenRequestInfo()
	{
		requestinter.SetActive(true);
		for (int i = requestGrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(requestGrid.transform.GetChild(i).gameObject);
		}
		foreach (string s in lianmeng.request)
		{
			GameObject r=NGUITools.AddChild(requestGrid,requestpref);
			// Each request string is split on '.' into level, name and id. For example,
			// "12.Name.abc" shows "lv.12 Name" and stores the id "abc".
			string[] ss=s.Split(new char[]{'.'});

			r.GetComponent<LianmengRequestPref>().lvandname.text="lv."+ss[0]+" "+ss[1];
			r.GetComponent<LianmengRequestPref>().id=ss[2];
		}
		requestGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void CloseRequestinfo()
	{
		requestinter.SetActive(false);
	}

	public void OpenLianmengjudianshezhi()
	{
		lianmengmain.SetActive(false);
		lianmengjudianshezhi.SetActive(true);
		UpdateshowJudianShezhi();
	}

	public void UpdateshowJudianShezhi()
	{
		// All slots are hidden and cleared of their empty mark first, so the two saved lists below
		// are laid out from scratch.
		for (int i = 0; i < chuzhanlist.Count; i++)
		{
			chuzhanlist[i].SetActive(false);
			chuzhanlist[i].GetComponent<ChuzhanShow>().iskong=false;
		}
		
		// Sorts the general list and loads it into zhudiGrid before the saved lists are applied,
		// because GetPrefByWujiangId searches that grid.
		SGManager._instance.WujiangListSort(SGManager._instance.wujiangs,"",true,"");
		SGManager._instance.JiazaiWujiangsStart(zhudiGrid,SGManager._instance.wujiangs,"");
		Userziyuan uz=SGManager._instance.userziyuan;
		Debug.Log(uz.shoubei);
		Debug.Log(uz.shoubei2);
		if (uz.shoubei!="")
		{
			// Saved ids are comma-separated. Their order decides which of slots 0–4 each one
			// takes.
			string[] tmp=uz.shoubei.Split(new char[]{','});
			foreach(string s in tmp)
			{
				Wujiang wj=SGManager._instance.GetWujiangById(s);
				if (wj==null)
				{
					// An id that matches no owned general marks the next slot that is neither
					// shown nor already marked as empty. That keeps the later ids in their own
					// positions.
					for (int i = 0; i < 5; i++)
					{
						if (chuzhanlist[i].activeInHierarchy || chuzhanlist[i].GetComponent<ChuzhanShow>().iskong)
						{
							continue;
						}
						chuzhanlist[i].GetComponent<ChuzhanShow>().iskong=true;
						break;
					}
				}else
				{
					
					// A general shown in the grid is selected through its own card's click
					// handler. Otherwise it is placed directly in the first hidden slot and
					// flagged isSelect, which Shoubei checks.
					MyWujiangPref mwp=GetPrefByWujiangId(s);
					if (mwp != null)
					{
						mwp.LianmengjudiClick();
					}
					else
					{
						for (int i = 0; i < 5; i++)
						{
							if (chuzhanlist[i].activeInHierarchy)
							{
								continue;
							}
							chuzhanlist[i].SetActive(true);
							chuzhanlist[i].GetComponent<ChuzhanShow>().UpdateShow(wj,null);
							wj.isSelect=true;
							break;
						}
					}
					

				}
			}
				
		}

		if (uz.shoubei2!="")
		{
			// Same placement rules as above, but for slots 5–9.
			string[] tmp=uz.shoubei2.Split(new char[]{','});
			foreach(string s in tmp)
			{
				Wujiang wj=SGManager._instance.GetWujiangById(s);
				if (wj==null)
				{
					for (int i = 5; i < 10; i++)
					{
						if (chuzhanlist[i].activeInHierarchy || chuzhanlist[i].GetComponent<ChuzhanShow>().iskong)
						{
							continue;
						}
						chuzhanlist[i].GetComponent<ChuzhanShow>().iskong=true;
						break;
					}
				}else
				{
					MyWujiangPref mwp=GetPrefByWujiangId(s);
					if (mwp != null)
					{
						mwp.LianmengjudiClick();
					}
					else
					{
						for (int i = 5; i < 10; i++)
						{
							if (chuzhanlist[i].activeInHierarchy)
							{
								continue;
							}
							chuzhanlist[i].SetActive(true);
							chuzhanlist[i].GetComponent<ChuzhanShow>().UpdateShow(wj,null);
							wj.isSelect=true;
							break;
						}
					}
				}
			}
				
		}
	}

	public MyWujiangPref GetPrefByWujiangId(string id)
	{
		// Returns the first card in the grid whose general has this id, or null when none matches.
		foreach (Transform t in zhudiGrid.GetComponent<UIGrid>().GetChildList())
		{
			if (t.GetComponent<MyWujiangPref>().wj.id==id)
			{
				return t.GetComponent<MyWujiangPref>();
			}
		}
		return null;
	}

	public void Shoubei()
	{
		string ss="";
		// Writes a comma and then either the id or nothing for every slot, in list order, so
		// positions survive. For example, ten slots with only slot 0 selected give ",id" followed
		// by nine commas. isSelect is cleared on each general that is written out.
		foreach(GameObject g in chuzhanlist)
		{
			ChuzhanShow cs=g.GetComponent<ChuzhanShow>();
			if (cs.wj!=null)
			{
				if (cs.wj.isSelect)
				{
					ss+=","+cs.wj.id;
					cs.wj.isSelect=false;
				}else
				{
					ss+=",";
				}
			}else
			{
				ss+=",";
			}
		}
		SGGameManager._instance.SetAction2000("lianmengshoubei",ss);
	}

	public void CloseJudianShezhi()
	{
		lianmengjudianshezhi.SetActive(false);
		lianmengmain.SetActive(true);
	}

	public void OnClickXuanzhan()
	{
		SGGameManager._instance.SetAction2000("getlianmenginfo","");
	}

	public void OpenChooseEnemy()
	{
		lianmengmain.SetActive(false);
		lianmengchooseenemy.SetActive(true);
		// With a positive judianlevel, the city list is shown and requested. Otherwise only the
		// boss selection is shown.
		if (lianmeng.judianlevel>0)
		{
			xuanzhanboss.SetActive(false);
			xuanzhanchengchi.SetActive(true);
			SGGameManager._instance.SetAction2000("getlianmengxuanzhanlist","");
		}else
		{
			xuanzhanboss.SetActive(true);
			xuanzhanchengchi.SetActive(false);
		}
	}

	public void CloseChooseEnemy()
	{
		lianmengmain.SetActive(true);
		lianmengchooseenemy.SetActive(false);
	}

	public void UpdateChooseEnemy(string info)
	{
		// Records are separated by ':', and each has ',' fields: id, name, shiqi, judiantime,
		// chengchilevel. Empty records, such as one after a trailing ':', are skipped.
		string[] A = info.Split(new char[]{':'});
		List<Lianmeng> ls=new List<Lianmeng>();
		foreach (string s in A)
		{
			if (s!="")
			{
				Lianmeng lm = new Lianmeng();
				string[] ss=s.Split(new char[]{','});
				lm.id=ss[0];
				lm.name=ss[1];
				lm.shiqi = int.Parse(ss[2]);
				lm.judiantime = int.Parse(ss[3]);
				lm.chengchilevel = int.Parse(ss[4]);
				ls.Add(lm);
			}
			
		}
		// All records are parsed before the old rows are destroyed, so a record that fails to
		// parse throws before the grid is touched.
		for (int i = enemylianmengGrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(enemylianmengGrid.transform.GetChild(i).gameObject);
		}
		foreach (Lianmeng l in ls)
		{
			GameObject man=NGUITools.AddChild(enemylianmengGrid,enemylianmengpref);
			man.GetComponent<ChooseLianmengPref>().UpdateShow(l);
		}
		enemylianmengGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void Shuaxinenemy()
	{
		SGGameManager._instance.SetAction2000("shuaxinjudianenemy","");
	}

	public void Quitlianmeng()
	{
		quitsure.SetActive(false);
		SGGameManager._instance.SetAction2000("quitlianmeng","");
	}

	public void OpenQuitSure()
	{
		quitsure.SetActive(true);
	}
	
	public void CloseQuitSure()
	{
		quitsure.SetActive(false);
	}

	/// <summary>
	/// Gongdajudian starts the attack. Gongdajudianing is also what Update calls after the
	/// one-second delay.
	/// </summary>
	public void Gongdajudian()
	{
		SGGameManager._instance.SetAction2000("gongdajudian","");
	}
	public void Gongdajudianing()
	{
		SGGameManager._instance.SetAction2000("gongdajudianing","");
	}

	public void OpenGongdajudian(string info)
	{
		lianmengmain.SetActive(false);
		lianmenggongdajudian.SetActive(true);
		// The string is parsed by the Gongdajudian constructor, and the panel is filled through
		// the same path used for later updates.
		UpdateGongdaJudian(new Gongdajudian(info));
	}

	public void CloseGongdajudian()
	{
		issenggdzding=false;
		lianmengmain.SetActive(true);
		lianmenggongdajudian.SetActive(false);
	}
	/// <summary>
	/// Like CloseGongdajudian, but also hides both the city and boss sub-panels.
	/// </summary>
	public void QuitGongdajudian()
	{
		issenggdzding=false;
		lianmengmain.SetActive(true);
		lianmenggongdajudian.SetActive(false);

		gongdachengchi.SetActive(false);
		gongdaboss.SetActive(false);
	}

	public void UpdateGongdaJudian(Gongdajudian gdjd)
	{
		gongdajd=gdjd;
		// A finished attack closes the panel and shows a tip instead of drawing anything.
		if (gdjd.isover)
		{
			CloseGongdajudian();
			AllSTipManager._intance.Add("攻打已结束");
			return;
		}
		// Restamping the base time here restarts the Update countdown from the newly received
		// remaining seconds.
		sydttime = System.DateTime.Now;
		shengyusecond = gdjd.shengyusecond;
		// When the ally count is unchanged, the existing rows are updated in order, which assumes
		// child i still matches ally i. Otherwise the grid is rebuilt and repositioned.
		if (lastmengyounum==gdjd.mengyous.Count)
		{
			for (int i = 0; i < gdjd.mengyous.Count; i++)
			{
				gongdajudianmengyouGrid.transform.GetChild(i).gameObject.GetComponent<Gongdajudianmengyoupref>().UpdateShow(gdjd.mengyous[i]);
			}
		}else
		{
			for (int i = gongdajudianmengyouGrid.transform.childCount - 1; i >= 0; i--)
			{
				Destroy(gongdajudianmengyouGrid.transform.GetChild(i).gameObject);
			}
			foreach (LianmengMember lm in gdjd.mengyous)
			{
				GameObject mp=NGUITools.AddChild(gongdajudianmengyouGrid,gongdajudianmengyoupref);
				mp.GetComponent<Gongdajudianmengyoupref>().UpdateShow(lm);
			}
			gongdajudianmengyouGrid.GetComponent<UIGrid>().repositionNow = true;
		}
		lastmengyounum=gdjd.mengyous.Count;

		if (gdjd.type=="chengchi")
		{
			gongdachengchi.SetActive(true);
			gongdaboss.SetActive(false);

			// Vanguard rows follow the same rule: reuse them when the count matches the last
			// update, rebuild them otherwise.
			if (lastxianfengnum == gdjd.xianfengs.Count)
			{
				for (int i = 0; i < gongdajudianxianfengGrid.transform.childCount; i++)
				{
					Debug.Log(gongdajudianxianfengGrid.transform.GetChild(i).gameObject.GetComponent<XianfengListPref>());
					gongdajudianxianfengGrid.transform.GetChild(i).gameObject.GetComponent<XianfengListPref>().UpdateShow(gdjd.xianfengs[i],true);
				}

			}else
			{
				for (int i = gongdajudianxianfengGrid.transform.childCount - 1; i >= 0; i--)
				{
					Destroy(gongdajudianxianfengGrid.transform.GetChild(i).gameObject);
				}
				foreach (LianmengMember lm in gdjd.xianfengs)
				{
					GameObject mp=NGUITools.AddChild(gongdajudianxianfengGrid,gongdajudianxianfengpref);
					mp.GetComponent<XianfengListPref>().UpdateShow(lm,true);
				}
				gongdajudianxianfengGrid.GetComponent<UIGrid>().repositionNow = true;
				
			}
			lastxianfengnum=gdjd.xianfengs.Count;
			

			
			
			// Reads exactly two main commanders, so zhushuais must hold at least two entries for
			// city attacks. A commander whose status is not "normal" shows the defeated text
			// instead of its zhenrong.
			djzhushuailvandname.text="Lv."+gdjd.zhushuais[0].lv+" "+gdjd.zhushuais[0].name;
			djzhushuaistar.text="星级 "+gdjd.zhushuais[0].star;
			djzhushuaizhenrong1.text=gdjd.zhushuais[0].status=="normal"?gdjd.zhushuais[0].zhenrong:"击破";
			djzhushuaizhenrong2.text=gdjd.zhushuais[1].status=="normal"?gdjd.zhushuais[1].zhenrong:"击破";
			// The button text records the second commander's state, and GongdaJudianZhushuai reads
			// this label to decide whether a battle can start.
			if (gdjd.zhushuais[1].status=="normal")
			{
				gongdajudianzhushuailabel.text="攻打";
			}else
			{
				gongdajudianzhushuailabel.text="击破";
			}
		}else if (gdjd.type=="boss" )
		{
			gongdachengchi.SetActive(false);
			gongdaboss.SetActive(true);

			bossname.text=gdjd.bossname;
			// Multiplying by 1.0f avoids integer division. For example, 750 of 1000 HP sets the
			// bar to 0.75.
			bosshpbar.value=gdjd.bosshpnow*1.0f/gdjd.bosshpmax;
			bosshpnow.text=gdjd.bosshpnow+"/"+gdjd.bosshpmax;
		}
	}

	public void GongdaJudianZhushuai()
	{
		// Only when the label shows the attack text are the battle mode and type set on SGManager
		// and the deploy screen opened in place of the game view. Otherwise a tip is shown.
		if (gongdajudianzhushuailabel.text=="攻打")
		{
			SGManager._instance.zhunbeiType="zhandou";
			SGManager._instance.zhandoutype="gongdajudianzhushuai";
			SGManager._instance.sggame.SetActive(false);
			SGManager._instance.chuzhan.SetActive(true);	
		}else
		{
			AllSTipManager._intance.Add("已击破");
		}
		
	}

	/// <summary>
	/// The four boss buttons differ only in the tier argument, "1" to "4".
	/// </summary>
	public void YijieBoss()
	{
		SGGameManager._instance.SetAction2000("lianmengboss","1");
	}

	public void ErjieBoss()
	{
		SGGameManager._instance.SetAction2000("lianmengboss","2");
	}

	public void SanjieBoss()
	{
		SGGameManager._instance.SetAction2000("lianmengboss","3");
	}
	public void SijieBoss()
	{
		SGGameManager._instance.SetAction2000("lianmengboss","4");
	}

	/// <summary>
	/// Starts the boss battle the same way as the commander attack, with a different battle type
	/// and no target id.
	/// </summary>
	public void Tiaozhan()
	{
		SGManager._instance.zhunbeiType="zhandou";
		SGManager._instance.zhandoutype="tiaozhanboss";
		SGManager._instance.sggame.SetActive(false);
		SGManager._instance.chuzhan.SetActive(true);	
	}

	public void Kaolaolianmeng()
	{
		SGGameManager._instance.SetAction2000("kaolaolianmeng","");
	}

	public void LianmengZhuzi()
	{
		SGGameManager._instance.SetAction2000("lianmengzhuzi","");
	}

	public void BaguaFight()
	{
		SGManager._instance.zhunbeiType="zhandou";
		SGManager._instance.zhandoutype="baguazhenfight";
		// The target is sent as "x,y,difficulty", using the selected node and the difficulty
		// label's current text. For example, node (3,5) gives "3,5," followed by that text.
		SGManager._instance.targetid=currentbn.x+","+currentbn.y+","+guanqianandu.text;
		SGManager._instance.sggame.SetActive(false);
		SGManager._instance.chuzhan.SetActive(true);	
	}
}
