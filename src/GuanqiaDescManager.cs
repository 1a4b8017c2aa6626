/*
 * Fills a stage-detail panel from a comma-separated string plus SGManager's current zhandoutype,
 * piannow and zhangjienow. The string supplies the level requirement and the drop labels, and the
 * mode selects the header texts, cost and daily-count line. Chuzheng and Back pass control back to
 * SGManager.
 */
using UnityEngine;
using System.Collections.Generic;
public class GuanqiaDescManager : MonoBehaviour {
	public static GuanqiaDescManager _instance;
	public UILabel pianL;
	public UILabel zhangjiename;
	public UILabel zhangjieIndex;
	public List<UILabel> chanchus;
	public UILabel needlv;
	public UILabel needliangcao;
	public UILabel youshipro;
	public UILabel meiricishu;
	public UILabel needsgxwname;
	public UILabel needsgxwnum;
	void Awake()
	{
		_instance = this;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Maps 1 through 13 to numerals. Any other value, such as 0 or 14, gives an empty string, so
	/// the heading shows nothing between 第 and 章.
	/// </summary>
	public string GetSTr(int n)
	{
		string re = string.Empty;
		if(n==1)
		{
			re = "一";
		}
		else if(n==2)
		{
			re = "二";
		}
		else if(n==3)
		{
			re = "三";
		}
		else if(n==4)
		{
			re = "四";
		}
		else if(n==5)
		{
			re = "五";
		}
		else if(n==6)
		{
			re = "六";
		}
		else if(n==7)
		{
			re = "七";
		}
		else if(n==8)
		{
			re = "八";
		}
		else if(n==9)
		{
			re = "九";
		}
		else if(n==10)
		{
			re = "十";
		}
		else if(n==11)
		{
			re = "十一";
		}
		else if(n==12)
		{
			re = "十二";
		}
		else if(n==13)
		{
			re = "十三";
		}
		return re;
	}
	public void UpdateShow(string info)
	{
		Debug.Log(info);
		// Field 0 is the level, and fields 1 onward fill chanchus in order; labels past the data
		// are cleared. For example, "5,a,b" with four labels gives a, b, empty, empty.
		string[] arrs = info.Split(',');
		// An empty level field shows 0.
		needlv.text = arrs[0]==string.Empty?"0":arrs[0];
		for(int i=0;i<this.chanchus.Count;i++)
		{
			if(i<arrs.Length-1)
			{
				this.chanchus[i].text = arrs[i+1];
			}
			else
			{
				this.chanchus[i].text = string.Empty;
			}
		}
		// Cleared up front because only floor 12 in jianghun mode sets these again.
		this.needsgxwname.text = string.Empty;
		this.needsgxwnum.text = string.Empty;

		Userziyuan us = SGManager._instance.userziyuan;
		// An unrecognised zhandoutype leaves the mode texts from the previous call. A piannow
		// outside 1 to 4 likewise keeps the old pianL or zhangjiename.
		if(SGManager._instance.zhandoutype=="zhuxian")
		{
			if(SGManager._instance.piannow==1)
			{
				this.pianL.text = "黄巾篇";
			}
			else if(SGManager._instance.piannow==2)
			{
				this.pianL.text = "董卓篇";
			}
			else if(SGManager._instance.piannow==3)
			{
				this.pianL.text = "群雄篇";
			}
			else if(SGManager._instance.piannow==4)
			{
				this.pianL.text = "荆州篇";
			}
			this.zhangjieIndex.text = "第"+GetSTr(SGManager._instance.zhangjienow)+"章";
			this.youshipro.text = string.Empty;
			this.needliangcao.text = "20";
			this.meiricishu.text = string.Empty;
		}
		else if(SGManager._instance.zhandoutype=="juexing")
		{
			this.pianL.text = "神兽祠";
			this.zhangjieIndex.text = "第"+GetSTr(SGManager._instance.zhangjienow)+"层";
			// Overrides field 0 with zhangjienow*5+10; for example, floor 3 gives 25.
			this.needlv.text = SGManager._instance.zhangjienow*5+10+string.Empty;
			if(SGManager._instance.piannow==1)
			{
				this.zhangjiename.text = "青龙祠";
			}
			else if(SGManager._instance.piannow==2)
			{
				this.zhangjiename.text = "白虎祠";
			}
			else if(SGManager._instance.piannow==3)
			{
				this.zhangjiename.text = "朱雀祠";
			}
			else if(SGManager._instance.piannow==4)
			{
				this.zhangjiename.text = "玄武祠";
			}
			this.youshipro.text = string.Empty;
			this.needliangcao.text = "20";
			this.meiricishu.text = SGManager._instance.GetDaojuNumByName("觉醒每日")+string.Empty;
		}
		else if(SGManager._instance.zhandoutype=="jianghun")
		{
			this.pianL.text = "上古之地";
			this.zhangjieIndex.text = "第"+GetSTr(SGManager._instance.zhangjienow)+"层";
			this.needlv.text = SGManager._instance.zhangjienow*5+10+string.Empty;
			if(SGManager._instance.piannow==1)
			{
				this.zhangjiename.text = "火神殿";
				this.youshipro.text = string.Empty;
				// Floor 12 also shows a required item as 10 against the owned count from
				// GetDaojuNumByName.
				if(SGManager._instance.zhangjienow==12)
				{
					this.needsgxwname.text = "需要神火";
					this.needsgxwnum.text = "10/"+SGManager._instance.GetDaojuNumByName("神火");
				}
			}
			else if(SGManager._instance.piannow==2)
			{
				this.zhangjiename.text = "娲皇宫";
				this.youshipro.text = "策 弓";
				if(SGManager._instance.zhangjienow==12)
				{
					this.needsgxwname.text = "需要女娲石";
					this.needsgxwnum.text = "10/"+SGManager._instance.GetDaojuNumByName("女娲石");
				}
			}
			else if(SGManager._instance.piannow==3)
			{
				this.zhangjiename.text = "蚩尤城";
				this.youshipro.text = "剑 枪";
				if(SGManager._instance.zhangjienow==12)
				{
					this.needsgxwname.text = "需要魔血";
					this.needsgxwnum.text = "10/"+SGManager._instance.GetDaojuNumByName("魔血");
				}
			}
			else if(SGManager._instance.piannow==4)
			{
				this.zhangjiename.text = "盘古庙";
				this.youshipro.text = "骑";
				if(SGManager._instance.zhangjienow==12)
				{
					this.needsgxwname.text = "需要鸿蒙气";
					this.needsgxwnum.text = "10/"+SGManager._instance.GetDaojuNumByName("鸿蒙气");
				}
			}
			this.needliangcao.text = "30";
			// Cost is 30, or 120 on floor 13.
			if(SGManager._instance.zhangjienow==13)
			{
				this.needliangcao.text = "120";
			}
			this.meiricishu.text = SGManager._instance.GetDaojuNumByName("将魂每日")+string.Empty;
		}
	}
	public void Chuzheng()
	{
		SGManager._instance.ZhuxianChuzhan();
	}
	public void Back()
	{
		SGManager._instance.guanqiaDesc.SetActive(false);
	}
}
