/*
 * Fills a read-only detail panel for one Wujiang and shows the text of the skill the player picks.
 * UpdateShowWujiangQingbao writes name, zhenying, pro, ur, level, stat grades and stat values into
 * labels. It keeps the Wujiang in selectedWJ and ends with SkillClick(1), so the description area
 * always matches the new Wujiang. Skill1 to Skill4 are button handlers that reach SkillClick,
 * which reads selectedWJ, so UpdateShowWujiangQingbao must have run first.
 */
using UnityEngine;

public class WujiangDescManager : MonoBehaviour
{

	public static WujiangDescManager _instance;
	public Wujiang selectedWJ;
	public UILabel lv, wjqbname, wjqbur, strlevel, hplevel, deflevel, spdlevel, crtlevel, str, hp, def, spd, crt, crtd, hit, resist, skill1name, skill1level, skill2name, skill2level, skill3name, skill3level, skillspname, skillsplevel, skilldesclevel, skilldescnp, skilldesc, skilldesc2, skilldesc3, skilldesc4, skilldesc5;
	public UILabel zhenying, zhiye;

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

	public void UpdateShowWujiangQingbao (Wujiang wj)
	{
		selectedWJ = wj;
		wjqbname.text = selectedWJ.name;
		//阵营职业
		
		string[] data = wj.zhenying.Split (',');
		// Up to three comma-separated parts are joined with spaces, e.g. "a,b" shows "a b"; four
		// or more parts leave the label empty.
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
		// A non-empty pjstr means the str, hp, def and spd grades come from the stored pj fields;
		// otherwise GetSLevel computes them. The crt grade is computed in both cases.
		if (selectedWJ.pjstr!=string.Empty) {
			Debug.Log (selectedWJ.pjstr);
			SGManager.ChangeSlevelColor (strlevel, selectedWJ.pjstr);
			SGManager.ChangeSlevelColor (hplevel, selectedWJ.pjhp);
			SGManager.ChangeSlevelColor (deflevel, selectedWJ.pjdef);
			SGManager.ChangeSlevelColor (spdlevel, selectedWJ.pjspd);
		} else {
			SGManager.ChangeSlevelColor (strlevel, SGManager._instance.GetSLevel(selectedWJ, "str", wj.str, wj.level, wj.star));
			SGManager.ChangeSlevelColor (hplevel, SGManager._instance.GetSLevel(selectedWJ, "hp", wj.hp, wj.level, wj.star));
			SGManager.ChangeSlevelColor (deflevel, SGManager._instance.GetSLevel(selectedWJ, "def", wj.def, wj.level, wj.star));
			SGManager.ChangeSlevelColor (spdlevel, SGManager._instance.GetSLevel(selectedWJ, "spd", wj.spd, wj.level, wj.star));
		}
		SGManager.ChangeSlevelColor (crtlevel, SGManager._instance.GetSLevel(selectedWJ, "crt", wj.crt, wj.level, wj.star));
		// A bonus suffix appears only when the jh value is above zero, e.g. str 120 with jhstr 15
		// shows "120+15"; the percentage stats always end in %.
		str.text = wj.str + (wj.jhstr > 0 ? "+" + wj.jhstr : string.Empty);
		hp.text = wj.hp + (wj.jhhp > 0 ? "+" + wj.jhhp : string.Empty);
		def.text = wj.def + (wj.jhdef > 0 ? "+" + wj.jhdef : string.Empty);
		spd.text = wj.spd + (wj.jhspd > 0 ? "+" + Mathf.RoundToInt((float)wj.jhspd) : string.Empty);
		crt.text = wj.crt + (wj.jhcrt > 0 ? "%+" + Mathf.RoundToInt((float)wj.jhcrt) + "%" : "%");
		crtd.text = wj.crtd + (wj.jhcrtd > 0 ? "%+" + Mathf.RoundToInt((float)wj.jhcrtd) + "%" : "%");
		hit.text = wj.hit + (wj.jhhit > 0 ? "%+" + Mathf.RoundToInt((float)wj.jhhit) + "%" : "%");
		resist.text = wj.resist + (wj.jhresist > 0 ? "%+" + Mathf.RoundToInt((float)wj.jhresist) + "%" : "%");
		// skill1 and skill3 need at least one '=': field 0 is the name and field 1 the level.
		skill1name.text = wj.skill1.Split ('=') [0];
		skill1level.text = wj.skill1.Split ('=') [1];
		// skill2 shows only at isJuexing 1 or more, and skillsp only at 2 or more; below that a
		// fixed locked text replaces the name, and an empty skill string blanks both labels.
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
		
		SkillClick (1);
	}

