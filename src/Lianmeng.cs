using System.Collections.Generic;
using UnityEngine;

public class Lianmeng {

	public string id;
	public string name;
	public int lv;
	public int gold;
	public int power;
	public int gongxun;
	public int shiqi;
	public List<LianmengMember> members = new List<LianmengMember>();
	//申请加入的玩家, each "lv.name.id"
	public List<string> request = new List<string>();
	public int chengchilevel;
	public int judianlevel;
	public int judiantime;
	public int bosstime;
	public int mrjb;
	public int mrjh;
	public int mrlc;
	public int mryh;

	/// <summary>
	/// An empty alliance, filled field by field (the enemy list of the war declaration).
	/// </summary>
	public Lianmeng () {
	}

	/// <summary>
	/// Record is id_name_lv_gold_power_gongxun_shiqi_members_request_chengchilevel_judianlevel_judiantime_bosstime_mrjb_mrjh_mrlc_mryh:
	/// members is ':'-separated LianmengMember records, request is ':'-separated "lv.name.id"
	/// applicants; either may be empty.
	/// </summary>
	public Lianmeng (string info) {
		Debug.Log(info);
		string[] strs = info.Split('_');
		id = strs[0];
		name = strs[1];
		lv = int.Parse(strs[2]);
		gold = int.Parse(strs[3]);
		power = int.Parse(strs[4]);
		gongxun = int.Parse(strs[5]);
		shiqi = int.Parse(strs[6]);
		// Splitting an empty field still yields one empty element, so the lists are only filled
		// when the field is non-empty.
		if (strs[7] != string.Empty) {
			foreach (string s in strs[7].Split(':')) {
				members.Add(new LianmengMember(s));
			}
		}
		if (strs[8] != string.Empty) {
			foreach (string s in strs[8].Split(':')) {
				request.Add(s);
			}
		}
		chengchilevel = int.Parse(strs[9]);
		judianlevel = int.Parse(strs[10]);
		judiantime = int.Parse(strs[11]);
		bosstime = int.Parse(strs[12]);
		mrjb = int.Parse(strs[13]);
		mrjh = int.Parse(strs[14]);
		mrlc = int.Parse(strs[15]);
		mryh = int.Parse(strs[16]);
	}

	/// <summary>
	/// The member ranked 盟主, or null when the list holds none.
	/// </summary>
	public LianmengMember Getmengzhu () {
		foreach (LianmengMember m in members) {
			if (m.zhiwu == "盟主") {
				return m;
			}
		}
		return null;
	}

	/// <summary>
	/// The player's own rank in this alliance (盟主, 副盟主, …), or "" when the player is not a member.
	/// </summary>
	public string Getzhiwu () {
		foreach (LianmengMember m in members) {
			if (m.id == SGManager._instance.id) {
				return m.zhiwu;
			}
		}
		return string.Empty;
	}

	public bool IsMengzhu () {
		return Getzhiwu() == "盟主";
	}
}
