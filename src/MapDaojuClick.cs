/*
 * Renders one item slot: the name is shortened and colored by tier, the background is tinted to
 * match, and the count is shown only above one. Several independent name checks run in sequence
 * after the star-split block, so a later match overrides the colors set by an earlier one. OnClick
 * stores the item as the current one and opens either ZhandouMapManager's or SGGameManager's
 * description panel. In the second case it also picks which of the use and sell buttons to show.
 */
using UnityEngine;
using LitJson;

public class MapDaojuClick : MonoBehaviour {
	public UILabel daojuname;
	public UILabel daojunum;
	public MapDaoju daoju;

	public UISprite bg;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void UpdateShow(MapDaoju dj){
		daoju = dj;
		daojuname.text = dj.name;
		
		// Names of the form a*b*c are treated as three parts: the middle part is abbreviated for
		// display and the last part picks the tier. For example, "X*攻击加成*帝" becomes "X*百攻" with SP
		// color and a red background. Names with any other part count keep the full name here.
		string[] hb = dj.name.Split ('*');
		if(hb.Length==3){
			string ss = hb[1];
			if(hb[1]=="攻击加成"){ss="百攻";}
			else if(hb[1]=="兵力加成"){ss="百兵";}
			else if(hb[1]=="防御加成"){ss="百防";}
			else if(hb[1]=="暴击伤害"){ss="暴伤";}
			else if(hb[1]=="谋略命中"){ss="谋中";}
			else if(hb[1]=="谋略抵抗"){ss="谋抗";}
			daojuname.text = hb[0] + "*" + ss;
			if(hb[2]=="帝"){
				SGManager.ChangeColor(daojuname,"SP",false);
				bg.color = new Color(1f,0f,0f);//red
			}
			else if(hb[2]=="王"){
				SGManager.ChangeColor(daojuname,"SSR",false);
				bg.color = new Color(1f,0.56f,0f);//yellow
			}
			else if(hb[2]=="侯"){
				SGManager.ChangeColor(daojuname,"SR",false);
				bg.color = new Color(0.8f,0f,1f);
			}
			else if(hb[2]=="将"){
				SGManager.ChangeColor(daojuname,"R",false);
				bg.color = new Color(0.01f,0.38f,1f);//blue
			}
			else if(hb[2]=="兵"){
				SGManager.ChangeColor(daojuname,"N",false);
				bg.color = new Color(0.6f,0.6f,0.6f);
			}

		}
		// These checks run even after the three-part block, so a matching name here replaces the
		// colors set above.
		if(dj.name=="将魄" || dj.name=="大宛马"|| dj.name=="汗血马"){
			SGManager.ChangeColor(daojuname,"SR",false);
			bg.color = new Color (0.8f,0f,1f);
		}
		else if(dj.name=="王魄" || dj.name=="的卢"|| dj.name=="绝影"){
			SGManager.ChangeColor(daojuname,"SSR",false);
			bg.color = new Color (1f,0.56f,0f);
		}
		else if(dj.name.Split('*')[0] =="帝魄"){
			SGManager.ChangeColor(daojuname,"SP",false);
			bg.color = new Color (1f,0f,0f);
		}
		else if(dj.name=="帅印*普通" || dj.name=="帅印*特殊"){
			SGManager.ChangeColor(daojuname,"SP",false);
			bg.color = new Color (1f,0f,0f);
		}
		else if(dj.name=="王魂点"){
			SGManager.ChangeColor(daojuname,"SP",false);
			bg.color = new Color (1f,0f,0f);
		}

		// The list is rebuilt on every call. A match also overwrites desc on the passed MapDaoju
		// object itself.
		string status = "强击,会心,骁勇,背水,奇策,神射,斩将,破阵,坚守,虎将,能臣,贤士,谨慎,远见,守护,鼓舞,剑魂,枪绝,骑士,反策,神医,赤兔,统帅,霸者";
		System.Collections.Generic.List<string> statuslist = new System.Collections.Generic.List<string>();
		string[] gstatusl = status.Split(',');
		foreach(string ms in gstatusl){
			statuslist.Add(ms);
		}

		if(statuslist.Contains(dj.name)){
			SGManager.ChangeColor(daojuname,"SP",false);
			bg.color = new Color (1f,0f,0f);
			dj.desc = "可赋予没有特效的将魂"+dj.name+"特效";
		}

		if(dj.name=="精铁" ||dj.name=="皮革"||dj.name=="橡木" ||dj.name=="黄鬃马"){
			SGManager.ChangeColor(daojuname,"R",false);
			bg.color = new Color (0.01f,0.38f,1f);
		}
		else if(dj.name=="玄铁" || dj.name=="花纹钢" || dj.name=="乌木"|| dj.name=="精金" || dj.name=="刚玉" || dj.name=="天蚕丝"){
			SGManager.ChangeColor(daojuname,"SR",false);
			bg.color = new Color (0.8f,0f,1f);
		}



		// A count of 0 or 1 hides the number label.
		if(dj.num>1){
			daojunum.gameObject.SetActive(true);
			daojunum.text = dj.num+"";
		}
		else{
			daojunum.gameObject.SetActive(false);
		}
	}
	public void OnClick(){
		// When zhandoumap is active, the item goes to ZhandouMapManager's panel; otherwise it goes
		// to SGGameManager's panel.
		if(SGManager._instance.zhandoumap.activeInHierarchy){
			ZhandouMapManager._instance.daojudescg.SetActive(true);
			ZhandouMapManager._instance.currentdaoju = daoju;
			ZhandouMapManager._instance.daojudesc.text = daoju.desc;
		}

		else{

			Debug.Log(daoju.sortid);
			SGGameManager._instance.currentdaoju = daoju;
			SGGameManager._instance.daojudesc.SetActive(true);
			SGGameManager._instance.zixuandipointer.SetActive(false);
			SGGameManager._instance.zixuanjianglingInter.SetActive(false);
			SGGameManager._instance.daojudescl.text = daoju.desc;
			// Outside sggame, the use and sell buttons keep whatever state they had. Inside it,
			// the name decides which one shows, and unlisted names hide both.
			if(SGManager._instance.sggame.activeInHierarchy){
				if(daoju.name=="双倍经验" ||daoju.name=="将魂加成"){
					SGGameManager._instance.daojuusebtn.SetActive(true);
					SGGameManager._instance.daojusalebtn.SetActive(false);
				}
				else if(daoju.name=="帝魄" ||daoju.name=="帅印*普通" ||daoju.name=="帅印*特殊"||daoju.name=="帅印*银" ){
					SGGameManager._instance.daojuusebtn.SetActive(true);
					SGGameManager._instance.daojusalebtn.SetActive(false);
				}
				else if(daoju.name.Split('*')[0]=="魂玉"
				    ||daoju.name.Split('*')[0]=="雷玉"
				    ||daoju.name.Split('*')[0]=="烈玉"
				    ||daoju.name.Split('*')[0]=="冰玉"
				    ||daoju.name.Split('*')[0]=="炎玉"
				    ){
					SGGameManager._instance.daojusalebtn.SetActive(true);
					SGGameManager._instance.daojuusebtn.SetActive(false);
				}
				else if(daoju.name=="大宛马" ||daoju.name=="汗血马"||daoju.name=="的卢"|| daoju.name=="绝影"){
					SGGameManager._instance.daojusalebtn.SetActive(true);
					SGGameManager._instance.daojuusebtn.SetActive(false);
				}
				else {
					SGGameManager._instance.daojuusebtn.SetActive(false);
					SGGameManager._instance.daojusalebtn.SetActive(false);
				}
			}
		}
	}
}
