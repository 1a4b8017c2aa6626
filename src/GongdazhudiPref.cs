/*
 * Shows one target row parsed from a '+'-separated string and handles a tap on it by the status
 * text that UpdateShow wrote. Gongda reads gongdal.text back, so that label's text also serves as
 * the row's state.
 */
using UnityEngine;

public class GongdazhudiPref : MonoBehaviour {

	public string uid;
	public UILabel lv;
	public UILabel uname;
	public UILabel star;
	public UILabel gongdal;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void UpdateShow(string info)
	{
		// Fields used: 0 uid, 1 name, 2 and 5 numeric, 3 level, 4 status. A string with fewer than
		// six parts throws IndexOutOfRange.
		string[] arrs = info.Split('+');
		this.uid = arrs[0];
		this.uname.text = arrs[1];
		this.star.text = string.Empty+arrs[5];
		this.lv.text = "lv"+arrs[3];
		if(arrs[4]=="1")
		{
			this.gongdal.text = "已击破";
			this.gongdal.color = new Color(1,0,0);
			this.uname.color = new Color(0.2f,0.2f,0.2f);
			this.lv.color = new Color(0.2f,0.2f,0.2f);
			this.star.color = new Color(0.2f,0.2f,0.2f);
		}
		else if(arrs[4]=="2")
		{
			this.gongdal.text = "失败";
			this.gongdal.color = new Color(1,0,0);
			this.uname.color = new Color(0.2f,0.2f,0.2f);
			this.lv.color = new Color(0.2f,0.2f,0.2f);
			this.star.color = new Color(0.2f,0.2f,0.2f);
		}
		else
		{
			this.gongdal.text = "攻打";
			this.gongdal.color = new Color(1,0.7f,0);
			this.lv.color = new Color(1,1,1);
			this.star.color = new Color(1,1,1);
			// arrs[5] of 1800 or more gives a red name before arrs[2] is checked. For example,
			// arrs[5]=900 and arrs[2]=1300 give grey. int.Parse throws on non-numbers.
			if(int.Parse(arrs[5])>=1800)
			{
				this.uname.color = new Color(1,0,0);
			}
			else if(int.Parse(arrs[2])>=1500)
			{
				this.uname.color = new Color(1,0.7f,0);
			}
			else if(int.Parse(arrs[2])>=1200)
			{
				this.uname.color = new Color(0.7f,0.7f,0.7f);
			}
			else
			{
				this.uname.color = new Color(1,1,1);
			}
		}
	}
	public void Gongda()
	{
		if(this.gongdal.text=="攻打")
		{
			SGManager._instance.targetid = this.uid;
			SGGameManager._instance.SetAction2000("getzhudiinfo",this.uid);
		}
		else if(this.gongdal.text=="失败")
		{
			AllSTipManager._intance.Add("无法再次挑战");
		}
		else 
		{
			AllSTipManager._intance.Add("已击破");
		}
	}
}
