/*
 * Drives a panel showing two five-member sides, a player's pick of side and tier, and a progress
 * counter, all rebuilt from server strings. UpdateJingcai parses those strings into list1/list2
 * and the name labels. It stores the init and action strings for ZhanbaoHuifang, and it chooses
 * whether the pre-choice (yazhuqian) or post-choice (yazhuhou) panel shows. ChangeChoosevic and
 * ChangeChoosedw cycle the pending pick. YazhuSure sends it as "side,tier", and JingcaiSureOver
 * reads the same format back. Other scripts reach the component through _instance, which Awake
 * sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class JingcaiManager : MonoBehaviour {
	public static JingcaiManager _instance;
	public GameObject jingcaimain,qingbao,desc;
	public List<JingcaiInfopref> jingcaiinfolist=new List<JingcaiInfopref>();
	public List<ZhandouWujiang> list1=new List<ZhandouWujiang>();
	public List<ZhandouWujiang> list2=new List<ZhandouWujiang>();
	public List<UILabel> names1=new List<UILabel>();
	public List<UILabel> names2=new List<UILabel>();
	public UILabel skillname,needcp,needcd,skilldesc;

	public GameObject huifangbtn;
	public GameObject yazhuqian,yazhuhou;
	public UILabel shengdianjiangli,shengdian;
	public UILabel yazhuqianchoosevic,yazhuqianchoosedangwei,yazhuqianjiangli;
	public UILabel yazhuhouchoosevic,yazhuhouchoosedangwei,yazhuhouresult;

	public UILabel goldteam1,goldteam2;

	string initstr=string.Empty;
	string actionstr=string.Empty;
	/// <summary>
	/// Tier 1 to 5 sent by YazhuSure; ChangeChoosedw advances it by matching the label text, so
	/// this field and yazhuqianchoosedangwei must stay in step.
	/// </summary>
	public int nowdangwei=1;
	// Use this for initialization
	void Awake(){
		_instance=this;
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// info is "side,tier": side "1" shows 蓝, any other value shows 红, so "2,3" shows 红 and
	/// 金币x100000; a non-numeric tier throws.
	/// </summary>
	public void JingcaiSureOver(string info)
	{
		yazhuqian.SetActive(false);
		yazhuhou.SetActive(true);
		string[] ss=info.Split(new char[]{','});
		yazhuhouchoosevic.text=ss[0]=="1"?"蓝":"红";
		yazhuhouchoosedangwei.text=GetJingcaiDangwei(int.Parse(ss[1]));
		yazhuhouresult.text="未开战";
	}

	public void OnClickQingbao1()
	{
		jingcaimain.SetActive(false);
		qingbao.SetActive(true);
		UpdateJingcaiInfolist(list1);
		desc.SetActive(false);
	}

	public void OnClickQingbao2()
	{
		jingcaimain.SetActive(false);
		qingbao.SetActive(true);
		UpdateJingcaiInfolist(list2);
		desc.SetActive(false);
	}

	/// <summary>
	/// Tiers 1 to 5 map to stake labels; any other value yields an empty string.
	/// </summary>
	public string GetJingcaiDangwei(int dw)
	{
		string str=string.Empty;
		if(dw==1)
		{
			str="金币x20000";
		}
		else if(dw==2)
		{
			str="金币x50000";
		}
		else if(dw==3)
		{
			str="金币x100000";
		}
		else if(dw==4)
		{
			str="金币x200000";
		}
		else if(dw==5)
		{
			str="金币x300000";
		}
		return str;
	}

	public string GetJingcaiJiangli(int dw)
	{
		string str=string.Empty;
		if(dw==1)
		{
			str="金币x32000";
		}
		else if(dw==2)
		{
			str="金币x80000 胜点x1";
		}
		else if(dw==3)
		{
			str="金币x160000 胜点x2";
		}
		else if(dw==4)
		{
			str="将印x2 宝石x66 胜点x2";
		}
		else if(dw==5)
		{
			str="金魂x25 宝石x120 胜点x2";
		}
		return str;
	}

	/// <summary>
	/// Any text other than 红 or 蓝, such as the initial 无, switches to 蓝.
	/// </summary>
	public void ChangeChoosevic()
	{
		if(yazhuqianchoosevic.text=="红")
		{
			yazhuqianchoosevic.text="蓝";
		}
		else if(yazhuqianchoosevic.text=="蓝")
		{
			yazhuqianchoosevic.text="红";
		}
		else
		{
			yazhuqianchoosevic.text="蓝";
		}
	}

	public void YazhuSure()
	{
		if(yazhuqianchoosevic.text=="无")
		{
			AllSTipManager._intance.Add("请选择要预测的队伍");
		}
		else
		{
			// 红 is sent as 2 and 蓝 as 1, the same coding JingcaiSureOver and UpdateJingcai decode.
			SGGameManager._instance.SetAction2000("jingcaisure",(yazhuqianchoosevic.text=="红"?"2":"1")+","+nowdangwei);
		}
	}

	/// <summary>
	/// Cycles 1→2→3→4→5→1; text matching no tier leaves nowdangwei unchanged, but the reward label
	/// is still refreshed from it.
	/// </summary>
	public void ChangeChoosedw()
	{
		if(yazhuqianchoosedangwei.text=="金币x20000")
		{
			nowdangwei=2;
			yazhuqianchoosedangwei.text="金币x50000";
		}
		else if(yazhuqianchoosedangwei.text=="金币x50000")
		{
			nowdangwei=3;
			yazhuqianchoosedangwei.text="金币x100000";
		}
		else if(yazhuqianchoosedangwei.text=="金币x100000")
		{
			nowdangwei=4;
			yazhuqianchoosedangwei.text="金币x200000";
		}
		else if(yazhuqianchoosedangwei.text=="金币x200000")
		{
			nowdangwei=5;
			yazhuqianchoosedangwei.text="金币x300000";
		}
		else if(yazhuqianchoosedangwei.text=="金币x300000")
		{
			nowdangwei=1;
			yazhuqianchoosedangwei.text="金币x20000";
		}
		yazhuqianjiangli.text=GetJingcaiJiangli(nowdangwei);
	}

	/// <summary>
	/// Thresholds 4, 8, 10, 12, 14: sd=9 fails &lt;4 and &lt;8 and hits &lt;10, giving 百炼校尉碎片x5; 14
	/// or more gives an empty string.
	/// </summary>
	public string GetShengdianjiangli(int sd)
	{
		string str=string.Empty;

		if(sd<4)
		{
			str="金魂x25";
		}
		else if(sd<8)
		{
			str="金魂x50";
		}
		else if(sd<10)
		{
			str="百炼校尉碎片x5";
		}
		else if(sd<12)
		{
			str="原魂x10";
		}
		else if(sd<14)
		{
			str="原魂x25";
		}
		else
		{
			str=string.Empty;
		}
		return str;
	}

	public void UpdateJingcai(string info,string inits,string actions,string p4,string p5)
	{
		Debug.Log(inits);
		Debug.Log(p5);
		int dingyazhu=0;
		int tempdw=1;
		// p4 is the stored "side,tier" pick; empty means no pick, leaving dingyazhu 0 and tempdw
		// 1.
		if(p4!=string.Empty)
		{
			string[] ss=p4.Split(new char[]{','});
			dingyazhu=int.Parse(ss[0]);
			tempdw=int.Parse(ss[1]);
		}
		if(p5!=string.Empty)
		{
			// Shown against the next threshold of GetShengdianjiangli, e.g. 5 shows "5/8"; 14 or
			// more shows "/0".
			int mm=int.Parse(p5);
			if(mm<4)
			{
				shengdian.text=mm+"/4";
			}
			else if(mm<8)
			{
				shengdian.text=mm+"/8";
			}
			else if(mm<10)
			{
				shengdian.text=mm+"/10";
			}
			else if(mm<12)
			{
				shengdian.text=mm+"/12";
			}
			else if(mm<14)
			{
				shengdian.text=mm+"/14";
			}
			else
			{
				shengdian.text=mm+"/0";
			}
			shengdianjiangli.text=GetShengdianjiangli(mm);
		}
		initstr=string.Empty;
		actionstr=string.Empty;
		initstr=inits;
		actionstr=actions;
		// Non-empty actions mean the match has ended: replay is offered and the post-choice panel
		// shows even without a pick (无).
		if(actionstr!=string.Empty)
		{
			//结束的
			huifangbtn.SetActive(true);
			yazhuqian.SetActive(false);
			yazhuhou.SetActive(true);
			if(dingyazhu==0)
			{
				yazhuhouchoosevic.text="无";
			}
			else
			{
				yazhuhouchoosevic.text=dingyazhu==1?"蓝":"红";
			}
			yazhuhouchoosedangwei.text=GetJingcaiDangwei(tempdw);
			yazhuhouresult.text="已结束";
		}
		else
		{
			//未结束
			huifangbtn.SetActive(false);
			if(dingyazhu==0)
			{
				yazhuqian.SetActive(true);
				yazhuhou.SetActive(false);
				yazhuqianchoosevic.text="无";
				// Resets to tier 1 so nowdangwei and both labels agree; 金币x32000 equals
				// GetJingcaiJiangli(1).
				nowdangwei=1;
				yazhuqianchoosedangwei.text="金币x20000";
				yazhuqianjiangli.text="金币x32000";
			}
			else
			{
				yazhuqian.SetActive(false);
				yazhuhou.SetActive(true);
				yazhuhouchoosevic.text=dingyazhu==1?"蓝":"红";
				yazhuhouchoosedangwei.text=GetJingcaiDangwei(tempdw);
				yazhuhouresult.text="未开战";
			}
		}

		jingcaimain.SetActive(true);
		qingbao.SetActive(false);
		// info needs at least ten '_' parts: parts 0-4 fill list1/names1, parts 5-9 fill
		// list2/names2; fewer parts throw.
		string[] tempstr=info.Split(new char[]{'_'});
		list1.Clear();
		list2.Clear();
		for(int i=0;i<5;i++)
		{
			ZhandouWujiang ziji=new ZhandouWujiang(tempstr[i]);
			list1.Add(ziji);
			names1[i].text=ziji.name;
		}
		for(int i=5;i<10;i++)
		{
			ZhandouWujiang zidi=new ZhandouWujiang(tempstr[i]);
			list2.Add(zidi);
			names2[i-5].text=zidi.name;
		}
	}

	/// <summary>
	/// Both zwlist and jingcaiinfolist need at least five entries.
	/// </summary>
	public void UpdateJingcaiInfolist(List<ZhandouWujiang> zwlist)
	{
		for(int n=0;n<5;n++)
		{
			jingcaiinfolist[n].Init(zwlist[n]);
		}
	}

	public void ShowSkillDesc(ZhandouSkill zs)
	{
		desc.SetActive(true);
		skillname.text=zs.skillname;
		needcp.text=zs.needcp+string.Empty;
		needcd.text=zs.needcd+string.Empty;
		skilldesc.text=zs.desc;
	}

	public void ZhanbaoHuifang()
	{
		Debug.Log(initstr);
		Debug.Log(actionstr);
		// Uses the strings kept by the last UpdateJingcai; before any call both are empty.
		SGManager._instance.OpenPvpZhandou(initstr,actionstr,true);
	}
}
