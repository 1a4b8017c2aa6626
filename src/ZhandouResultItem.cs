/*
 * Renders one reward entry in the battle-result grid and picks its name colour and background
 * tint. The three-argument UpdateShow takes one of three paths: a name with exactly two '*'
 * separators is read as a three-part tagged item, a non-null Jianghun shows position and star
 * markers coloured by its xiyoudu, and anything else is matched against fixed item names. OnClick
 * opens the Jianghun info panel when a Jianghun was supplied, and OnPress toggles the description
 * popup held by ZhandouResultManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZhandouResultItem : MonoBehaviour {
	public UILabel itemname;
	public UILabel num;
	public Jianghun jh;
	public GameObject itemDesc;
	public UILabel itemdescl;
	public UISprite bg;
	public UILabel pos;
	public GameObject star;
	public List<UISprite> starlist=new List<UISprite>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// This overload only writes the two labels and sets no colour; the first argument goes to num
	/// and the second to itemname.
	/// </summary>
	public void UpdateShow(string type,string n){
		itemname.text=n;
		num.text=type;
	}
	public void UpdateShow(string n,int _num,Jianghun j){
		this.jh=j;
		itemname.text = n;
		// A count of 1 shows as blank, so a single item carries no number.
		if(_num==1){
			num.text=string.Empty;
		}else{
			num.text = _num+"";
		}
		// Only names that split into exactly three parts take this path; e.g. "A*攻击加成*王" is shown
		// as "A*百攻" with the SSR colour. Six known middle parts are shortened, any other is kept,
		// and the third part picks the colour.
		if (n.Split('*').Length==3) {
			string[] tmpss=n.Split('*');
			string tmpsss=tmpss[1];
			if (tmpss[1]=="攻击加成") {
				tmpsss="百攻";
			}else if(tmpss[1]=="兵力加成"){
				tmpsss="百兵";
			}else if(tmpss[1]=="防御加成"){
				tmpsss="百防";
			}else if(tmpss[1]=="暴击伤害"){
				tmpsss="暴伤";
			}else if(tmpss[1]=="谋略命中"){
				tmpsss="谋中";
			}else if(tmpss[1]=="谋略抵抗"){
				tmpsss="谋抗";
			}
			itemname.text=tmpss[0]+"*"+tmpsss;

			if (tmpss[2]=="帝") {
				SGManager.ChangeColor(itemname,"SP",false);
				// bg is optional on the prefab, so every tint in this method is guarded by a null
				// check; an unrecognised third part leaves both colours as they were.
				if(bg!=null){
					bg.color=new Color(1f,0f,0f);
				}
			}else if(tmpss[2]=="王"){
				SGManager.ChangeColor(itemname,"SSR",false);
				if(bg!=null){
					bg.color=new Color(1f,0.56f,0f);
				}
			}else if (tmpss[2]=="侯") {
				SGManager.ChangeColor(itemname,"SR",false);
				if(bg!=null){
					bg.color=new Color(0.8f,0f,1f);
				}
			}else if(tmpss[2]=="将"){
				SGManager.ChangeColor(itemname,"R",false);
				if(bg!=null){
					bg.color=new Color(0.01f,0.38f,1f);
				}
			}else if (tmpss[2]=="兵") {
				SGManager.ChangeColor(itemname,"N",false);
				if(bg!=null){
					bg.color=new Color(0.6f,0.6f,0.6f);
				}
			}
		}else if (j!=null) {
			// pos and star are activated only here; the fixed-name path deactivates them, and the
			// three-part path leaves their state unchanged.
			pos.gameObject.SetActive(true);
			star.SetActive(true);
			// pos values outside 1 to 6 leave the label text as it was.
			if(jh.pos==1){
				pos.text="一";
			}
			if(jh.pos==2){
				pos.text="二";
			}
			if(jh.pos==3){
				pos.text="三";
			}
			if(jh.pos==4){
				pos.text="四";
			}
			if(jh.pos==5){
				pos.text="五";
			}
			if(jh.pos==6){
				pos.text="六";
			}
			// Markers are shown for i < j.star, e.g. star 4 with six markers leaves the last two
			// hidden.
			for (int i = 0; i < starlist.Count; i++) {
				if(i<j.star){
					starlist[i].gameObject.SetActive(true);
				}else{
					starlist[i].gameObject.SetActive(false);
				}
			}


			// At star 6 an IsSp Jianghun is coloured SP whatever its xiyoudu; below 6, only
			// xiyoudu 王 can reach SP through IsSp. The rest of the xiyoudu mapping is the same in
			// both branches, and an unlisted xiyoudu sets no colour.
			if(jh.star==6){
				if (jh.IsSp()) {
					SGManager.ChangeColor(itemname,"SP",false);
					if(bg!=null){
						bg.color=new Color(1f,0f,0f);
					}
				}else{
					if (jh.xiyoudu=="兵") {
						SGManager.ChangeColor(itemname,"N",false);
						if(bg!=null){
							bg.color=new Color(0.6f,0.6f,0.6f);
						}
					}else if(jh.xiyoudu=="校"){
						SGManager.ChangeColor(itemname,"G",false);
						if(bg!=null){
							bg.color=new Color(0.01f,0.7f,0f);
						}
					}else if(jh.xiyoudu=="将"){
						SGManager.ChangeColor(itemname,"R",false);
						if(bg!=null){
							bg.color=new Color(0.01f,0.38f,1f);
						}
					}else if(jh.xiyoudu=="侯"){
						SGManager.ChangeColor(itemname,"SR",false);
						if(bg!=null){
							bg.color=new Color(0.8f,0f,1f);
						}
					}else if(jh.xiyoudu=="王"){
						if(jh.IsSp()){
							SGManager.ChangeColor(itemname,"SP",false);
							if(bg!=null){
								bg.color=new Color(1f,0f,0f);
							}
						}else{
							SGManager.ChangeColor(itemname,"SSR",false);
							if(bg!=null){
								bg.color=new Color(1f,0.56f,0f);
							}
						}
					}
				}
			}else{
				if (jh.xiyoudu=="兵") {
					SGManager.ChangeColor(itemname,"N",false);
					if(bg!=null){
						bg.color=new Color(0.6f,0.6f,0.6f);
					}
				}else if(jh.xiyoudu=="校"){
					SGManager.ChangeColor(itemname,"G",false);
					if(bg!=null){
						bg.color=new Color(0.01f,0.7f,0f);	
					}
				}else if(jh.xiyoudu=="将"){
					SGManager.ChangeColor(itemname,"R",false);
					if(bg!=null){
						bg.color=new Color(0.01f,0.38f,1f);
					}
				}else if(jh.xiyoudu=="侯"){
					SGManager.ChangeColor(itemname,"SR",false);
					if(bg!=null){
						bg.color=new Color(0.8f,0f,1f);	
					}
				}else if(jh.xiyoudu=="王"){
					if(jh.IsSp()){
						SGManager.ChangeColor(itemname,"SP",false);
						if(bg!=null){
							bg.color=new Color(1f,0f,0f);	
						}
					}else{
						SGManager.ChangeColor(itemname,"SSR",false);
						if(bg!=null){
							bg.color=new Color(1f,0.56f,0f);	
						}
					}
				}
			}



		}else{
			pos.gameObject.SetActive(false);
			star.SetActive(false);

			// The name checks below form three separate if-chains, so a name matching none leaves
			// the colour unchanged, and a name listed in two chains would take the later chain's
			// colour; as written, no name appears in more than one.
			if (n=="高级龙鳞"||n=="高级龟壳"||n=="高级虎爪"||n=="高级凤羽") {
				SGManager.ChangeColor(itemname,"SR",false);
				if(bg!=null){
					bg.color=new Color(0.8f,0f,1f);
				}
			}else if(n=="中级龙鳞"||n=="中级龟壳"||n=="中级虎爪"||n=="中级凤羽"){
				SGManager.ChangeColor(itemname,"R",false);
				if(bg!=null){
					bg.color=new Color(0.01f,0.38f,1f);
				}
			}else if(n=="低级龙鳞"||n=="低级龟壳"||n=="低级虎爪"||n=="低级凤羽"){
				SGManager.ChangeColor(itemname,"N",false);
				if(bg!=null){
					bg.color=new Color(0.6f,0.6f,0.6f);
				}
			}



			if (n=="青龙之心"||n=="白虎之心"||n=="朱雀之心"||n=="玄武之心") {
				SGManager.ChangeColor(itemname,"SSR",false);
				if(bg!=null){
					bg.color=new Color(1f,0.56f,0f);
				}
			}else if(n=="青龙之魂"||n=="白虎之魂"||n=="朱雀之魂"||n=="玄武之魂"||n=="金魂"||n=="王魄"||n=="随机橙将"){
				SGManager.ChangeColor(itemname,"SSR",false);
				if(bg!=null){
					bg.color=new Color(1f,0.56f,0f);
				}
			}else if(n=="驻地卷"){
				SGManager.ChangeColor(itemname,"R",false);
				if(bg!=null){
					bg.color=new Color(0.01f,0.38f,1f);
				}
			}else if(n=="兵符"){
				SGManager.ChangeColor(itemname,"N",false);
				if(bg!=null){
					bg.color=new Color(0.6f,0.6f,0.6f);
				}
			}else if(n=="粮草"||n=="将印"||n=="点将卷"||n=="残魂"||n=="将魄"||n=="将印*群"||n=="将印*魏"||n=="将印*蜀"||n=="将印*吴"){
				SGManager.ChangeColor(itemname,"SR",false);
				if(bg!=null){
					bg.color=new Color(0.8f,0f,1f);
				}
			}else if(n=="百炼校尉"||n=="原魂"||n=="王魂"||n=="劫魂"||n=="帝魄"||n=="帝魄*剑"||n=="帝魄*枪"||n=="帝魄*骑"||n=="帝魄*策"||n=="帝魄*弓"||n=="帅印*普通"||n=="帅印*特殊"){
				SGManager.ChangeColor(itemname,"SP",false);
				if(bg!=null){
					bg.color=new Color(1f,0f,0f);
				}
			}


			if (n=="玄铁"||n=="乌木"||n=="花纹钢"||n=="精金"||n=="刚玉"||n=="天蚕丝") {
				SGManager.ChangeColor(itemname,"SR",false);
				if(bg!=null){
					bg.color=new Color(0.8f,0f,1f);	
				}
			}else if(n=="精铁"||n=="橡木"||n=="皮革"){
				SGManager.ChangeColor(itemname,"R",false);
				if(bg!=null){
					bg.color=new Color(0.01f,0.38f,1f);
				}
			}else if(n=="青龙偃月刀图纸"||n=="方天画戟图纸"||n=="青缸剑图纸"){
				SGManager.ChangeColor(itemname,"SSR",false);
				if(bg!=null){
					bg.color=new Color(1f,0.56f,0f);	
				}
			}
		}
	}

	/// <summary>
	/// Only entries built with a Jianghun respond; the panel is activated first and then filled by
	/// JianghunInfoManager.
	/// </summary>
	public void OnClick(){
		if (jh != null) {
			SGManager._instance.jianghuninfodesc.SetActive (true);
			JianghunInfoManager._instance.UpdateShow (jh, true, true);
		}
	}

	/// <summary>
	/// Pressing shows the popup only when the displayed name is 藏宝图; releasing hides it for any
	/// entry, but only while the result screen is active in the hierarchy.
	/// </summary>
	public void OnPress(bool bp){
		if (bp) {
			if (itemname.text=="藏宝图") {
				ZhandouResultManager._instance.itemdesc.SetActive(true);
			}
		}else{
			if (SGManager._instance.zhandouresult.activeInHierarchy) {
				ZhandouResultManager._instance.itemdesc.SetActive(false);
			}
		}
	}
}
