/*
 * Represents one selectable item entry in FriendsManager.jinglianGrid. It is built from a MapDaoju
 * whose name splits on '*' into name, attribute and grade; the grade is one of 兵, 将, 侯, 王 or 帝.
 * UpdateShow fills the labels, colours the name by a rank derived from grade, and puts GetDesc's
 * range text in needgold. OnClick keeps at most one entry selected across the grid and writes
 * NeedGold's cost into FriendsManager. Jinglian sends a server action. GetDesc, NeedGold and
 * Jinglian all branch on FriendsManager.jingliantype ("chengzhang", "zengfu" or "biangeng"), so it
 * must be set before they run.
 */
using UnityEngine;

public class JinglianPref : MonoBehaviour {
	public UILabel yuname;
	public UILabel yunum;
	public UILabel needgold;
	/// <summary>
	/// Must be assigned, as UpdateShow does, before GetDesc, NeedGold or Jinglian run, since each
	/// reads its name.
	/// </summary>
	public MapDaoju daoju;
	public GameObject xuanzhongbiaoji;//选中标记
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Picks a min/max range by mode, then attribute, then grade, and formats it; an unmatched mode
	/// returns an empty string, while an unmatched attribute or grade leaves both bounds 0.
	/// </summary>
	public string GetDesc()
	{
		string str=string.Empty;
		if(FriendsManager._instance.jingliantype=="chengzhang")
		{
			// The name needs at least three '*' parts or the indexing below throws.
			string[] ss=daoju.name.Split(new char[]{'*'});
			int min=0;
			int max=0;
			string shuxing=ss[1];
			string dengji=ss[2];
			if(shuxing=="攻击")
			{
				if(dengji=="兵")
				{
					min=22;
					max=33;
				}
				else if(dengji=="将")
				{
					min=23;
					max=35;
				}
				else if(dengji=="侯")
				{
					min=25;
					max=37;
				}
				else if(dengji=="王")
				{
					min=28;
					max=40;
				}
				else if(dengji=="帝")
				{
					min=30;
					max=45;
				}
			}
			else if(shuxing=="防御")
			{
				if(dengji=="兵")
				{
					min=5;
					max=8;
				}
				else if(dengji=="将")
				{
					min=6;
					max=9;
				}
				else if(dengji=="侯")
				{
					min=7;
					max=10;
				}
				else if(dengji=="王")
				{
					min=8;
					max=11;
				}
				else if(dengji=="帝")
				{
					min=9;
					max=12;
				}
			}
			else if(shuxing=="兵力")
			{
				if(dengji=="兵")
				{
					min=300;
					max=400;
				}
				else if(dengji=="将")
				{
					min=320;
					max=410;
				}
				else if(dengji=="侯")
				{
					min=340;
					max=420;
				}
				else if(dengji=="王")
				{
					min=360;
					max=430;
				}
				else if(dengji=="帝")
				{
					min=380;
					max=440;
				}
			}
			else if(shuxing=="暴击")
			{
				if(dengji=="兵")
				{
					min=20000;
					max=30000;
				}
				else if(dengji=="将")
				{
					min=22000;
					max=31000;
				}
				else if(dengji=="侯")
				{
					min=24000;
					max=32000;
				}
				else if(dengji=="王")
				{
					min=26000;
					max=34000;
				}
				else if(dengji=="帝")
				{
					min=28000;
					max=36000;
				}
			}
			else if(shuxing=="攻击加成" || shuxing=="防御加成" || shuxing=="兵力加成" || shuxing=="速度")
			{
				if(dengji=="兵")
				{
					min=20000;
					max=30000;
				}
				else if(dengji=="将")
				{
					min=22000;
					max=32000;
				}
				else if(dengji=="侯")
				{
					min=24000;
					max=34000;
				}
				else if(dengji=="王")
				{
					min=26000;
					max=36000;
				}
				else if(dengji=="帝")
				{
					min=28000;
					max=38000;
				}
			}
			else if(shuxing=="谋略命中" || shuxing=="谋略抵抗" || shuxing=="暴击伤害")
			{
				if(dengji=="兵")
				{
					min=30000;
					max=40000;
				}
				else if(dengji=="将")
				{
					min=32000;
					max=42000;
				}
				else if(dengji=="侯")
				{
					min=34000;
					max=44000;
				}
				else if(dengji=="王")
				{
					min=36000;
					max=46000;
				}
				else if(dengji=="帝")
				{
					min=38000;
					max=48000;
				}
			}
			// Percentage attributes store bounds in units of 1/10000 of the printed number: 暴击 at
			// 兵 is 20000~30000, printed "暴击 +2%~3%".
			if(shuxing=="谋略命中" || shuxing=="谋略抵抗" || shuxing=="暴击伤害" || shuxing=="攻击加成" || shuxing=="防御加成" || shuxing=="兵力加成" || shuxing=="暴击")
			{
				str=shuxing+" +"+(min/10000f)+"%~"+(max/10000f)+"%";
			}
			else if(shuxing=="速度")
			{
				// Same scaling without %: 速度 at 将 prints "速度 +2.2~3.2".
				str=shuxing+" +"+(min/10000f)+"~"+(max/10000f)+string.Empty;
			}
			else
			{
				// Flat attributes print raw, e.g. 攻击 at 兵 gives "攻击 +22~33".
				str=shuxing+" +"+min+"~"+max+string.Empty;
			}
		}
		else if(FriendsManager._instance.jingliantype=="zengfu")
		{
			// Same split and the same three output formats as the chengzhang branch, with
			// different bounds.
			string[] ss=daoju.name.Split(new char[]{'*'});
			int min=0;
			int max=0;
			string shuxing=ss[1];
			string dengji=ss[2];
			if(shuxing=="攻击")
			{
				if(dengji=="兵")
				{
					min=8;
					max=14;
				}
				else if(dengji=="将")
				{
					min=10;
					max=18;
				}
				else if(dengji=="侯")
				{
					min=12;
					max=22;
				}
				else if(dengji=="王")
				{
					min=14;
					max=26;
				}
				else if(dengji=="帝")
				{
					min=16;
					max=30;
				}
			}
			else if(shuxing=="防御")
			{
				if(dengji=="兵")
				{
					min=4;
					max=12;
				}
				else if(dengji=="将")
				{
					min=8;
					max=16;
				}
				else if(dengji=="侯")
				{
					min=10;
					max=20;
				}
				else if(dengji=="王")
				{
					min=12;
					max=24;
				}
				else if(dengji=="帝")
				{
					min=16;
					max=28;
				}
			}
			else if(shuxing=="兵力")
			{
				if(dengji=="兵")
				{
					min=100;
					max=180;
				}
				else if(dengji=="将")
				{
					min=160;
					max=220;
				}
				else if(dengji=="侯")
				{
					min=220;
					max=300;
				}
				else if(dengji=="王")
				{
					min=280;
					max=400;
				}
				else if(dengji=="帝")
				{
					min=380;
					max=500;
				}
			}
			else if(shuxing=="速度")
			{
				// 速度 at 兵 spans 0~5000, printed as "速度 +0~0.5".
				if(dengji=="兵")
				{
					min=0;
					max=5000;
				}
				else if(dengji=="将")
				{
					min=5000;
					max=10000;
				}
				else if(dengji=="侯")
				{
					min=10000;
					max=15000;
				}
				else if(dengji=="王")
				{
					min=15000;
					max=20000;
				}
				else if(dengji=="帝")
				{
					min=20000;
					max=25000;
				}
			}
			else if(shuxing=="攻击加成" || shuxing=="防御加成" || shuxing=="兵力加成")
			{
				// At 兵 the lower bound is 0, so 攻击加成 prints "攻击加成 +0%~1%".
				if(dengji=="兵")
				{
					min=0;
					max=10000;
				}
				else if(dengji=="将")
				{
					min=8000;
					max=19000;
				}
				else if(dengji=="侯")
				{
					min=17000;
					max=32000;
				}
				else if(dengji=="王")
				{
					min=28000;
					max=40000;
				}
				else if(dengji=="帝")
				{
					min=35000;
					max=50000;
				}
			}
			
			if(shuxing=="谋略命中" || shuxing=="谋略抵抗" || shuxing=="暴击伤害" || shuxing=="攻击加成" || shuxing=="防御加成" || shuxing=="兵力加成" || shuxing=="暴击")
			{
				str=shuxing+" +"+(min/10000f)+"%~"+(max/10000f)+"%";
			}
			else if(shuxing=="速度")
			{
				str=shuxing+" +"+(min/10000f)+"~"+(max/10000f)+string.Empty;
			}
			else
			{
				str=shuxing+" +"+min+"~"+max+string.Empty;
			}
		}
		else if(FriendsManager._instance.jingliantype=="biangeng")
		{
			// Same parsing and output formats again, with the widest ranges of the three modes.
			string[] ss=daoju.name.Split(new char[]{'*'});
			int min=0;
			int max=0;
			string shuxing=ss[1];
			string dengji=ss[2];
			
			if(shuxing=="攻击")
			{
				if(dengji=="兵")
				{
					min=22;
					max=51;
				}
				else if(dengji=="将")
				{
					min=31;
					max=63;
				}
				else if(dengji=="侯")
				{
					min=40;
					max=72;
				}
				else if(dengji=="王")
				{
					min=48;
					max=85;
				}
				else if(dengji=="帝")
				{
					min=65;
					max=101;
				}
			}
			else if(shuxing=="防御")
			{
				if(dengji=="兵")
				{
					min=5;
					max=13;
				}
				else if(dengji=="将")
				{
					min=7;
					max=18;
				}
				else if(dengji=="侯")
				{
					min=10;
					max=21;
				}
				else if(dengji=="王")
				{
					min=13;
					max=27;
				}
				else if(dengji=="帝")
				{
					min=17;
					max=35;
				}
			}
			else if(shuxing=="兵力")
			{
				if(dengji=="兵")
				{
					min=150;
					max=220;
				}
				else if(dengji=="将")
				{
					min=200;
					max=280;
				}
				else if(dengji=="侯")
				{
					min=260;
					max=360;
				}
				else if(dengji=="王")
				{
					min=330;
					max=440;
				}
				else if(dengji=="帝")
				{
					min=420;
					max=520;
				}
			}
			else if(shuxing=="速度" || shuxing=="暴击")
			{
				if(dengji=="兵")
				{
					min=10000;
					max=23000;
				}
				else if(dengji=="将")
				{
					min=15000;
					max=27000;
				}
				else if(dengji=="侯")
				{
					min=20000;
					max=32000;
				}
				else if(dengji=="王")
				{
					min=25000;
					max=37000;
				}
				else if(dengji=="帝")
				{
					min=30000;
					max=45000;
				}
			}
			else if(shuxing=="攻击加成" || shuxing=="防御加成" || shuxing=="兵力加成")
			{
				if(dengji=="兵")
				{
					min=0;
					max=30000;
				}
				else if(dengji=="将")
				{
					min=10000;
					max=35000;
				}
				else if(dengji=="侯")
				{
					min=20000;
					max=40000;
				}
				else if(dengji=="王")
				{
					min=30000;
					max=45000;
				}
				else if(dengji=="帝")
				{
					min=40000;
					max=55000;
				}
			}
			else if(shuxing=="谋略命中" || shuxing=="谋略抵抗" || shuxing=="暴击伤害")
			{
				if(dengji=="兵")
				{
					min=10000;
					max=40000;
				}
				else if(dengji=="将")
				{
					min=20000;
					max=45000;
				}
				else if(dengji=="侯")
				{
					min=30000;
					max=50000;
				}
				else if(dengji=="王")
				{
					min=40000;
					max=55000;
				}
				else if(dengji=="帝")
				{
					min=50000;
					max=65000;
				}
			}
			if(shuxing=="谋略命中" || shuxing=="谋略抵抗" || shuxing=="暴击伤害" || shuxing=="攻击加成" || shuxing=="防御加成" || shuxing=="兵力加成" || shuxing=="暴击")
			{
				str=shuxing+" +"+(min/10000f)+"%~"+(max/10000f)+"%";
			}
			else if(shuxing=="速度")
			{
				str=shuxing+" +"+(min/10000f)+"~"+(max/10000f)+string.Empty;
			}
			else
			{
				str=shuxing+" +"+min+"~"+max+string.Empty;
			}
		}
		return str;
	}

