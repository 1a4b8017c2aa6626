/*
 * Holds the player's resource counts and progress indexes parsed from one '_'-separated server
 * string, and answers chapter and Suipian lookups over them. Field 40 is itself a '|' list of
 * Suipian entries, and the two xuyuan fields are optional at the end.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Userziyuan
{
	public int hunshi;
	public int baoshi;
	public int gold;//野地可用资源

	public int longling;
	public int longlinz;
	public int longlind;

	public int fengyug;
	public int fengyuz;
	public int fengyud;

	public int huzhaog;
	public int huzhaoz;
	public int huzhaod;

	public int guikeg;
	public int guikez;
	public int guiked;

	public int junliang;//军粮


	public int pianIndex;
	public int zhangjieIndex;

	public int jiangyin;//将引

	public int bingfu;

	public int minxin;

	public int jianghunIndex;
	public int qinglongIndex;
	public int baihuIndex;
	public int zhuqueIndex;
	public int xuanwuIndex;

	public int dianjiang;
	public int zhudi;

	public string shoubei;

	public int zznum;//征战次数
	public int jknum;//借刀次数
	public int zsnum;//征收次数

	public int lv;//玩家等级

	public int lvexp;//玩家经验

	public long lastshouchengtime;//玩家守城时间

	public List<Suipian> suipians = new List<Suipian>();

	public int rongyu;

	public int qinglongxin;//青龙之心
	public int baihuxin;//白虎之心
	public int zhuquexin;//朱雀之心
	public int xuanwuxin;//玄武之心

	public List<ZhudiDaoju> djs = new List<ZhudiDaoju>();//竹简道具

	public string shoubei2;//兽符2
	public	string xuyuan1;	//许愿卡1 隔日丢失 中立 等级提升
	public	string xuyuan2;	//许愿卡1 隔日丢失 0 胜利 1 失败

	public Userziyuan()
	{}

	/// <summary>
	/// Fields 0 to 41 are required and read by fixed position, so inserting a field shifts every
	/// later one. All are ints except shoubei at 28, lastshouchengtime (a long) at 34, the Suipian
	/// list at 40 and shoubei2 at 41.
	/// </summary>
	public Userziyuan(string info){
		string[] strs2 = info.Split (new char[]{ '_' });
		this.hunshi = int.Parse (strs2 [0]);
		this.baoshi = int.Parse (strs2 [1]);
		this.gold = int.Parse (strs2 [2]);
		this.longling = int.Parse (strs2 [3]);
		this.longlinz = int.Parse (strs2 [4]);
		this.longlind = int.Parse (strs2 [5]);
		this.fengyug = int.Parse (strs2 [6]);
		this.fengyuz = int.Parse (strs2 [7]);
		this.fengyud = int.Parse (strs2 [8]);

		this.huzhaog = int.Parse (strs2 [9]);
		this.huzhaoz = int.Parse (strs2 [10]);
		this.huzhaod = int.Parse (strs2 [11]);

		this.guikeg = int.Parse (strs2 [12]);
		this.guikez = int.Parse (strs2 [13]);
		this.guiked = int.Parse (strs2 [14]);

		this.junliang = int.Parse (strs2 [15]);
		this.pianIndex = int.Parse (strs2 [16]);
		this.zhangjieIndex = int.Parse (strs2 [17]);

		this.jiangyin = int.Parse (strs2 [18]);
		this.bingfu = int.Parse (strs2 [19]);
		this.minxin = int.Parse (strs2 [20]);

		this.jianghunIndex = int.Parse (strs2 [21]);
		this.qinglongIndex = int.Parse (strs2 [22]);
		this.baihuIndex = int.Parse (strs2 [23]);
		this.zhuqueIndex = int.Parse (strs2 [24]);
		this.xuanwuIndex = int.Parse (strs2 [25]);

		this.dianjiang = int.Parse (strs2 [26]);
		this.zhudi = int.Parse (strs2 [27]);
		this.shoubei = strs2 [28];

		this.zznum = int.Parse (strs2 [29]);
		this.jknum = int.Parse (strs2 [30]);
		this.zsnum = int.Parse (strs2 [31]);

		this.lv = int.Parse (strs2 [32]);

		this.lvexp = int.Parse (strs2 [33]);

		this.lastshouchengtime= long.Parse (strs2 [34]);

		this.rongyu = int.Parse (strs2 [35]);

		this.qinglongxin = int.Parse (strs2 [36]);
		this.baihuxin = int.Parse (strs2 [37]);
		this.zhuquexin = int.Parse (strs2 [38]);
		this.xuanwuxin = int.Parse (strs2 [39]);

		// An empty field 40 still yields one Suipian built from an empty string.
		string[] strs=strs2 [40].Split ('|');
		foreach (string str in strs)
		{
			suipians.Add (new Suipian (str));
		}

		this.shoubei2= strs2 [41];	

		// With more than 42 fields, both 42 and 43 are read.
		if (strs2.Length > 42) {
			this.xuyuan1 = strs2 [42];
			this.xuyuan2 = strs2 [43];
		}

	}

	/// <summary>
	/// Turns the pianIndex/zhangjieIndex pair into one running index by adding a fixed offset per
	/// pianIndex: 0, 7, 12, 20, 25 or 29 for values 1 to 6. Example: pianIndex 3 and zhangjieIndex
	/// 2 give 14. Any other pianIndex returns 0.
	/// </summary>
	public int GetZhangjieIndex(){
		int index = 0;
		if (pianIndex == 1) {
			index=zhangjieIndex;
		}else if (pianIndex == 2) {
			index=zhangjieIndex+7;
		}else if (pianIndex == 3) {
			index=zhangjieIndex+12;
		}else if (pianIndex == 4) {
			index=zhangjieIndex+20;
		}else if (pianIndex == 5) {
			index=zhangjieIndex+25;
		}else if (pianIndex == 6) {
			index=zhangjieIndex+29;
		}
		return index;
	}

	/// <summary>
	/// Returns the num of the first Suipian whose wujiangid equals wjid, or 0 when none does.
	/// </summary>
	public int GetSuipianNumByWjid(int wjid){
		foreach (Suipian s in suipians) {
			if (s.wujiangid == wjid) {
				return s.num;
			}
		}
		return 0;
	}
	/// <summary>
	/// Matches by name instead of by id, and only reports presence, not count.
	/// </summary>
	public bool IsHasThisSuipian(string n){
		foreach(Suipian s in suipians){
			if (s.name == n)
				return true;
		}
		return false;
	}

}