	public void Skill1 ()
	{
		SkillClick (1);
	}

	public void Skill2 ()
	{
		SkillClick (2);
	}

	public void Skill3 ()
	{
		SkillClick (3);
	}

	public void Skill4 ()
	{
		SkillClick (4);
	}

	public void SkillClick (int num)
	{
		// num 1 to 3 pick skill1 to skill3 and 4 picks skillsp; any other value leaves the string
		// empty, and the indexing below throws.
		string skill = string.Empty;
		if (num == 1) {
			skill = selectedWJ.skill1;
		} else if (num == 2) {
			skill = selectedWJ.skill2;
		} else if (num == 3) {
			skill = selectedWJ.skill3;
		} else if (num == 4) {
			skill = selectedWJ.skillsp;
		}
		
		skilldesclevel.text = "Lv." + skill.Split ('=') [1];
		// Field level+1 holds the current level's data, so level 1 reads field 2 and level 3 reads
		// field 4; '+' parts 2 and 4 of that field fill skilldescnp and skilldesc.
		int level = int.Parse (skill.Split ('=') [1]);
		skilldescnp.text = skill.Split ('=') [level + 1].Split ('+') [2];
		skilldesc.text = skill.Split ('=') [level + 1].Split ('+') [4];
		// Fields 3 to 6 hold levels 2 to 5, and each row shows '+' part 6 after its level prefix.
		// The field count sets how many rows fill, e.g. 5 fields fill Lv.2 and Lv.3 and blank the
		// others. Exactly 3 fields means a single level and shows a fixed text; fewer leave the
		// rows unchanged.
		if (skill.Split ('=').Length >= 7) {
			skilldesc2.text = "Lv.2 " + skill.Split ('=') [3].Split ('+') [6];
			skilldesc3.text = "Lv.3 " + skill.Split ('=') [4].Split ('+') [6];
			skilldesc4.text = "Lv.4 " + skill.Split ('=') [5].Split ('+') [6];
			skilldesc5.text = "Lv.5 " + skill.Split ('=') [6].Split ('+') [6];
		} else if (skill.Split ('=').Length >= 6) {
			skilldesc2.text = "Lv.2 " + skill.Split ('=') [3].Split ('+') [6];
			skilldesc3.text = "Lv.3 " + skill.Split ('=') [4].Split ('+') [6];
			skilldesc4.text = "Lv.4 " + skill.Split ('=') [5].Split ('+') [6];
			skilldesc5.text = string.Empty;
		} else if (skill.Split ('=').Length >= 5) {
			skilldesc2.text = "Lv.2 " + skill.Split ('=') [3].Split ('+') [6];
			skilldesc3.text = "Lv.3 " + skill.Split ('=') [4].Split ('+') [6];
			skilldesc4.text = string.Empty;
			skilldesc5.text = string.Empty;
		} else if (skill.Split ('=').Length >= 4) {
			skilldesc2.text = "Lv.2 " + skill.Split ('=') [3].Split ('+') [6];
			skilldesc3.text = string.Empty;
			skilldesc4.text = string.Empty;
			skilldesc5.text = string.Empty;
		} else if (skill.Split ('=').Length >= 3) {
			skilldesc2.text = "此技能不可升级";
			skilldesc3.text = string.Empty;
			skilldesc4.text = string.Empty;
			skilldesc5.text = string.Empty;
		}
	}

	public void CloseWujiangDesc ()
	{
		// Hides the panel object held by SGManager, the same object WujiangtujianPref activates
		// before filling it.
		SGManager._instance.wujiangdescInter.SetActive (false);
	}
}