	/// <summary>
	/// daoju is set first because GetDesc reads it; grade maps to a rank string for ChangeColor
	/// (帝→SP, 王→SSR, 侯→SR, 将→R, 兵→N), and an unrecognised grade keeps "N" and leaves needgold
	/// unchanged.
	/// </summary>
	public void UpdateShow(MapDaoju dj)
	{
		daoju=dj;
		string[] ss=daoju.name.Split(new char[]{'*'});
		yuname.text=ss[0]+"*"+ss[1];
		string str="N";
		if(ss[2]=="帝")
		{
			str="SP";
			needgold.text=GetDesc();
		}
		else if(ss[2]=="王")
		{
			str="SSR";
			needgold.text=GetDesc();
		}
		else if(ss[2]=="侯")
		{
			str="SR";
			needgold.text=GetDesc();
		}
		else if(ss[2]=="将")
		{
			str="R";
			needgold.text=GetDesc();
		}
		else if(ss[2]=="兵")
		{
			str="N";
			needgold.text=GetDesc();
		}
		SGManager.ChangeColor(yuname,str,false);
		yunum.text=daoju.num+string.Empty;
	}

	/// <summary>
	/// Toggles selection: clicking the selected entry clears it and shows cost "0"; otherwise every
	/// grid child is unmarked first, each needing a JinglianPref, so only this one ends up marked.
	/// </summary>
	public void OnClick()
	{
		if(xuanzhongbiaoji.activeInHierarchy)
		{
			FriendsManager._instance.currentjlpref=null;
			xuanzhongbiaoji.SetActive(false);
			FriendsManager._instance.jinglianneedGold.text="0";
		}
		else
		{
			for(int i=0;i<FriendsManager._instance.jinglianGrid.transform.childCount;i++)
			{
				FriendsManager._instance.jinglianGrid.transform.GetChild(i).GetComponent<JinglianPref>().xuanzhongbiaoji.SetActive(false);
			}
			FriendsManager._instance.currentjlpref=this;
			xuanzhongbiaoji.SetActive(true);
			FriendsManager._instance.jinglianneedGold.text=string.Empty+NeedGold();
		}
	}

