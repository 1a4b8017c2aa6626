/*
 * Builds the battle result screen and sends the player back afterwards. UpdateShow sets the win or
 * lose banner, the grade stars and the bonus line from SGManager's zhandoupingjia, clears both
 * grids, then adds one ZhandouResultExpManager row per Wujiang and one ZhandouResultItem per
 * reward, reading either SGManager's currentMap or a '|'-separated result string. Fanhui and
 * FanhuiAction pick the screen to return to from zhandoutype, the panels that are active, and
 * guide counters read through GetDaojuNumByName. The static _instance is set in Awake and lets
 * ZhandouResultItem reach itemdesc.
 */
using UnityEngine;
using System.Collections.Generic;
public class ZhandouResultManager : MonoBehaviour {

	public static ZhandouResultManager _instance;
	public UILabel vicordef;
	public GameObject wjgrid;
	public GameObject wjpref;
	public GameObject itemgrid;
	public GameObject itempref;
	public GameObject def;
	public UILabel pingjia;
	public UILabel pingjiajc;
	public UILabel pingjiasp;
	public List<UISprite> stars;
	public GameObject pingjiag;
	public GameObject itemdesc;
	public UILabel itemdescl;

	/// <summary>
	/// Each new instance replaces _instance, so other scripts reach the one that woke most
	/// recently.
	/// </summary>
	void Awake () {
		_instance = this;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// A non-empty zdresultinfo hides the grade group and takes the string path below; an empty one
	/// reads currentMap.
	/// </summary>
	public void UpdateShow(bool isvic=true,string zdresultinfo=""){
		if (zdresultinfo!=string.Empty) {
			pingjiag.SetActive(false);
		}else{
			pingjiag.SetActive(true);
		}

		if (isvic) {
			vicordef.text="胜利";
			def.SetActive(false);
		}else{
			vicordef.text="失败";
			def.SetActive(true);
		}

		pingjia.text=SGManager._instance.zhandoupingjia;

		SGManager.ChangeSlevelColor(pingjia,pingjia.text);

		// S lights every star, A the first two, B the first one and D none; C or any other grade
		// leaves the sprites as they were last set.
		if (pingjia.text=="S") {
			for (int i = 0; i < stars.Count; i++) {
				stars[i].spriteName="result_star";
			}
		}else if (pingjia.text=="A") {
			for (int i = 0; i < stars.Count; i++) {
				if (i<2) {
					stars[i].spriteName="result_star";
				}else{
					stars[i].spriteName="result_star_dim";
				}
			}
		}else if(pingjia.text=="B"){
			for (int i = 0; i < stars.Count; i++) {
				if (i<1) {
					stars[i].spriteName="result_star";
				}else{
					stars[i].spriteName="result_star_dim";
				}
			}
		}else if (pingjia.text == "D") {
			for (int i = 0; i < stars.Count; i++) {
				stars[i].spriteName="result_star_dim";
			}
		}

		// Bonus shown: 10% for C or any unlisted grade, 15% for B, 20% for A, 25% for S; D shows
		// no bonus line.
		string jiacheng="10%";
		if (pingjia.text == "C") {
			jiacheng="10%";
		}else if (pingjia.text == "B") {
			jiacheng="15%";
		}else if (pingjia.text == "A") {
			jiacheng="20%";
		}else if (pingjia.text == "S") {
			jiacheng="25%";
		}
		if (pingjia.text == "D") {
			pingjiajc.text=string.Empty;
		}else{
			pingjiajc.text="经验和金币及将魂额外增加"+jiacheng;
		}
		pingjiasp.text=string.Empty;

		// Unity defers Destroy to the end of the frame, so childCount does not shrink during the
		// loop; counting downwards keeps every index valid either way.
		for (int i = wjgrid.transform.childCount-1; i >=0; i--) {
			Destroy(wjgrid.transform.GetChild(i).gameObject);
		}
		for (int i = itemgrid.transform.childCount-1; i >=0; i--) {
			Destroy(itemgrid.transform.GetChild(i).gameObject);
		}
		if (zdresultinfo==string.Empty) {
			// When a ZhandouManager exists, only zhujues whose teamcode matches its teamcode get a
			// row; without one, every entry gets a row. Each row receives the map's full exp.
			foreach (ZhandouWujiang w in SGManager._instance.currentMap.zhujues) {
				if (ZhandouManager._instance!=null) {
					if (w.teamcode!=ZhandouManager._instance.teamcode) {
						continue;
					}
				}
				Wujiang wujiang=SGManager._instance.GetWujiangById(w.id);
				GameObject go=NGUITools.AddChild(wjgrid,wjpref);
				go.GetComponent<ZhandouResultExpManager>().UpdateShow(wujiang,SGManager._instance.currentMap.exp);
			}
			wjgrid.GetComponent<UIGrid>().repositionNow=true;

			// Gold gets its own entry only when it is positive.
			if(SGManager._instance.currentMap.gold>0){
				GameObject go=NGUITools.AddChild(itemgrid,itempref);
				go.GetComponent<ZhandouResultItem>().UpdateShow("金币",SGManager._instance.currentMap.gold,null);
			}
			foreach (string  s in SGManager._instance.currentMap.items) {
				// Each entry splits on commas into name, count, a type tag and, for type
				// "jianghun", a fourth field for the Jianghun constructor; e.g. "X,2,jianghun,D"
				// gives count 2 and a Jianghun built from "D". Fewer than three fields or a
				// non-numeric count throws.
				string[] dd=s.Split(',');
				GameObject go=NGUITools.AddChild(itemgrid,itempref);
				go.GetComponent<ZhandouResultItem>().UpdateShow(dd[0],int.Parse(dd[1]),dd[2]=="jianghun" ?new Jianghun(dd[3]):null);
			}
			itemgrid.GetComponent<UIGrid>().repositionNow=true;
		}else{
			// Fields split on '|': 0 is the exp for each Wujiang, 1 the gold, 2 the '&'-joined
			// item entries, and 3 onward the Wujiang ids; e.g. "100|50|a,1,x|w1|w2" gives w1 and
			// w2 100 exp each and 50 gold.
			string[] spp=zdresultinfo.Split('|');
			List<string> yuan=new List<string>();
			for (int i = 3; i < spp.Length; i++) {
				yuan.Add(spp[i]);
			}
			List<string> spp1=new List<string>();
			string[] spp2=spp[2].Split(new char[]{'&'},System.StringSplitOptions.RemoveEmptyEntries);
			foreach (string s in spp2) {
				spp1.Add(s);
			}

			// Rows follow the order of SGManager.wujiangs rather than the id order in the string,
			// and ids with no matching Wujiang get no row.
			foreach (Wujiang w in SGManager._instance.wujiangs) {
				if(yuan.Contains(w.id)){
					Wujiang wujiang=SGManager._instance.GetWujiangById(w.id);
					GameObject go=NGUITools.AddChild(wjgrid,wjpref);
					go.GetComponent<ZhandouResultExpManager>().UpdateShow(wujiang,int.Parse(spp[0]));
				}
			}
			wjgrid.GetComponent<UIGrid>().repositionNow=true;


			if(int.Parse(spp[1])>0){
				GameObject go1=NGUITools.AddChild(itemgrid,itempref);
				go1.GetComponent<ZhandouResultItem>().UpdateShow("金币",int.Parse(spp[1]),null);
			}
			foreach (string  s in spp1) {
				string[] dd=s.Split(',');
				GameObject go=NGUITools.AddChild(itemgrid,itempref);
				// An entry whose count field is 武将 is shown with count 1 instead of being parsed.
				if(dd[1]=="武将"){
					go.GetComponent<ZhandouResultItem>().UpdateShow(dd[0],1,dd[2]=="jianghun" ?new Jianghun(dd[3]):null);
				}else{
					go.GetComponent<ZhandouResultItem>().UpdateShow(dd[0],int.Parse(dd[1]),dd[2]=="jianghun" ?new Jianghun(dd[3]):null);
				}
			}
			itemgrid.GetComponent<UIGrid>().repositionNow=true;
		}
	}

	/// <summary>
	/// Leaves the result screen first, then opens the Wujiang list and queues a tip.
	/// </summary>
	public void Qianghuajianghun(){
		Fanhui ();
		SGGameManager._instance.MyWujiangs();
		AllSTipManager._intance.Add("将魂能大幅提升武将能力，建议都装备上");
	}

	public void Fanhui(){
		// Does nothing while a friend interaction is active; only zhandoutype "gongdazhudi"
		// returns directly, and every other type sends "checkzhanyishijian" through SetAction2000.
		if (FriendsManager._instance.IsFriendInterActive()) {
			return;
		}
		if (SGManager._instance.zhandoutype == "gongdazhudi") {
			FanhuiAction();
		}else{
			SGGameManager._instance.SetAction2000("checkzhanyishijian",string.Empty);
		}
	}

	public void FanhuiAction(){
		// If the battle panel is still active, it and the result screen both close and the stage
		// list is refreshed; otherwise only the result screen closes and the active panel behind
		// it is refreshed.
		if (SGManager._instance.zhandou.activeInHierarchy) {
			SGManager._instance.zhandouresult.SetActive(false);
			SGManager._instance.zhandou.SetActive(false);

			SGManager._instance.sggame.SetActive(true);
			SGGameManager._instance.UpdateZhanyiGuanqia(SGGameManager._instance.cind,SGGameManager._instance.czyzhangjie);

			Debug.Log("引导"+SGManager._instance.GetDaojuNumByName("引导"));
			// Guide counter 4, 7, 9 or 11, or 6 when the main-line guide counter is 2, 4, 6 or 8,
			// steps back twice and calls YindaoSwitch; any other value changes nothing here.
			if(SGManager._instance.GetDaojuNumByName("引导")==4){

				SGGameManager._instance.Fanhui();
				SGGameManager._instance.Fanhui();

				SGManager._instance.YindaoSwitch();
			}else if(SGManager._instance.GetDaojuNumByName("引导")==6){
				if (SGManager._instance.GetDaojuNumByName("引导主线")==2||SGManager._instance.GetDaojuNumByName("引导主线")==4||SGManager._instance.GetDaojuNumByName("引导主线")==6||
				    SGManager._instance.GetDaojuNumByName("引导主线")==8) {
					SGGameManager._instance.Fanhui();
					SGGameManager._instance.Fanhui();

					SGManager._instance.YindaoSwitch();
				}
			}else if(SGManager._instance.GetDaojuNumByName("引导")==7){
				SGGameManager._instance.Fanhui();
				SGGameManager._instance.Fanhui();

				SGManager._instance.YindaoSwitch();
			}else if(SGManager._instance.GetDaojuNumByName("引导")==9){
				SGGameManager._instance.Fanhui();
				SGGameManager._instance.Fanhui();
				
				SGManager._instance.YindaoSwitch();
			}else if(SGManager._instance.GetDaojuNumByName("引导")==11){
				SGGameManager._instance.Fanhui();
				SGGameManager._instance.Fanhui();
				
				SGManager._instance.YindaoSwitch();
			}
		}else{
			SGManager._instance.zhandouresult.SetActive(false);
			SGManager._instance.sggame.SetActive(true);
			SGManager._instance.guanqiaDesc.SetActive(false);
			SGManager._instance.zhuxianguanqiadesc.SetActive(false);


			// On this path, guide counter 4 steps back three times instead of twice.
			if(SGManager._instance.GetDaojuNumByName("引导")==4){
				SGGameManager._instance.Fanhui();
				SGGameManager._instance.Fanhui();
				SGGameManager._instance.Fanhui();
				SGManager._instance.YindaoSwitch();
			}
			// These checks run in order and more than one can fire; an active team panel returns
			// early, which skips the zhuxian, jianghun and juexing refreshes.
			if (SGGameManager._instance.gongdazhudi.activeInHierarchy) {
				if(SGManager._instance.userzhudi.AllOver()){
					SGGameManager._instance.UpdateGongdazhudi();
				}
			}
			if (SGGameManager._instance.guoguanzhanjiang.activeInHierarchy) {
				SGGameManager._instance.Guoguanzhanjiang();
			}
			if (SGGameManager._instance.team.activeInHierarchy) {
				TeamManager._instance.ChooseWjBackMain();
				SGGameManager._instance.TeamBackMain();
				return;
			}
			if (SGGameManager._instance.zhuxian.activeInHierarchy) {
				SGGameManager._instance.UpdateZhangjie(-1);
			}
			// For both the jianghun and juexing panels, piannow 1 to 4 picks the section to
			// rebuild; any other value rebuilds nothing.
			if(SGGameManager._instance.jianghun.activeInHierarchy){

				if (SGManager._instance.piannow==1) {
					SGGameManager._instance.Zhurong ();
				}else if(SGManager._instance.piannow==2){
					SGGameManager._instance.Nvwa ();
				}else if(SGManager._instance.piannow==3){
					SGGameManager._instance.Chiyou ();
				}else if(SGManager._instance.piannow==4){
					SGGameManager._instance.Pangu ();
				}

			}
			if (SGGameManager._instance.juexing.activeInHierarchy) {
				if (SGManager._instance.piannow==1) {
					SGGameManager._instance.Qinglong();
				}else if(SGManager._instance.piannow==2){
					SGGameManager._instance.Baihu();
				}else if(SGManager._instance.piannow==3){
					SGGameManager._instance.Zhuque();
				}else if(SGManager._instance.piannow==4){
					SGGameManager._instance.Xuanwu();
				}
			}
		}
	}
}
