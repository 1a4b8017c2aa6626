/*
 * Fills a Wujiang info panel with the same fields as the detail view, plus max level and
 * zhandouli, and shows up to six jianghun slots. Init stores the Wujiang and then runs the stats
 * pass followed by the slot pass; either pass can also be called on its own. Other scripts reach
 * the panel through the static _instance set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class WujiangInfoManager : MonoBehaviour
{
	public static WujiangInfoManager _instance;
	public UILabel lv, lvmax;
	public UILabel wjqbname;
	public UILabel wjqbur;
	public UILabel strlevel;
	public UILabel hplevel;
	public UILabel deflevel;
	public UILabel spdlevel;
	public UILabel crtlevel;
	public UILabel str;
	public UILabel hp;
	public UILabel def;
	public UILabel spd;
	public UILabel crt;
	public UILabel crtd;
	public UILabel hit;
	public UILabel resist;
	public UILabel skill1name;
	public UILabel skill1level;
	public UILabel skill2name;
	public UILabel skill2level;
	public UILabel skill3name;
	public UILabel skill3level;
	public UILabel skillspname;
	public UILabel skillsplevel;
	public UILabel zhenying, zhiye, power;
	/// <summary>
	/// Slot views in display order; UpdateShowWujiangJianghun indexes the first six, so the list
	/// needs at least six entries.
	/// </summary>
	public List<JianghunEquipPref> jheplist = new List<JianghunEquipPref> ();
	public Wujiang wj;

	void Awake ()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void Init (Wujiang wujiang)
	{
		wj = wujiang;
		UpdateShowWujiangQingbao (wj);
		UpdateShowWujiangJianghun (wj);
	}

	public void UpdateShowWujiangQingbao (Wujiang wj)
	{
		wjqbname.text = wj.name;
		//阵营职业
		string[] data = wj.zhenying.Split (',');
		if (data.Length == 1) {
			zhenying.text = data [0];
		} else if (data.Length == 2) {
			zhenying.text = data [0] + " " + data [1];
		} else if (data.Length == 3) {
			zhenying.text = data [0] + " " + data [1] + " " + data [2];
		} else {
			zhenying.text = string.Empty;
		}
		zhiye.text = wj.pro;
		wjqbur.text = wj.ur;
		SGManager.ChangeColor (wjqbur, wj.ur, true);
		lv.text = wj.level.ToString ();
		// Max level grows by 5 per star from a base of 10, e.g. star 3 gives 25.
		lvmax.text = (wj.star * 5 + 10).ToString ();
		// All five grades are always computed here; the pj fields are not consulted.
		SGManager.ChangeSlevelColor (strlevel, SGManager._instance.GetSLevel (wj, "str", wj.str, wj.level, wj.star));
		SGManager.ChangeSlevelColor (hplevel, SGManager._instance.GetSLevel (wj, "hp", wj.hp, wj.level, wj.star));
		SGManager.ChangeSlevelColor (deflevel, SGManager._instance.GetSLevel (wj, "def", wj.def, wj.level, wj.star));
		SGManager.ChangeSlevelColor (spdlevel, SGManager._instance.GetSLevel (wj, "spd", wj.spd, wj.level, wj.star));
		SGManager.ChangeSlevelColor (crtlevel, SGManager._instance.GetSLevel (wj, "crt", wj.crt, wj.level, wj.star));
		str.text = wj.str + (wj.jhstr > 0 ? "+" + wj.jhstr : string.Empty);
		hp.text = wj.hp + (wj.jhhp > 0 ? "+" + wj.jhhp : string.Empty);
		def.text = wj.def + (wj.jhdef > 0 ? "+" + wj.jhdef : string.Empty);
		// The spd and percentage-stat jh bonuses are divided by 10000 and rounded to a whole
		// number, e.g. crt 10 with jhcrt 34000 shows "10%+3%"; str, hp and def bonuses are shown
		// as stored.
		spd.text = wj.spd + (wj.jhspd > 0 ? "+" + Mathf.RoundToInt ((float)wj.jhspd / 10000) : string.Empty);
		crt.text = wj.crt + (wj.jhcrt > 0 ? "%+" + Mathf.RoundToInt ((float)wj.jhcrt / 10000) + "%" : "%");
		crtd.text = wj.crtd + (wj.jhcrtd > 0 ? "%+" + Mathf.RoundToInt ((float)wj.jhcrtd / 10000) + "%" : "%");
		hit.text = wj.hit + (wj.jhhit > 0 ? "%+" + Mathf.RoundToInt ((float)wj.jhhit / 10000) + "%" : "%");
		resist.text = wj.resist + (wj.jhresist > 0 ? "%+" + Mathf.RoundToInt ((float)wj.jhresist / 10000) + "%" : "%");
		power.text = wj.zhandouli + string.Empty;
		skill1name.text = wj.skill1.Split ('=') [0];
		skill1level.text = wj.skill1.Split ('=') [1];
		// Same gating as the detail panel: skill2 needs isJuexing 1 or more, and skillsp needs 2
		// or more.
		if (wj.skill2 != string.Empty) {
			if (wj.isJuexing >= 1) {
				skill2name.text = wj.skill2.Split ('=') [0];
				skill2level.text = wj.skill2.Split ('=') [1];
			} else {
				skill2name.text = "未解锁";
				skill2level.text = string.Empty;
			}
		} else {
			skill2name.text = string.Empty;
			skill2level.text = string.Empty;
		}
		skill3name.text = wj.skill3.Split ('=') [0];
		skill3level.text = wj.skill3.Split ('=') [1];
		if (wj.skillsp != string.Empty) {
			if (wj.isJuexing >= 2) {
				skillspname.text = wj.skillsp.Split ('=') [0];
				skillsplevel.text = wj.skillsp.Split ('=') [1];
			} else {
				skillspname.text = "未解锁";
				skillsplevel.text = string.Empty;
			}
		} else {
			skillspname.text = string.Empty;
			skillsplevel.text = string.Empty;
		}
	}

	public void UpdateShowWujiangJianghun (Wujiang wj, bool isback = false)
	{
		// Slot i mirrors jianghunlist[i]: a filled entry is shown and refreshed, and a null one is
		// hidden. wj.jianghunlist must also have at least six entries.
		for (int i = 0; i < 6; i++) {
			if (wj.jianghunlist [i] != null) {
				jheplist [i].gameObject.SetActive (true);
				jheplist [i].UpdateShow (wj.jianghunlist [i], true);
			} else
				jheplist [i].gameObject.SetActive (false);
		}
	}
}