	/// <summary>
	/// Payload is "&lt;selected id&gt;,&lt;item name&gt;", with FriendsManager.GetXuanzhongpro()
	/// appended for biangeng and zengfu; any other mode sends nothing.
	/// </summary>
	public void Jinglian()
	{
		if(FriendsManager._instance.jingliantype=="chengzhang")
		{
			SGGameManager._instance.SetAction2000("jinglian",MyWujiangsManager._instance.selectedJH.id+","+daoju.name);
		}
		else if(FriendsManager._instance.jingliantype=="biangeng")
		{
			SGGameManager._instance.SetAction2000("biangeng",MyWujiangsManager._instance.selectedJH.id+","+daoju.name+","+FriendsManager._instance.GetXuanzhongpro());
		}
		else if(FriendsManager._instance.jingliantype=="zengfu")
		{
			SGGameManager._instance.SetAction2000("zengfu",MyWujiangsManager._instance.selectedJH.id+","+daoju.name+","+FriendsManager._instance.GetXuanzhongpro());
		}
	}

	/// <summary>
	/// Base cost by grade, doubled in biangeng mode: 王 gives 120000, or 240000; an unrecognised
	/// grade returns "0".
	/// </summary>
	public string NeedGold()
	{
		int jinbi=0;
		string[] ss=daoju.name.Split(new char[]{'*'});
		// Rewrites the name label exactly as UpdateShow does, so calling this has a visible side
		// effect.
		yuname.text=ss[0]+"*"+ss[1];
		if(ss[2]=="帝")
		{
			jinbi=200000;
		}
		else if(ss[2]=="王")
		{
			jinbi=120000;
		}
		else if(ss[2]=="侯")
		{
			jinbi=80000;
		}
		else if(ss[2]=="将")
		{
			jinbi=50000;
		}
		else if(ss[2]=="兵")
		{
			jinbi=25000;
		}
		if(FriendsManager._instance.jingliantype=="biangeng")
		{
			jinbi=jinbi*2;
		}
		return jinbi+string.Empty;
	}
}
