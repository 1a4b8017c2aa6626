/*
 * Holds the Unity references for the main city interface, switches its panels, fills their labels
 * from SGManager._instance, and sends player actions through SetAction2000. Update runs several
 * frame-driven flows that share fields. The dianjiang sequence uses dianjiangstatus, djTimer,
 * djspd, dianjiangindex and bunosNum. The zhaomu reveal works over zhaomulist and isUping. An
 * hourly countdown calls Shoucheng. Other methods rebuild the duanzao list, compute zhudi rewards,
 * player level experience and the zznum, jknum and zsnum yields, and check free population before
 * requesting a change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public partial class SGGameManager : MonoBehaviour
{
	
	
	
	/// <summary>
	/// Set in Awake to the most recently awakened instance, so it stays null until Awake has run.
	/// </summary>
	public static SGGameManager _instance;



	public List<GameObject> pians = new List<GameObject>();
	public List<GameObject> zhangjies1 = new List<GameObject>();
	public List<GameObject> zhangjies2 = new List<GameObject>();
	public List<GameObject> zhangjies3 = new List<GameObject>();
	public List<GameObject> zhangjies4 = new List<GameObject>();
	public List<GameObject> zhangjies5 = new List<GameObject>();
	/// <summary>
	/// Awake fills this from zhangjies1 to zhangjies5 in that order, so index 0 holds zhangjies1.
	/// </summary>
	public List<List<GameObject>> zhangjies = new List<List<GameObject>>();
	public List<GameObject> zhaomuposs = new List<GameObject>();
	/// <summary>
	/// Cards of the zhaomu draw now on screen. Zhaomuing adds them, and Update destroys and clears
	/// them on the click after every card reports isover.
	/// </summary>
	public List<ZhaomuPrefManager> zhaomulist = new List<ZhaomuPrefManager>();

	public List<GameObject> juexings = new List<GameObject>();
	public List<GameObject> jianghuns = new List<GameObject>();

	public GameObject guanlibtn;

	public GameObject huangjinInter;
	public GameObject dongzhuoInter;
	public GameObject qunxiongInter;
	public GameObject jingzhouInter;
	public GameObject jingnanInter;
	public GameObject zhuxian;
	public GameObject zhuxianMain;
	public GameObject chuzhengMain;
	public GameObject chuzheng;

	public GameObject zhanyi;
	public GameObject zhanyimain;
	public GameObject zhanyiinter;

	public GameObject main;
	public GameObject sgmain;

	public GameObject dianjiangInter;
	public GameObject gongdazhudi;
	public GameObject task;
	public GameObject shop;
	public GameObject mail;
	public GameObject team;
	public GameObject pvpteam;
	public GameObject paihang;
	public GameObject huodong;
	public GameObject weipai;
	public GameObject xianshihuodong;
	public GameObject xianshihuodongmain;
	public GameObject jingcai;
	public GameObject daoju;
	public GameObject duanzao;
	public GameObject lianmeng;
	public GameObject hanshibaozang;
	public GameObject qiandao;
	public GameObject yingxiongqicheng;

	public GameObject yingxiongqichengbtn;

	public UILabel idl;

	public GameObject jiachengyilan;
	public UILabel caijijiacheng;
	public UILabel exp15jiacheng;
	public UILabel exp50jiacheng;
	public UILabel exp100jiacheng;
	public UILabel gold15jiacheng;
	public UILabel jianghunjiacheng;
	public UILabel juexingjiacheng;
	public UILabel jhmr;
	public UILabel jxmr;

	public GameObject weipaiGrid;
	public GameObject weipaiPref;

	public GameObject huodongGrid;
	public GameObject huodongPref;

	public GameObject chongzhihuikuiGrid;
	public GameObject chongzhihuikuiPref;
	public GameObject chongzhihuikuiInter;

	public UILabel huodongname;
	public UILabel huodongtime;
	public UILabel currentchongzhi;

	public UIPanel paihangpanel;
	public GameObject paihangGrid;
	public GameObject paihangPref;
	public UILabel paihangtype;
	public UILabel myrankl;
	public UILabel mynamel;
	public UILabel mypowerl;
	public UILabel mypowertype;

	
	public GameObject buildmail;
	public UIInput bmailname;
	public UIInput bmaildesc;
	public UIInput bmailitem;
	public UIInput bmailtargetid;

	public UILabel maildesc;
	public GameObject mailitemGrid;
	public GameObject mailitempref;
	public GameObject mailGrid;
	public GameObject mailpref;
	
	public UILabel zyname1;
	public UILabel zyname2;
	public UILabel zyname3;
	public UILabel zyname4;
	public UILabel zynum1;
	public UILabel zynum2;
	public UILabel zynum3;
	public UILabel zynum4;

	public UILabel shopname;
	public GameObject shopGrid;
	public GameObject shopItemPref;
	public GameObject shopWindow;
	public string shoptype = "杂货";
	
	public UILabel username;
	public UILabel lv;
	public UILabel lvexp;
	public UILabel liangcao;
	public UILabel gold;
	public UILabel diamond;
	public UILabel jiangyin;
	public UILabel bingfu;
	public UILabel zhudijuan;


	public GameObject zhaomu;
	public GameObject zhaomumain;
	public GameObject zhaomuInter;
	public GameObject zhaomupref;

	public bool isSending;

	/// <summary>
	/// Set once Update has asked the current cards to turn, so that request goes out once per draw.
	/// Zhaomuing resets it.
	/// </summary>
	public bool isUping;

	public GameObject guoguanzhanjiang;

	public UILabel currentjindu;
	public UILabel maxjindu;
	public UILabel currentguanqia;
	public UILabel guanqiatype;
	public UILabel zengfuzhenying;
	public UILabel guanqiabunos;

	public GameObject juexingbtn;
	public GameObject jianghunbtn;

	public GameObject juexing;
	public GameObject jianghun;
	public GameObject zhuxianbtn;

	/// <summary>
	/// While true, Update steps dianjiangindex round the first 12 entries of dianjianglist, calling
	/// Faguang on each entry it reaches.
	/// </summary>
	public bool isdianjianging;
	public int dianjiangindex;
	/// <summary>
	/// Accumulator shared by the isdianjianging cycle and the bunosNum steps. A step happens when
	/// it reaches 0.5, and it is then set back to 0, which drops any excess.
	/// </summary>
	public float djTimer;
	/// <summary>
	/// Remaining extra steps. A positive value moves forward, a negative value moves backward, and
	/// the entry reached when it hits 0 gets Stop.
	/// </summary>
	public int bunosNum;
	public GameObject dianjiangGrid;
	public GameObject dianjiangPref;
	public List<DianjiangPrefManager> dianjianglist = new List<DianjiangPrefManager>();
	/// <summary>
	/// Step speed factor. While dianjiangstatus is "dianjianging", Update sets it to 2, 1.5 or 1
	/// from the slider band.
	/// </summary>
	public float djspd = 1;

	/// <summary>
	/// Countdown in seconds. When it drops to 0 or below, Update moves dianjiangstatus to
	/// "dianjiangover2".
	/// </summary>
	public float wTimer;
	/// <summary>
	/// "dianjianging" drains the slider, "dianjiangover2" shows djsuipians once, and
	/// "dianjiangover3" waits for a button release to close. Empty means idle.
	/// </summary>
	public string dianjiangstatus = string.Empty;

	public UISlider dianjiangSlider;
	public UISprite dianjiangforeword;
	public UILabel dianjiangtext;

	public bool isyaoqingqiecuoing;

	public UILabel ckdia;
	public UILabel ckgold;
	public UILabel ckliangcao;
	public UILabel ckjiangyin;
	public UILabel ckbingfu;
	public UILabel ckminxin;
	public UILabel ckdianjiang;
	public UILabel ckzhudi;

	public GameObject zhaomumanager;

	public GameObject friendnewTip;
	public GameObject mailnewTip;
	public GameObject tasknewTip;
	public GameObject yingxiongqichengnewTip;
	public GameObject huodongnewtip;
	public GameObject taskinternewtip;
	public GameObject achiveinternewtip;

	public GameObject taskGrid;
	public GameObject taskPref;
	public UILabel taskType;

	public GameObject zhanyigrid;
	public GameObject zhanyipref;
	public UILabel zhanyizhangjieindex;
	public UILabel zhanyizhangjiename;
	public List<UILabel> zhanyiguanqianames = new List<UILabel>();
	public List<int> zhanyiguanqiacznums = new List<int>();
	public List<GameObject> zhanyiguanqianamesg = new List<GameObject>();
	public string czyzhangjie = string.Empty;
	public int cind;
	public UILabel citangmane;
	public UILabel shangguname;

	public GameObject maildescShow;
	public MailInfo currenMail;
	public UILabel zhongzhinum;
	public UILabel zhongzhishouyi;
	public UILabel jinkuangnum;
	public UILabel jinkuangshouyi;
	public UILabel zuanshinum;
	public UILabel zuanshishouyi;
	public UILabel renkounum;
	public UILabel minxinshouyi;
	public UILabel needtime;

	public GameObject zhanlibang;
	public GameObject jindubang;
	public GameObject xielibang;
	public GameObject lianmengbang;
	public UILabel phtype;

	public GameObject zhanbaoGrid;
	public GameObject zhanbaoPref;

	public GameObject zhudimain;
	public GameObject zhudizhanbao;
	public GameObject zhudipaihang;
	public GameObject zhudipaihangGrid;
	public GameObject zhudipaihangPref;
	public UILabel zhudiphmynamel;
	public UILabel zhudiphmyrankl;
	public UILabel zhudiphmyduanweil;
	public UILabel zhudiphmypowerl;
	public UILabel paimingbonus;
	public GameObject zhudixiangxiInter;
	public UILabel targetlvandname;
	public UILabel targetzhenrong;
	public GameObject zhudixiangxiresult;
	public UILabel zhudixiangxivicordef;
	public UILabel zhudixiangxijiangli;
	public GameObject zhudizidongjingongbtn;
	public GameObject zhudiputongjingongbtn;	
	public Zhanbao zidongzhudizhanbao;
	public float ZhudixiangxiTimer;
	public string currenttargetuid = string.Empty;
	public List<GongdazhudiPref> zhudienemyprefs = new List<GongdazhudiPref>();
	public List<UISprite> zhudixiangxilist = new List<UISprite>();
	public List<string> zhudixiangxilistwjname = new List<string>();
	public int zhudixiangxiindex =1;

	public Huodonginfo currenthuodong;
	public GameObject daojugrid;
	public GameObject daojupref;

	public MapDaoju currentdaoju;
	public GameObject daojudesc;
	public UILabel daojudescl;
	public UILabel daojunum;
	public GameObject daojuusebtn;
	public GameObject daojusalebtn;


	public GameObject shopbtnmain;
	public GameObject shopzhinter;
	public GameObject shopspinter;
	public GameObject shoplvinter;

	public GameObject zixuandipointer;
	public UILabel zixuandipotype;
	public UILabel zixuandiponuml;
	public int zixuandiponum;

	public GameObject zixuanjianglingInter;
	public GameObject zixuanjianglingGrid;
	public GameObject zixuanjianglingPref;

	public GameObject tiaozhanbtn;
	
	public GameObject zhuxiannanduandjiangli;
	public UILabel nandu;
	public UILabel zhuxianjiangli;
	public UILabel starnum;
	public GameObject zhuxianjiangliyulan;
	public GameObject zhuxianjiangligrid;
	public GameObject zhuxianjianglipref;
	
	public GameObject zhanyijiangliInfo;
	public UILabel zyjljianghuntype;
	public UILabel zyjianghun2jiantao;
	public UILabel zyjianghun4jiantao;

	public UILabel zyshoutongjianglil;
	public UISprite zyshoutongjianglisprite;
	public GameObject zystjlout;
	public UILabel zystjloutl;
	public UISprite zystjloutsprite;
	
	public GameObject zynandu;
	public UILabel zynandul;
	
	public GameObject zhudimeizhoujianglipanel;
	public GameObject zhudimeizhougrid;
	public GameObject zhudimeizhoupref;

	public GameObject zhuojiangshowInter;
	public GameObject zhuojiangshowpref;
	public GameObject zhuojiangshowgrid;
	public GameObject zhuojiangshowbtn;
	public UILabel youxianzhuojiang;

	public GameObject gettip;
	public UILabel gettiplabel;
	/// <summary>
	/// Item picked in the duanzao list. Duanzao sends it and treats only the empty string as no
	/// pick.
	/// </summary>
	public string chooseduanzao;

	public UILabel duanzaoneedcailiao;
	public GameObject duanzaogrid;
	public GameObject duanzaopref;

	public UILabel beilvL;

	/// <summary>
	/// Hour for which UpdateShowNeedTime last called Shoucheng. It starts at 0.
	/// </summary>
	public int hour;

	public UILabel jiponum;
	public string zhudimeizhoujiangliinfos = string.Empty;
	public UILabel jipojiangli;
	public UILabel zhudijifen;
	public UILabel zhudijifenjiangli;

	public UILabel baoshi;

	public string diadelayget = string.Empty;
	
	public GameObject jungongbtn;
	public GameObject xunzhangbtn;
	public GameObject jiyibtn;
	public GameObject gongxunbtn;

	
	public WujiangUIPref jxwjui;
	public WujiangUIPref jhwjui;

	/// <summary>
	/// Pieces passed to ShowDianjiangSuipian when the sequence reaches "dianjiangover2".
	/// </summary>
	public List<string> djsuipians = new List<string>();

	
	
	private void Awake(){
		
		_instance = this;
		
		// Order matters here: zhangjies[i] is zhangjiesN with N = i + 1.
		zhangjies.Add (zhangjies1);
		zhangjies.Add (zhangjies2);
		zhangjies.Add (zhangjies3);
		zhangjies.Add (zhangjies4);
		zhangjies.Add (zhangjies5);
	}
	
	void Start ()
	{

	}
	
	void Update ()
	{
		// One-shot flag. It is cleared before sending, so the action goes out once each time
		// another caller sets it.
		if(isyaoqingqiecuoing){
			isyaoqingqiecuoing = false;
			SetAction2000("yaoqingqiecuoing",string.Empty);
		}
		if(zhudixiangxiInter.activeInHierarchy){
			UpdateShowZhudixiangxiWjFrame();
		}
		// Holding the left button anywhere hides jiachengyilan, so the popup closes on the next
		// click.
		if(UnityEngine.Input.GetMouseButton(0)){
			if(jiachengyilan.activeInHierarchy){
				jiachengyilan.SetActive(false);

			}

		}
		if (wTimer > 0) {
			wTimer -= Time.deltaTime;
			if (wTimer <= 0) {
				dianjiangstatus = "dianjiangover2";
				
			}
			
		}
		
		// The slider drains by 0.1 a second, so from 1 it empties in about 10 seconds. At 0.01 or
		// below it snaps to 0 and calls DianjiangSure. A click calls it too.
		if(dianjiangstatus == "dianjianging"){
			dianjiangtext.text = "单击光标会停下";
			if(dianjiangSlider.value > 0){
				dianjiangSlider.value -= Time.deltaTime * .1f;
				
				if(dianjiangSlider.value > .7f){
					
					dianjiangforeword.color = new Color(0.01f,1,0);//green
					djspd = 2;
				}else if(dianjiangSlider.value > .3f){
					djspd = 1.5f;
					dianjiangforeword.color = new Color(1.00f,0.80f,0);//yellow
				}else {
					djspd = 1;
					dianjiangforeword.color = new Color(1,0,0);//red
				}
				
				if(dianjiangSlider.value <= .01f){
					dianjiangSlider.value = 0;
					DianjiangSure();
				}
			}
			
			if(Input.GetMouseButtonDown(0)){
				
				DianjiangSure();
			}
		}
		// These checks run one after another, so "dianjiangover2" shows the pieces and turns into
		// "dianjiangover3" in the same frame. The label is then set at once.
		if(dianjiangstatus == "dianjiangover2"){
			
			ShowDianjiangSuipian(djsuipians);
			
			dianjiangstatus = "dianjiangover3";
			
		}
		if(dianjiangstatus == "dianjiangover3"){
			dianjiangtext.text = "你获得了下列碎片";
			// A button release closes the pieces view, returns to sgmain and calls Shoucheng.
			if(Input.GetMouseButtonUp(0)){
				dianjiangstatus = string.Empty;
				dianjiangInter.SetActive(false);
				sgmain.SetActive(true);
				Shoucheng();
			}
		}
		
		// Once no card has ismove set, every card that is neither isover nor isUp gets UpdateShow,
		// and isUping blocks repeats. When all cards are isover, a button release destroys them
		// and refreshes the jiangyin, bingfu, baoshi and zhudi labels.
		if(zhaomulist.Count > 0){
			if(IsAllzhaomuMoveOver()){
				if(!IsAllZhaomuUpOver() && !isUping){
					
					foreach(ZhaomuPrefManager z in zhaomulist){
						if(!z.isover && !z.isUp){
							z.UpdateShow();
							isUping = true;
						}
					}
				}
			}
			if(IsAllZhaomuUpOver() && Input.GetMouseButtonUp(0)){
				for(int i = zhaomulist.Count-1;i >=0;i--){
					Destroy(zhaomulist[i].gameObject);
				}
				zhaomulist.Clear();
				zhaomuInter.SetActive(false);
				zhaomumain.SetActive(true);
				jiangyin.text = SGManager._instance.userziyuan.jiangyin.ToString();
				bingfu.text = SGManager._instance.userziyuan.bingfu.ToString();

				baoshi.text = SGManager._instance.userziyuan.baoshi.ToString();

				zhudijuan.text = SGManager._instance.userziyuan.zhudi.ToString();
				Debug.Log("现在"+SGManager._instance.GetDaojuNumByName("现在"));
			}
		}
		
		// djTimer gains djspd * 6 per second. At 60 frames a second and djspd 2 it gains 0.2 a
		// frame, so the light moves every third frame, 20 steps a second. Index 11 wraps to 0, so
		// dianjianglist needs at least 12 entries.
		if(isdianjianging){
			djTimer += djspd * Time.deltaTime*6;
			
			if(djTimer >= .5f){
				djTimer = 0;
				dianjiangindex ++;
				if(dianjiangindex >= 12){
					dianjiangindex -= 12;
				}
				
				dianjianglist[dianjiangindex].Faguang();
				
			}
		}
		
		// These steps lack the factor 6: at djspd 1 a step comes every half second. Faguang fires
		// only for an entry whose sprite green channel is exactly 1. The backward branch wraps 0
		// to 11.
		if(bunosNum != 0){
			if(bunosNum > 0){
				djTimer += djspd * Time.deltaTime;
				if(djTimer >= .5f){
					bunosNum --;
					djTimer = 0;
					dianjiangindex ++;
					if(dianjiangindex >= 12){
						dianjiangindex -= 12;
					}
					if(dianjianglist[dianjiangindex].GetComponent<UISprite>().color.g == 1){
						dianjianglist[dianjiangindex].Faguang();
					}
					if(bunosNum == 0){
						dianjianglist[dianjiangindex].Stop();
					}
					
				}
				
			}else{
				djTimer += djspd * Time.deltaTime;
				if(djTimer >= .5f){
					bunosNum ++;
					djTimer = 0;
					dianjiangindex --;
					if(dianjiangindex < 0){
						dianjiangindex += 12;
					}
					if(dianjianglist[dianjiangindex].GetComponent<UISprite>().color.g == 1){
						dianjianglist[dianjiangindex].Faguang();
					}
					if(bunosNum == 0){
						dianjianglist[dianjiangindex].Stop();
					}
				}
				
			}
		}
		
		// Refreshed each frame while main is shown, which also drives the hourly Shoucheng call.
		if(main.activeInHierarchy){
			UpdateShowNeedTime();
		}
	}

	/// <summary>
	/// Runs each time the object is enabled, so SGManager._instance and its userziyuan must exist
	/// by then.
	/// </summary>
	void OnEnable(){
		UpdateGLD();
	}


	
	/// <summary>
	/// Sends the pick as "shangluoduanzao" through SetAction2000. With the empty string it shows a
	/// tip instead.
	/// </summary>
	public void Duanzao(){
		if(chooseduanzao != string.Empty){
			_instance.SetAction2000("shangluoduanzao",chooseduanzao);
			
		}else{
			AllSTipManager._intance.Add("选择需要锻造的项目");
		}
	}
	
	/// <summary>
	/// The level 60 gate reads the local userziyuan.lv before any panel changes.
	/// </summary>
	public void OpenDuanzao(){
		if(SGManager._instance.userziyuan.lv < 60){
			AllSTipManager._intance.Add("锻造功能60级开启");
			return;
		}
		sgmain.SetActive(false);
		duanzao.SetActive(true);
		UpdateDuanzao();
	}
	
	/// <summary>
	/// The four base entries are always listed. Each of the other three is added only when at least
	/// one of its 图纸 is held. Old rows are destroyed, new ones are built from duanzaopref with the
	/// name in the first child's UILabel, and the materials text waits for a pick.
	/// </summary>
	public void UpdateDuanzao(){
		List<string> sss = new List<string>();
		sss.Add("普通武器");
		sss.Add("普通防具");
		sss.Add("高级武器");
		sss.Add("高级防具");
		if(SGManager._instance.GetDaojuNumByName("青龙偃月刀图纸")>0){
			sss.Add("青龙偃月刀");
		}
		if(SGManager._instance.GetDaojuNumByName("方天画戟图纸")>0){
			sss.Add("方天画戟");
		}
		if(SGManager._instance.GetDaojuNumByName("青缸剑图纸")>0){
			sss.Add("青缸剑");
		}
		for(int i = duanzaogrid.transform.childCount-1;i>=0;i--){
			Destroy(duanzaogrid.transform.GetChild(i).gameObject);
		}
		foreach(string s in sss){
			
			GameObject go = NGUITools.AddChild(duanzaogrid,duanzaopref);
			go.transform.GetChild(0).GetComponent<UILabel>().text = s;
		}
		duanzaogrid.GetComponent<UIGrid>().repositionNow = true;
		duanzaoneedcailiao.text = string.Empty;
		
		
	}
	/// <summary>
	/// The pick is stored even for a name not matched below, which leaves the text as it was. Each
	/// part reads "name xN/held", so "精铁x2/5" means two needed and five held. The three named items
	/// need one of their 图纸 and six each of 玄铁, 乌木 and 花纹钢.
	/// </summary>
	public void UpdateDuanzaocailiao(string s){
		chooseduanzao = s;
		if(s == "普通武器"){
			duanzaoneedcailiao.text = "精铁x2/"+SGManager._instance.GetDaojuNumByName("精铁")+" 橡木x2/"+SGManager._instance.GetDaojuNumByName("橡木");
		}else if(s == "普通防具"){
			duanzaoneedcailiao.text = "精铁x2/"+SGManager._instance.GetDaojuNumByName("精铁")+" 皮革x2/"+SGManager._instance.GetDaojuNumByName("皮革");
		}else if(s == "高级武器"){
			duanzaoneedcailiao.text = "玄铁x2/"+SGManager._instance.GetDaojuNumByName("玄铁")+" 乌木x2/"+SGManager._instance.GetDaojuNumByName("乌木")+" 花纹钢x2/"+SGManager._instance.GetDaojuNumByName("花纹钢");
		}else if(s == "高级防具"){
			duanzaoneedcailiao.text = "精金x2/"+SGManager._instance.GetDaojuNumByName("精金")+" 刚玉x2/"+SGManager._instance.GetDaojuNumByName("刚玉")+" 天蚕丝x2/"+SGManager._instance.GetDaojuNumByName("天蚕丝");
		}else if(s == "方天画戟" || s == "青龙偃月刀" || s == "青缸剑"){
			duanzaoneedcailiao.text = s+"图纸x1/"+SGManager._instance.GetDaojuNumByName(s+"图纸")+" 玄铁x6/"+SGManager._instance.GetDaojuNumByName("玄铁")+" 乌木x6/"+SGManager._instance.GetDaojuNumByName("乌木")+" 花纹钢x6/"+SGManager._instance.GetDaojuNumByName("花纹钢");
		}
	}
	public void CloseDuanzao(){
		sgmain.SetActive(true);
		duanzao.SetActive(false);
	}
	
	/// <summary>
	/// jiponum below 3 shows "/3", below 6 shows "/6", else "/9", each with fixed reward text. The
	/// point reward uses integer division: point 1450 gives (250/100)*3+5 = 11 宝石 and
	/// (450/100)*10+10 = 50 荣誉. At point 1000 the 宝石 term is -1 and shows 0. The loop reads
	/// zhudienemys by the count of zhudienemyprefs.
	/// </summary>
	public void UpdateShowGongdaZhudi(){
		Userzhudi uzd = SGManager._instance.userzhudi;
		if(uzd.jiponum < 3){
			jiponum.text = uzd.jiponum+"/3";
			jipojiangli.text = "宝石x5 荣誉x2";

		}else if(uzd.jiponum < 6){
			jiponum.text = uzd.jiponum+"/6";
			jipojiangli.text = "兵符x1 荣誉x3";
		}else{
			jiponum.text = uzd.jiponum+"/9";
			jipojiangli.text = "宝石x10 荣誉x5";
		}
		zhudijifen.text = uzd.point.ToString();
		zhudijifenjiangli.text = "宝石x"+((((uzd.point-1200)/100)*3+5)<0? 0 : (((uzd.point-1200)/100)*3+5))+" 荣誉x"+(((uzd.point-1000)/100)*10+10);
		Debug.Log(uzd.zhudienemys.Count);
		for(int i=0;i<zhudienemyprefs.Count;i++){
			Debug.Log(uzd.zhudienemys[i]);
			zhudienemyprefs[i].UpdateShow(uzd.zhudienemys[i]);
		}
	}
	
	/// <summary>
	/// The junliang cap is 120 plus 10 per 粮仓 held, so three of them show "/150".
	/// </summary>
	public void UpdateGLD(){
		liangcao.text = SGManager._instance.userziyuan.junliang.ToString()+"/"+(120+SGManager._instance.GetDaojuNumByName("粮仓")*10);
		gold.text = SGManager._instance.userziyuan.gold.ToString();
		diamond.text = SGManager._instance.userziyuan.baoshi.ToString();
		zhudijuan.text = SGManager._instance.userziyuan.zhudi +"/10";
		Debug.Log("宝石和驻地卷："+SGManager._instance.userziyuan.baoshi+"  "+SGManager._instance.userziyuan.zhudi);

	}
	
	/// <summary>
	/// Up to level 20 the need is lv*10. Above that, each level adds (lv/5+1)*10 to the previous
	/// level's need by recursion. Level 21 is 200+50 = 250, and level 25 is 400+60 = 460. Level 60
	/// and above return 0.
	/// </summary>
	public int NeedExpByLv(int lv){
		int ne = 0;
		if(lv <= 20){
			ne = lv * 10;
		}else{
			ne = NeedExpByLv(lv-1) + (lv / 5 + 1) * 10;
		}
		if(lv >= 60){
			ne = 0;
		}
		return ne;
	}
	/// <summary>
	/// The name label uses the general with id "45". At level 60 or above, lvexp is overwritten
	/// with "0/0". The call ends by refreshing the population block and the countdown.
	/// </summary>
	public void UpdateShowsgmain(){
		idl.text = "ID: " + SGManager._instance.id;
		
		Userziyuan a = SGManager._instance.userziyuan;
		username.text = SGManager._instance.GetWujiangByWjId("45").name;
		lv.text = "Lv."+a.lv;
		lvexp.text = a.lvexp+"/" + NeedExpByLv(a.lv); 
		if(a.lv >= 60){
			lvexp.text = "0/0";
		}
		ckdia.text = a.baoshi.ToString();
		ckgold.text = a.gold.ToString();
		ckliangcao.text = a.junliang.ToString()+"/"+(120+SGManager._instance.GetDaojuNumByName("粮仓")*10);
		ckjiangyin.text = a.jiangyin.ToString();
		ckbingfu.text = a.bingfu.ToString();
		ckminxin.text = a.minxin.ToString()+"/300";
		ckdianjiang.text = a.dianjiang.ToString();
		ckzhudi.text = a.zhudi.ToString()+"/30";
		zhudijuan.text = a.zhudi.ToString()+"/10";
		UpdateShowRenKounum();
		UpdateShowNeedTime();

	}
	public void UpdateShowRenKounum(){
		Userziyuan a = SGManager._instance.userziyuan;
		zhongzhinum.text = a.zznum.ToString();
		jinkuangnum.text = a.jknum.ToString();
		zuanshinum.text = a.zsnum.ToString();
		// The rate is 4 for minxin 1 to 100, 5 for 101 to 200, and 6 for 201 to 300. It is 3 at
		// minxin 0 or below. Each of the two tasks with status "1" adds 2, and the label shows
		// rate*25%, so 4 reads 100%.
		int beilv = 4;
		if(a.minxin > 0){
			beilv = (a.minxin-1) / 100 + 4;
		}else{
			beilv = 3;
		}
		Task zcgw = SGManager._instance.GetTask("策士的礼物");
		if(zcgw!= null && zcgw.status == "1"){
			beilv +=2;
		}
		Task zycj = SGManager._instance.GetTask("资源采集");
		if(zycj!= null && zycj.status == "1"){
			beilv +=2;
		}
		beilvL.text = "倍率"+beilv*25+"%";
		// Integer arithmetic runs left to right: zznum 35 at rate 5 gives 35/10 = 3, then 3*5 =
		// 15, then 15/4 = 3. jknum is multiplied by 10 first, and zsnum is divided by 60.
		zhongzhishouyi.text = "粮草+"+ a.zznum/10 * beilv/4;
		jinkuangshouyi.text = "金币+"+ a.jknum*10 * beilv/4;
		zuanshishouyi.text = "宝石+"+ a.zsnum/60 * beilv/4;
		// Free population is lv+60 minus the three counts, the same value the Ad methods check.
		renkounum.text = (a.lv + 60- a.zznum - a.jknum - a.zsnum) +"/"+(a.lv+60);
		minxinshouyi.text = "民心-"+(a.zznum/10 + a.jknum/4 + a.zsnum/2);
	}
	/// <summary>
	/// Shows minutes and seconds to the hour without padding, so 12:34:50 shows "25:10". Shoucheng
	/// runs once per hour change, only in a call made at second 1. If no call lands on that second,
	/// it waits for second 1 of a later minute.
	/// </summary>
	public void UpdateShowNeedTime(){
		DateTime now = SGManager.GetNowTime();
		needtime.text = "" +(59-now.Minute)+":"+(60-now.Second);
		if(hour != now.Hour && now.Second == 1){
			Shoucheng();
			hour = now.Hour;
			
		}
		
		
	}
	
	/// <summary>
	/// Skipped while FriendsManager's zhedangInter is active. Otherwise the tips are refreshed
	/// before "shoucheng" is sent.
	/// </summary>
	public void Shoucheng(){
		if(FriendsManager._instance.zhedangInter.activeInHierarchy){
			return;
		}

		CheckNewTip();
		CheckFriendNewTip();
		SetAction2000("shoucheng",string.Empty);
		Debug.Log("shoucheng!!!!!!");
	}
	public void UpdateGongdazhudi(){
		SetAction2000("updategongdazhudi",string.Empty);
	}
	
	/// <summary>
	/// Needs at least 10 free population: at lv 30 with 50, 20 and 5 placed, 15 are free, so the
	/// action is sent. AdJK needs 1 and AdZS needs 60. The Ad and De methods do nothing while a
	/// friend interface is active.
	/// </summary>
	public void AdZhongzhi(){
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		Userziyuan a = SGManager._instance.userziyuan;
		int zx = a.lv+60- a.zznum - a.jknum - a.zsnum;
		if(zx >= 10){
			SetAction2000("adzhongzhi",string.Empty);
		}
	}
	/// <summary>
	/// A removal is sent only while that count is above 0. DeJK and DeZS follow the same rule.
	/// </summary>
	public void DeZhongzhi(){
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		Userziyuan a = SGManager._instance.userziyuan;
		if(a.zznum > 0){
			SetAction2000("dezhongzhi",string.Empty);
		}

	}
	public void AdJK(){
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		Userziyuan a = SGManager._instance.userziyuan;
		int zx = a.lv+60- a.zznum - a.jknum - a.zsnum;
		if(zx >= 1){
			SetAction2000("adjinkuang",string.Empty);

		}

	}
	public void DeJK(){
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		Userziyuan a = SGManager._instance.userziyuan;
		if(a.jknum > 0){
			SetAction2000("dejinkuang",string.Empty);
		}
	}
	public void AdZS(){
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		Userziyuan a = SGManager._instance.userziyuan;
		int zx = a.lv+60- a.zznum - a.jknum - a.zsnum;
		if(zx >= 60){
			SetAction2000("adzuanshi",string.Empty);

		}

	}
	public void DeZS(){
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		Userziyuan a = SGManager._instance.userziyuan;
		if(a.zsnum > 0){
			SetAction2000("dezuanshi",string.Empty);
		}

	}
	
	/// <summary>
	/// An empty list counts as all over, and the same holds for IsAllzhaomuMoveOver. Update reaches
	/// them only when zhaomulist has entries.
	/// </summary>
	public bool IsAllZhaomuUpOver(){
		foreach(ZhaomuPrefManager z in zhaomulist){
			if(!z.isover){
				return false;
			}
		}
		return true;
	}
	public bool IsAllzhaomuMoveOver(){
		foreach(ZhaomuPrefManager z in zhaomulist){
			if(z.ismove){
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Ignored while the buy window is open. With one jiangyin it draws from currenkachi. With
	/// none, 88 baoshi opens the buy window for a single draw.
	/// </summary>
	public void UseJiangyin(){
		if(ZhaomuManager._instance.buyjiangyinInter.activeInHierarchy){
			return;
		}
		if(SGManager._instance.userziyuan.jiangyin > 0){
			SetAction2000("usejiangyin",ZhaomuManager._instance.currenkachi);
		}else{
			if(SGManager._instance.userziyuan.baoshi >= 88){
				ZhaomuManager._instance.zhaohuannum = 1;
				ZhaomuManager._instance.OpenBuyJiangyinInter();
			}else{
				AllSTipManager._intance.Add("将印和宝石不足");
			}
		}
	}

	/// <summary>
	/// Each missing jiangyin costs 88 baoshi: with 3 held, 880 - 264 = 616 are needed to open the
	/// buy window for ten.
	/// </summary>
	public void UseJiangyin10(){
		if(ZhaomuManager._instance.buyjiangyinInter.activeInHierarchy){
			return;
		}
		if(SGManager._instance.userziyuan.jiangyin >= 10){
			SetAction2000("usejiangyin10",ZhaomuManager._instance.currenkachi);
		}else{
			if(SGManager._instance.userziyuan.baoshi >= (880-SGManager._instance.userziyuan.jiangyin*88)){
				ZhaomuManager._instance.zhaohuannum = 10;
				ZhaomuManager._instance.OpenBuyJiangyinInter();
			}else{
				AllSTipManager._intance.Add("将印和宝石不足");
			}
		}
	}
	
	/// <summary>
	/// Opens the recruit screen on its menu of pools, with the seal and tally counts.
	/// </summary>
	public void Zhaomu(){
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		main.SetActive(false);
		zhaomu.SetActive(true);
		zhaomumain.SetActive(true);
		zhaomuInter.SetActive(false);
		ZhaomuManager zm = ZhaomuManager._instance;
		// Every ZhaomuManager sub window is hidden, so one left open on an earlier visit doesn't
		// show over its main.
		zm.jiangyinInter.SetActive(false);
		zm.bingfuInter.SetActive(false);
		zm.zhenyingInter.SetActive(false);
		zm.xuyuanInter.SetActive(false);
		zm.buyjiangyinInter.SetActive(false);
		zm.buyjiangyinInter2.SetActive(false);
		zm.main.SetActive(true);
		zm.UpdateShow();
		jiangyin.text = SGManager._instance.userziyuan.jiangyin.ToString();
		bingfu.text = SGManager._instance.userziyuan.bingfu.ToString();
	}
	
	/// <summary>
	/// Shows the draw held in SGManager.zhaomulist: one card per general, gliding to its place in
	/// zhaomuposs. Update turns the cards over once all have arrived and closes the draw on the
	/// next click.
	/// </summary>
	public void Zhaomuing(){
		zhaomumain.SetActive(false);
		zhaomuInter.SetActive(true);
		// Reset so Update can start turning this draw's cards.
		isUping = false;
		for(int i = 0; i < SGManager._instance.zhaomulist.Count; i++){
			GameObject go = NGUITools.AddChild(zhaomuInter, zhaomupref);
			ZhaomuPrefManager z = go.GetComponent<ZhaomuPrefManager>();
			z.Init(SGManager._instance.zhaomulist[i]);
			// Cards past the count of zhaomuposs are added without a Move and stay where AddChild
			// put them.
			if(i < zhaomuposs.Count){
				z.Move(zhaomuposs[i]);
			}
			zhaomulist.Add(z);
		}
	}
}
