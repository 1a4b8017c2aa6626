/*
 * Drives the hub screens reached from buttons: the event list and its recharge-reward panel, the
 * bonus timers, the level-gated challenge and event entries, the item bag with its filters and
 * sorting, and the alliance, treasure, sign-in, story chapter, shrine and ancient-land panels.
 * Most handlers take one of two paths. Some toggle GameObjects and fill an NGUI grid from lists
 * held on SGManager._instance. Others call SetAction2000 with an action name, and a separate
 * Open... or Enter... method later receives the reply and shows the screen. Grids are rebuilt the
 * same way each time: destroy children from the last index down, add prefab instances with
 * NGUITools.AddChild, then set UIGrid.repositionNow. State shared between calls sits in fields
 * such as currentdaoju, currenthuodong, zixuandiponum and the nandu label, and in SGManager fields
 * such as piannow and zhandoutype.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public partial class SGGameManager : MonoBehaviour {

	//活动
	public void Huodong(){
		// Returns at once while FriendsManager reports a friend interaction as active, so the
		// event screen never opens over it.
		if(FriendsManager._instance.IsFriendInterActive())return;
		main.SetActive(false);
		huodong.SetActive(true);
		InitHuodong();
	}
	
	public void HuodongBack(){
		main.SetActive(true);
		huodong.SetActive(false);
		Shoucheng();
	}
	
	public void InitHuodong(){
		// Children are destroyed by index from the end. Object.Destroy only takes effect at the
		// end of the frame, so the loop sees a stable childCount.
		for(int i = huodongGrid.transform.childCount - 1; i >= 0; i--){
			GameObject.Destroy(huodongGrid.transform.GetChild(i).gameObject);
		}
		// The "英雄启程" entry is not taken from the huodonginfo list; it is built here with hdtype
		// "yingxiong". It appears only when exactly one item of that name is held, so a count of 0
		// or 2 hides it.
		if(SGManager._instance.GetDaojuNumByName("英雄启程") == 1){
			Huodonginfo hdinfo = new Huodonginfo();
			hdinfo.name = "英雄启程";
			hdinfo.hdtype = "yingxiong";
			GameObject obj = NGUITools.AddChild(huodongGrid, huodongPref);
			obj.GetComponent<HuodongPref>().UpdateShow(hdinfo);
		}
		foreach(Huodonginfo hdinfo in SGManager._instance.huodonginfo){
			// Events from the shared list are shown only while IsInTime returns true; expired or
			// future events are skipped.
			if(hdinfo.IsInTime()){
				GameObject obj = NGUITools.AddChild(huodongGrid, huodongPref);
				obj.GetComponent<HuodongPref>().UpdateShow(hdinfo);
			}
		}
		huodongGrid.GetComponent<UIGrid>().repositionNow = true;
		// Name and time labels are cleared and the recharge panel is hidden until UpdateHuodong is
		// called for a chosen event.
		huodongname.text = string.Empty;
		huodongtime.text = string.Empty;
		chongzhihuikuiInter.SetActive(false);
	}
	
	public void UpdateHuodong(){
		// Redraws whichever event was last passed to UpdateHuodong(Huodonginfo), using the stored
		// currenthuodong.
		UpdateHuodong(currenthuodong);
	}
	
	public void UpdateHuodong(Huodonginfo hd){
		currenthuodong = hd;
		// Only hdtype "chongzhi" has a detail panel here. For any other type the event is stored
		// in currenthuodong and nothing else changes.
		if(hd.hdtype == "chongzhi"){
			chongzhihuikuiInter.SetActive(true);
			huodongname.text = hd.name;
			// Year, month and day are joined with dots and no zero padding, so single-digit months
			// and days show one digit.
			huodongtime.text = hd.starttime.Year + "." + hd.starttime.Month + "." + hd.starttime.Day + " - " + hd.endtime.Year + "." + hd.endtime.Month + "." + hd.endtime.Day;
			Achieve ac = SGManager._instance.GetAchieve(10006);
			int num = 0;
			// Progress is the tasknum of achieve 10006, or 0 when the player has no such achieve.
			if(ac != null)num = ac.tasknum;
			// The shown progress is capped at 1666: tasknum 2000 shows "1666/1666", and 500 shows
			// "500/1666".
			currentchongzhi.text = (num > 1666 ? 1666 : num) + "/1666";
			for(int i = chongzhihuikuiGrid.transform.childCount - 1; i >= 0; i--){
				GameObject.Destroy(chongzhihuikuiGrid.transform.GetChild(i).gameObject);
			}
			foreach(Achieve achieve in SGManager._instance.achieves){
				// One reward row is built for every achieve with an id above 10000, in the order
				// of the shared achieves list.
				if(achieve.id > 10000){
					GameObject obj = NGUITools.AddChild(chongzhihuikuiGrid, chongzhihuikuiPref);
					obj.GetComponent<ChongzhihuikuiPref>().UpdateShow(achieve);
				}
			}
			chongzhihuikuiGrid.GetComponent<UIGrid>().repositionNow = true;
		}
	}
	
	//加成
	public void OnClickJiachengyilan(){
		jiachengyilan.SetActive(true);
		UpdateJiachengyilan();
	}
	
	public void UpdateJiachengyilan(){
		// The variables are not in label order: tasktmp1 feeds caijijiacheng, 2 exp50, 3 exp15, 4
		// gold15, 5 exp100, 6 jianghunjiacheng and 7 juexingjiacheng.
		Task tasktmp1 = SGManager._instance.GetTask("资源采集");
		Task tasktmp2 = SGManager._instance.GetTask("经验加成");
		Task tasktmp3 = SGManager._instance.GetTask("猛将的礼物");
		Task tasktmp4 = SGManager._instance.GetTask("策士的礼物");
		Task tasktmp5 = SGManager._instance.GetTask("经验加成2");
		Task tasktmp6 = SGManager._instance.GetTask("将魂加成");
		Task tasktmp7 = SGManager._instance.GetTask("觉醒加成");
		// A timer runs only when the task status is "1" and its refreshDate is still ahead;
		// otherwise the label reads zero time.
		if(tasktmp6.status == "1" && tasktmp6.refreshDate > DateTime.Now){
			TimeSpan ts = tasktmp6.refreshDate - SGManager.GetNowTime();
			// Minutes round up when seconds are left over: 1 day 2 h 5 min 30 s shows "1天2时6分",
			// while 1 day 2 h 5 min 0 s shows "1天2时5分".
			jianghunjiacheng.text = ts.Days + "天" + ts.Hours + "时" + (ts.Seconds > 0 ? (ts.Minutes + 1) : ts.Minutes) + "分";
		}else{
			jianghunjiacheng.text = "0天0时0分";
		}
		if(tasktmp7.status == "1" && tasktmp7.refreshDate > DateTime.Now){
			TimeSpan ts = tasktmp7.refreshDate - SGManager.GetNowTime();
			juexingjiacheng.text = ts.Days + "天" + ts.Hours + "时" + (ts.Seconds > 0 ? (ts.Minutes + 1) : ts.Minutes) + "分";
		}else{
			juexingjiacheng.text = "0天0时0分";
		}
		if(tasktmp1.status == "1" && tasktmp1.refreshDate > DateTime.Now){
			TimeSpan ts = tasktmp1.refreshDate - SGManager.GetNowTime();
			caijijiacheng.text = ts.Days + "天" + ts.Hours + "时" + (ts.Seconds > 0 ? (ts.Minutes + 1) : ts.Minutes) + "分";
		}else{
			caijijiacheng.text = "0天0时0分";
		}
		if(tasktmp5.status == "1" && tasktmp5.refreshDate > DateTime.Now){
			TimeSpan ts = tasktmp5.refreshDate - SGManager.GetNowTime();
			exp100jiacheng.text = ts.Days + "天" + ts.Hours + "时" + (ts.Seconds > 0 ? (ts.Minutes + 1) : ts.Minutes) + "分";
		}else{
			exp100jiacheng.text = "0天0时0分";
		}
		if(tasktmp2.status == "1" && tasktmp2.refreshDate > DateTime.Now){
			TimeSpan ts = tasktmp2.refreshDate - SGManager.GetNowTime();
			exp50jiacheng.text = ts.Days + "天" + ts.Hours + "时" + (ts.Seconds > 0 ? (ts.Minutes + 1) : ts.Minutes) + "分";
		}else{
			exp50jiacheng.text = "0天0时0分";
		}
		if(tasktmp3.status == "1" && tasktmp3.refreshDate > DateTime.Now){
			TimeSpan ts = tasktmp3.refreshDate - SGManager.GetNowTime();
			exp15jiacheng.text = ts.Days + "天" + ts.Hours + "时" + (ts.Seconds > 0 ? (ts.Minutes + 1) : ts.Minutes) + "分";
		}else{
			exp15jiacheng.text = "0天0时0分";
		}
		if(tasktmp4.status == "1" && tasktmp4.refreshDate > DateTime.Now){
			TimeSpan ts = tasktmp4.refreshDate - SGManager.GetNowTime();
			gold15jiacheng.text = ts.Days + "天" + ts.Hours + "时" + (ts.Seconds > 0 ? (ts.Minutes + 1) : ts.Minutes) + "分";
		}else{
			gold15jiacheng.text = "0天0时0分";
		}
	}
	
	//管理
	public void Guanli(){
		// Switches from the game view to the management view and sets FriendsManager.islistening
		// to false.
		SGManager._instance.sggame.SetActive(false);
		SGManager._instance.guanli.SetActive(true);
		FriendsManager._instance.islistening = false;
	}
	
	#region 过关斩将
	public void Guoguanzhanjiang(){
		// The action is logged with a timestamp before the level check, so refused attempts are
		// also recorded.
		SGManager._instance.AddCaozuojilu("过关斩将:" + DateTime.Now);
		if(SGManager._instance.userziyuan.lv < 30){
			AllSTipManager._intance.Add("需要30级才能过关斩将");
			return;
		}
		// zhandoutype is set before the request so that later battle handling sees this mode; the
		// reply comes back through OpenGuoguanzhanjiang.
		SGManager._instance.zhandoutype = "guoguanzhanjiang";
		SetAction2000("getggzjinfo", string.Empty);
	}
	
	public void OpenGuoguanzhanjiang(string info){
		chuzhengMain.SetActive(false);
		guoguanzhanjiang.SetActive(true);
		UpdateGuoguanzhanjiang(info);
	}
	
	public void UpdateGuoguanzhanjiang(string info){
		// The reply needs at least six comma-separated fields. Field 0 is the current grade code,
		// field 1 the best grade code, and fields 2 to 5 are shown as raw text. Fewer fields throw
		// IndexOutOfRangeException.
		string[] strs = info.Split(',');
		currentjindu.text = GetGGStr(strs[0]);
		// The best grade is shown one step lower: field "3" becomes "2" and displays "B".
		maxjindu.text = GetGGStr(strs[1], true);
		currentguanqia.text = strs[2];
		guanqiatype.text = strs[3];
		zengfuzhenying.text = strs[4];
		guanqiabunos.text = strs[5];
	}
	#endregion
	
	#region 精彩活动
	public void OpenXianshihuodong(){
		chuzhengMain.SetActive(false);
		xianshihuodong.SetActive(true);
		// Shows the event hub's main page and hides the 精彩 page, which Jingcai's reply opens
		// later.
		xianshihuodongmain.SetActive(true);
		jingcai.SetActive(false);
	}
	
	public void Jingcai(){
		if(SGManager._instance.userziyuan.lv < 30){
			AllSTipManager._intance.Add("需要30级才能进入");
			return;
		}
		SetAction2000("getjingcaiinfo", string.Empty);
	}
	
	/// <summary>
	/// The reply parts are passed unchanged to JingcaiManager after the hub's main page is swapped
	/// for the 精彩 page.
	/// </summary>
	public void OpenJingcai(string info, string p2, string p3, string p4, string p5){
		xianshihuodongmain.SetActive(false);
		jingcai.SetActive(true);
		JingcaiManager._instance.UpdateJingcai(info, p2, p3, p4, p5);
	}
	#endregion
	
	/// <summary>
	/// Maps codes "0" to "11" to grades C, C+, B, B+ up to SSS+. Any other string, including empty,
	/// gives an empty result. With islishi set the code drops by one first ("5" gives "4", shown as
	/// "A"), but "0" and empty are not shifted. A non-numeric code with islishi throws
	/// FormatException from int.Parse.
	/// </summary>
	public string GetGGStr(string str, bool islishi = false){
		if(islishi && str != "0" && str != string.Empty){
			str = (int.Parse(str) - 1) + string.Empty;
		}
		string result = string.Empty;
		if(str == "0")result = "C";
		else if(str == "1")result = "C+";
		else if(str == "2")result = "B";
		else if(str == "3")result = "B+";
		else if(str == "4")result = "A";
		else if(str == "5")result = "A+";
		else if(str == "6")result = "S";
		else if(str == "7")result = "S+";
		else if(str == "8")result = "SS";
		else if(str == "9")result = "SS+";
		else if(str == "10")result = "SSS";
		else if(str == "11")result = "SSS+";
		return result;
	}
	
	#region 道具
	public void AddDipoNum(){
		// The count stays within 0 to currentdaoju.num, and the label shows it as "count/held".
		if(zixuandiponum < currentdaoju.num){
			zixuandiponum++;
			zixuandiponuml.text = zixuandiponum + "/" + currentdaoju.num;
		}
	}
	
	public void DeDipoNum(){
		if(zixuandiponum > 0){
			zixuandiponum--;
			zixuandiponuml.text = zixuandiponum + "/" + currentdaoju.num;
		}
	}
	
	/// <summary>
	/// Cycles 剑 → 枪 → 骑 → 策 → 弓 → 剑. Label text outside this set is left as it is.
	/// </summary>
	public void ChangeDipoType(){
		if(zixuandipotype.text == "帝魄*剑"){
			zixuandipotype.text = "帝魄*枪";
		}else if(zixuandipotype.text == "帝魄*枪"){
			zixuandipotype.text = "帝魄*骑";
		}else if(zixuandipotype.text == "帝魄*骑"){
			zixuandipotype.text = "帝魄*策";
		}else if(zixuandipotype.text == "帝魄*策"){
			zixuandipotype.text = "帝魄*弓";
		}else if(zixuandipotype.text == "帝魄*弓"){
			zixuandipotype.text = "帝魄*剑";
		}
	}
	
	public void UseYuanpo(){
		// The payload is "name,type,count", for example "帝魄,帝魄*剑,3".
		SetAction2000("usenomapdaoju", currentdaoju.name + "," + zixuandipotype.text + "," + zixuandiponum);
	}
	
	/// <summary>
	/// Fills the picker with SSR generals from wujiangtujians. 普通 takes ids below 82, 特殊 takes ids
	/// of 82 and up, and 银 takes only generals HasThisWujiang reports the player owns. Any other
	/// item name changes nothing.
	/// </summary>
	public void UpdateWujiangzixuan(){
		if(currentdaoju.name == "帅印*普通"){
			zixuandipointer.SetActive(false);
			zixuanjianglingInter.SetActive(true);
			for(int i = zixuanjianglingGrid.transform.childCount - 1; i >= 0; i--){
				GameObject.Destroy(zixuanjianglingGrid.transform.GetChild(i).gameObject);
			}
			// The Debug.Log calls only write to the console and do not affect the list.
			Debug.Log(SGManager._instance.wujiangtujians.Count);
			foreach(Wujiang wj in SGManager._instance.wujiangtujians){
				Debug.Log(wj.wujiangid + "  " + wj.ur);
				if(wj.wujiangid < 82 && wj.ur == "SSR"){
					GameObject obj = NGUITools.AddChild(zixuanjianglingGrid, zixuanjianglingPref);
					obj.GetComponent<choosezixuan>().wjname.text = wj.name;
				}
			}
			zixuanjianglingGrid.GetComponent<UIGrid>().repositionNow = true;
		}else if(currentdaoju.name == "帅印*特殊"){
			zixuandipointer.SetActive(false);
			zixuanjianglingInter.SetActive(true);
			for(int i = zixuanjianglingGrid.transform.childCount - 1; i >= 0; i--){
				GameObject.Destroy(zixuanjianglingGrid.transform.GetChild(i).gameObject);
			}
			foreach(Wujiang wj in SGManager._instance.wujiangtujians){
				if(wj.wujiangid >= 82 && wj.ur == "SSR"){
					GameObject obj = NGUITools.AddChild(zixuanjianglingGrid, zixuanjianglingPref);
					obj.GetComponent<choosezixuan>().wjname.text = wj.name;
				}
			}
			zixuanjianglingGrid.GetComponent<UIGrid>().repositionNow = true;
		}else if(currentdaoju.name == "帅印*银"){
			zixuandipointer.SetActive(false);
			zixuanjianglingInter.SetActive(true);
			for(int i = zixuanjianglingGrid.transform.childCount - 1; i >= 0; i--){
				GameObject.Destroy(zixuanjianglingGrid.transform.GetChild(i).gameObject);
			}
			foreach(Wujiang wj in SGManager._instance.wujiangtujians){
				if(SGManager._instance.HasThisWujiang(wj.wujiangid + string.Empty) && wj.ur == "SSR"){
					GameObject obj = NGUITools.AddChild(zixuanjianglingGrid, zixuanjianglingPref);
					obj.GetComponent<choosezixuan>().wjname.text = wj.name;
				}
			}
			zixuanjianglingGrid.GetComponent<UIGrid>().repositionNow = true;
		}
	}
	
	public void UseDaoju(){
		// 帝魄 opens the local type and count picker without a request, resetting the count to 0 and
		// the type to 剑. The three 帅印 items first request the general list. Every other item is
		// used directly by name.
		if(currentdaoju.name == "帝魄"){
			zixuanjianglingInter.SetActive(false);
			zixuandipointer.SetActive(true);
			zixuandiponum = 0;
			zixuandipotype.text = "帝魄*剑";
			zixuandiponuml.text = zixuandiponum + "/" + currentdaoju.num;
		}else if(currentdaoju.name == "帅印*普通"){
			SetAction2000("updatewujiangtujian", string.Empty);
		}else if(currentdaoju.name == "帅印*特殊"){
			SetAction2000("updatewujiangtujian", string.Empty);
		}else if(currentdaoju.name == "帅印*银"){
			SetAction2000("updatewujiangtujian", string.Empty);
		}else{
			SetAction2000("usenomapdaoju", currentdaoju.name);
		}
	}
	
	public void SaleDaoju(){
		SetAction2000("salenomapdaoju", currentdaoju.name);
	}
	
	public void UpdateShowDaojuYu(){
		UpdateShowDaoju("玉");
	}
	
	public void UpdateShowDaojuTask(){
		UpdateShowDaoju("任务");
	}
	
	public void UpdateShowDaojuQita(){
		UpdateShowDaoju("其它");
	}
	
	private List<string> GetCailiaoList(){
		// Names treated as materials by the bag filters and by the capacity count in OpenDaoju.
		string cailiaostr = "精铁,皮革,橡木,玄铁,乌木,花纹钢,精金,刚玉,天蚕丝,强击,会心,骁勇,背水,奇策,神射,斩将,破阵,坚守,虎将,能臣,贤士,谨慎,远见,守护,鼓舞,剑魂,枪绝,骑士,反策,神医,赤兔,统帅,霸者,神火,女娲石,魔血,鸿蒙气,黄鬃马,大宛马,汗血马,绝影,的卢";
		List<string> cailiaos = new List<string>();
		foreach(string s in cailiaostr.Split(',')){
			cailiaos.Add(s);
		}
		return cailiaos;
	}
	
	/// <summary>
	/// The prefix is the part of the name before the first '*': "冰玉*3" gives "冰玉". A name without
	/// '*' is its own prefix.
	/// </summary>
	private static bool IsYu(string prefix){
		return prefix == "魂玉" || prefix == "雷玉" || prefix == "烈玉" || prefix == "冰玉" || prefix == "炎玉";
	}
	
	private static bool IsPo(string prefix){
		return prefix == "王魄" || prefix == "将魄" || prefix == "帝魄";
	}
	
	/// <summary>
	/// Filters by tab. "玉": jade prefixes with num above 0. "任务": normal, non-material items whose
	/// id is not "nomap", with num unchecked. "其它": 魄 items, 双倍经验, 帅印 items and materials with num
	/// above 0. Empty: see the two checks below. Any other type string applies no filter.
	/// </summary>
	public void UpdateShowDaoju(string type = ""){
		List<string> cailiaos = GetCailiaoList();
		for(int i = daojugrid.transform.childCount - 1; i >= 0; i--){
			GameObject.Destroy(daojugrid.transform.GetChild(i).gameObject);
		}
		daojudesc.SetActive(false);
		zixuandipointer.SetActive(false);
		zixuanjianglingInter.SetActive(false);
		// DaojuSort reorders SGManager's shared list in place, so the new order lasts beyond this
		// call.
		DaojuSort();
		foreach(MapDaoju md in SGManager._instance.daojus){
			string prefix = md.name.Split('*')[0];
			bool isyu = IsYu(prefix);
			bool ispo = IsPo(prefix);
			bool normal = md.name != "双倍经验" && md.name != "将魂加成" && !isyu && !ispo;
			if(type == "玉"){
				if(!isyu || md.num <= 0)continue;
			}else if(type == "任务"){
				if(md.id == "nomap" || !normal || cailiaos.Contains(md.name))continue;
			}else if(type == "其它"){
				if(!(ispo || md.name == "双倍经验" || prefix == "帅印" || cailiaos.Contains(md.name)) || md.num <= 0)continue;
			}else if(type == string.Empty){
				// For the empty tab, a normal "nomap" item is shown only when it is a material
				// held at least once. Normal items with another id are shown whatever their num.
				if(md.id == "nomap" && normal && (!cailiaos.Contains(md.name) || md.num <= 0))continue;
				if(!normal && md.num <= 0)continue;
			}
			GameObject obj = NGUITools.AddChild(daojugrid, daojupref);
			obj.GetComponent<MapDaojuClick>().UpdateShow(md);
		}
		daojugrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void OpenDaoju(){
		List<string> cailiaos = GetCailiaoList();
		sgmain.SetActive(false);
		daoju.SetActive(true);
		for(int i = daojugrid.transform.childCount - 1; i >= 0; i--){
			GameObject.Destroy(daojugrid.transform.GetChild(i).gameObject);
		}
		daojudesc.SetActive(false);
		zixuandipointer.SetActive(false);
		zixuanjianglingInter.SetActive(false);
		int count = 0;
		DaojuSort();
		foreach(MapDaoju md in SGManager._instance.daojus){
			string prefix = md.name.Split('*')[0];
			// Unlike UpdateShowDaoju, "王魂点" counts as special here, so it is shown only while
			// held.
			bool special = IsYu(prefix) || IsPo(prefix) || md.name == "王魂点";
			bool normal = md.name != "双倍经验" && md.name != "将魂加成" && !special;
			if(md.id == "nomap" && normal){
				if(!cailiaos.Contains(md.name) || md.num <= 0)continue;
			}
			if(normal){
				// The capacity count covers normal, non-material items whose id is not "nomap".
				// For example, 3 such items plus 2 held materials shows "3/80".
				if(!cailiaos.Contains(md.name))count++;
			}else if(md.num <= 0){
				continue;
			}
			GameObject obj = NGUITools.AddChild(daojugrid, daojupref);
			obj.GetComponent<MapDaojuClick>().UpdateShow(md);
		}
		daojunum.text = count + "/80";
		daojugrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// Refreshes the open bag without rebuilding it. Only rows whose id is "nomap" are checked: a
	/// row is redrawn when its count changed and destroyed when the count reaches 0. No rows are
	/// added.
	/// </summary>
	public void UpdateDaoju(){
		zixuandipointer.SetActive(false);
		zixuanjianglingInter.SetActive(false);
		daojudesc.SetActive(false);
		for(int i = daojugrid.transform.childCount - 1; i >= 0; i--){
			GameObject child = daojugrid.transform.GetChild(i).gameObject;
			MapDaoju md = child.GetComponent<MapDaojuClick>().daoju;
			if(md.id == "nomap"){
				MapDaoju newmd = SGManager._instance.GetDaojuBuyName(md.name);
				if(newmd.num > 0){
					if(md.num != newmd.num){
						child.GetComponent<MapDaojuClick>().UpdateShow(newmd);
					}
				}else{
					GameObject.Destroy(child);
				}
			}
		}
		daojugrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// Five passes over the shared list. Each pass swaps a[i] with an earlier a[j] whenever that
	/// pass's key puts a[i] first, which orders the list by that key. A later pass can reshuffle
	/// the items it does not move.
	/// </summary>
	public void DaojuSort(){
		var daojus = SGManager._instance.daojus;
		for(int i = 0; i < daojus.Count; i++){
			for(int j = 0; j < i; j++){
				if(daojus[i].id != "nomap" && daojus[j].id == "nomap"){
					MapDaoju tmp = daojus[i];
					daojus[i] = daojus[j];
					daojus[j] = tmp;
				}
			}
		}
		// After this pass the list is in ascending sortid order.
		for(int i = 0; i < daojus.Count; i++){
			for(int j = 0; j < i; j++){
				if(daojus[i].sortid < daojus[j].sortid){
					MapDaoju tmp = daojus[i];
					daojus[i] = daojus[j];
					daojus[j] = tmp;
				}
			}
		}
		for(int i = 0; i < daojus.Count; i++){
			for(int j = 0; j < i; j++){
				// This pass moves treasure maps ahead of all other items, but it reorders the
				// others. For example, [X, Y, T] with T a map becomes [T, Y, X].
				if((daojus[i].name == "藏宝图" || daojus[i].name == "高级藏宝图") && daojus[j].name != "藏宝图" && daojus[j].name != "高级藏宝图"){
					MapDaoju tmp = daojus[i];
					daojus[i] = daojus[j];
					daojus[j] = tmp;
				}
			}
		}
		for(int i = 0; i < daojus.Count; i++){
			for(int j = 0; j < i; j++){
				// 高级藏宝图 items are moved ahead of plain 藏宝图 and all other items.
				if(daojus[i].name == "高级藏宝图" && daojus[j].name != "高级藏宝图"){
					MapDaoju tmp = daojus[i];
					daojus[i] = daojus[j];
					daojus[j] = tmp;
				}
			}
		}
		for(int i = 0; i < daojus.Count; i++){
			for(int j = 0; j < i; j++){
				// Plain 藏宝图 items are ordered among themselves by zhangjieid, then x, then y, all
				// ascending.
				if(daojus[i].name == "藏宝图" && daojus[j].name == "藏宝图"){
					bool swap = false;
					if(daojus[i].zhangjieid < daojus[j].zhangjieid){
						swap = true;
					}else if(daojus[i].zhangjieid == daojus[j].zhangjieid){
						if(daojus[i].x < daojus[j].x){
							swap = true;
						}else if(daojus[i].x == daojus[j].x && daojus[i].y < daojus[j].y){
							swap = true;
						}
					}
					if(swap){
						MapDaoju tmp = daojus[i];
						daojus[i] = daojus[j];
						daojus[j] = tmp;
					}
				}
			}
		}
	}
	
	public void CloseDaoju(){
		sgmain.SetActive(true);
		daoju.SetActive(false);
	}
	#endregion
	
	#region 联盟
	public void Lianmeng(){
		// Like Huodong, this does nothing while a friend interaction is active.
		if(FriendsManager._instance.IsFriendInterActive())return;
		SetAction2000("lianmeng", string.Empty);
	}
	
	public void OpenNoLianmeng(string info){
		sgmain.SetActive(false);
		lianmeng.SetActive(true);
		// The no-alliance page is shown and both the alliance main and stronghold pages are
		// hidden, so only one page is visible.
		LianmengManager._instance.nolianmeng.SetActive(true);
		LianmengManager._instance.lianmengmain.SetActive(false);
		LianmengManager._instance.lianmengjudian.SetActive(false);
		LianmengManager._instance.UpdateNoLianmeng(info);
	}
	
	public void CloseLianmeng(){
		sgmain.SetActive(true);
		lianmeng.SetActive(false);
	}
	
	public void OpenLianmeng(string info){
		sgmain.SetActive(false);
		lianmeng.SetActive(true);
		// The reply string is parsed into a Lianmeng, which LianmengManager then shows.
		Lianmeng lm = new Lianmeng(info);
		LianmengManager._instance.OpenLianmengMain(lm);
	}
	#endregion
	
	#region 大神系统
	public void BaguaDebug(){
		SetAction2000("baguadebug", string.Empty);
	}
	#endregion
	
	#region 寒食宝藏
	public void OnClickHanshiBaozang(){
		SetAction2000("openhanshibaozang", string.Empty);
	}
	
	public void OnClickQiandao(){
		SetAction2000("openqiandao", string.Empty);
	}
	
	public void EnterHanshibaozang(UserHanshiBaozang uhb){
		sgmain.SetActive(false);
		hanshibaozang.SetActive(true);
		HanshibaozangManager._instance.UpdateShow(uhb);
	}
	
	public void EnterQiandao(string qiandaostr, int ind){
		// The sign-in reward string and index are stored on SGManager before the panel is shown
		// and QiandaoManager.UpdateShow runs.
		SGManager._instance.qiandaojianglistr = qiandaostr;
		SGManager._instance.qiandaoindex = ind;
		sgmain.SetActive(false);
		qiandao.SetActive(true);
		QiandaoManager._instance.UpdateShow();
	}
	
	public void CloseHanshibaozang(){
		sgmain.SetActive(true);
		hanshibaozang.SetActive(false);
	}
	#endregion
	
	#region 英雄启程
	public void OpenYingxiongqiCheng(){
		sgmain.SetActive(false);
		yingxiongqicheng.SetActive(true);
	}
	
	public void CloseYingxiongqiCheng(){
		sgmain.SetActive(true);
		yingxiongqicheng.SetActive(false);
	}
	
	public void OnClickYingxiongqicheng(){
		SetAction2000("openyingxiongqicheng", string.Empty);
	}
	#endregion
	
	#region 主线副本
	public void OpenZhuxianJiangliYualn(){
		// Ignored while the chapter description panel is active in the hierarchy; the three
		// difficulty buttons below use the same guard.
		if(SGManager._instance.zhuxianguanqiadesc.activeInHierarchy)return;
		zhuxianjiangliyulan.SetActive(true);
		for(int i = zhuxianjiangligrid.transform.childCount - 1; i >= 0; i--){
			GameObject.Destroy(zhuxianjiangligrid.transform.GetChild(i).gameObject);
		}
		// Rewards come from the part in piannow at the difficulty named by the nandu label. When
		// no part is found, the grid stays empty.
		ZhuxianPian zp = SGManager._instance.GetZhuxianPian(SGManager._instance.piannow, nandu.text);
		if(zp != null){
			foreach(ZhuxianJiangli jl in zp.jianglis){
				GameObject obj = NGUITools.AddChild(zhuxianjiangligrid, zhuxianjianglipref);
				obj.GetComponent<ZhuxianjiangliPref>().UpdateShow(jl.neirong, jl.needstar, zp.starnum);
			}
			zhuxianjiangligrid.GetComponent<UIGrid>().repositionNow = true;
		}
	}
	
	public void CloseZhuxianjiangliYulan(){
		zhuxianjiangliyulan.SetActive(false);
	}
	
	public void OnClickZhuxianPutong(){
		if(SGManager._instance.zhuxianguanqiadesc.activeInHierarchy)return;
		// The difficulty is kept as the nandu label text, which UpdateZhangjie and GetZhuxianPian
		// read back, so it must be set before calling them.
		nandu.text = "普通";
		SGManager.ChangeColor(nandu, "N", false);
		UpdateZhangjie(-1);
		ZhuxianPian zp = SGManager._instance.GetZhuxianPian(SGManager._instance.piannow, nandu.text);
		if(zp != null){
			// Shows "stars earned/stars needed for the next reward", with the next reward's text
			// below.
			starnum.text = zp.starnum + "/" + zp.GetNextJiangliNeedStar();
			zhuxianjiangli.text = zp.GetNextJiangli();
		}
	}
	
	public void OnClickZhuxianJingrui(){
		if(SGManager._instance.zhuxianguanqiadesc.activeInHierarchy)return;
		ZhuxianPian zp1 = SGManager._instance.GetZhuxianPian(SGManager._instance.piannow, "普通");
		// 精锐 opens only when the 普通 stars earned reach stars.Count. If stars.Count is 12 and
		// starnum is 11, the tip names 12 stars.
		if(zp1.starnum < zp1.stars.Count){
			AllSTipManager._intance.Add("本篇普通难度评价达到" + zp1.stars.Count + "星后开启精锐难度");
			return;
		}
		nandu.text = "精锐";
		SGManager.ChangeColor(nandu, "SSR", false);
		UpdateZhangjie(-1);
		ZhuxianPian zp = SGManager._instance.GetZhuxianPian(SGManager._instance.piannow, nandu.text);
		if(zp != null){
			starnum.text = zp.starnum + "/" + zp.GetNextJiangliNeedStar();
			zhuxianjiangli.text = zp.GetNextJiangli();
		}
	}
	
	public void OnClickZhuxianYingxiong(){
		if(SGManager._instance.zhuxianguanqiadesc.activeInHierarchy)return;
		// 英雄 needs team level 60. The level is checked before nandu changes, so a refused click
		// leaves the current difficulty shown.
		if(SGManager._instance.userziyuan.lv < 60){
			AllSTipManager._intance.Add("队伍等级60后开启英雄难度");
			return;
		}
		nandu.text = "英雄";
		SGManager.ChangeColor(nandu, "SP", false);
		UpdateZhangjie(-1);
		ZhuxianPian zp = SGManager._instance.GetZhuxianPian(SGManager._instance.piannow, nandu.text);
		if(zp != null){
			starnum.text = zp.starnum + "/" + zp.GetNextJiangliNeedStar();
			zhuxianjiangli.text = zp.GetNextJiangli();
		}
	}
	
	/// <summary>
	/// Shows the chapters of a story part and sets the battle type to the story; -1 keeps the
	/// part in piannow. On normal difficulty the chapters open follow the story progress: every
	/// chapter of a part already passed (below pianIndex) and chapters 1 to zhangjieIndex of the
	/// current part. On 精锐 and 英雄 the chapters open up to the first one without a star.
	/// </summary>
	public void UpdateZhangjie(int pian){
		// Only positive values replace piannow, so both 0 and -1 keep the current part.
		if(pian > 0){
			SGManager._instance.piannow = pian;
		}
		SGManager._instance.zhandoutype = "zhuxian";
		int p = SGManager._instance.piannow;
		// zhandoutype has already been set when an out-of-range part returns here, and the chapter
		// objects are then left as they were.
		if(p < 1 || p > zhangjies.Count)return;
		List<GameObject> list = zhangjies[p - 1];
		int open = 0;
		// With pianIndex 3 and zhangjieIndex 4, part 2 opens all its chapters, part 3 opens the
		// first four, and part 4 opens none, because open stays 0.
		if(p < SGManager._instance.pianIndex){
			open = list.Count;
		}else if(p == SGManager._instance.pianIndex){
			open = SGManager._instance.zhangjieIndex;
		}
		ZhuxianPian zp = SGManager._instance.GetZhuxianPian(p, nandu.text);
		if((nandu.text == "精锐" || nandu.text == "英雄") && zp != null){
			open = zp.GetNowZhangIndex();
		}
		for(int i = 0; i < list.Count; i++){
			list[i].SetActive(i < open);
		}
	}
	
	/// <summary>
	/// Stars (0 to 3) earned on a chapter, given by its 0-based index, of the current part at the
	/// current difficulty; 0 when the part or the chapter is not in the player's state.
	/// </summary>
	public int GetSTarnumByZhangjie(int zhangjie){
		ZhuxianPian zp = SGManager._instance.GetZhuxianPian(SGManager._instance.piannow, nandu.text);
		if(zp == null || zhangjie < 0 || zhangjie >= zp.stars.Count)return 0;
		return zp.stars[zhangjie];
	}
	#endregion

	#region 神兽祠 上古之地
	// The four beast shrines (zhandoutype "juexing") and the four ancient lands (zhandoutype
	// "jianghun"), each numbered by piannow 1-4 as the deploy screen and GuanqiaDescManager read
	// them. Opening one shows its panel, its guardian and the floors reached so far; the battle
	// result calls them again to refresh the panel that is open.
	public void Qinglong(){
		OpenJuexingFuben(1, "青龙祠", "青龙", SGManager._instance.userziyuan.qinglongIndex);
	}

	public void Baihu(){
		OpenJuexingFuben(2, "白虎祠", "白虎", SGManager._instance.userziyuan.baihuIndex);
	}

	public void Zhuque(){
		OpenJuexingFuben(3, "朱雀祠", "朱雀", SGManager._instance.userziyuan.zhuqueIndex);
	}

	public void Xuanwu(){
		OpenJuexingFuben(4, "玄武祠", "玄武", SGManager._instance.userziyuan.xuanwuIndex);
	}

	public void Zhurong(){
		OpenJianghunFuben(1, "火神殿", "祝融");
	}

	public void Nvwa(){
		OpenJianghunFuben(2, "娲皇宫", "女娲");
	}

	public void Chiyou(){
		OpenJianghunFuben(3, "蚩尤城", "蚩尤");
	}

	public void Pangu(){
		OpenJianghunFuben(4, "盘古庙", "盘古");
	}

	/// <summary>
	/// Floors 0..ceng are shown, at most the shrine's ten, as TeamLeiClick.ShowCengs shows them.
	/// </summary>
	private void OpenJuexingFuben(int pian, string citang, string shenshou, int ceng){
		SGManager._instance.zhandoutype = "juexing";
		SGManager._instance.piannow = pian;
		chuzhengMain.SetActive(false);
		jianghun.SetActive(false);
		juexing.SetActive(true);
		citangmane.text = citang;
		jxwjui.Init(new Wujiang(shenshou, false, string.Empty), "onlyidle");
		for(int i = 0; i < juexings.Count; i++){
			// Each floor is shown when its index is no more than ceng and below 10: ceng 3 shows
			// floors 0 to 3, and ceng 15 shows floors 0 to 9.
			juexings[i].SetActive(i < 10 && i <= ceng);
		}
	}

	/// <summary>
	/// The floors reached are counted by the item named after the guardian; an ancient land has no
	/// ten-floor cap.
	/// </summary>
	private void OpenJianghunFuben(int pian, string shanggu, string shenshou){
		SGManager._instance.zhandoutype = "jianghun";
		SGManager._instance.piannow = pian;
		chuzhengMain.SetActive(false);
		juexing.SetActive(false);
		jianghun.SetActive(true);
		shangguname.text = shanggu;
		jhwjui.Init(new Wujiang(shenshou, false, string.Empty), "onlyidle");
		// A held count of 2 shows floors 0, 1 and 2.
		int ceng = SGManager._instance.GetDaojuNumByName(shenshou);
		for(int i = 0; i < jianghuns.Count; i++){
			jianghuns[i].SetActive(i <= ceng);
		}
	}
	#endregion
}
