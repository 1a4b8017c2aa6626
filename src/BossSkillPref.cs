using UnityEngine;

/// <summary>
/// One of the boss's skills on the boss bar; holding it shows the skill's description.
/// </summary>
public class BossSkillPref : MonoBehaviour {

	public ZhandouSkill skill;
	public UILabel skillname;
	public UILabel skillcd;

	/// <summary>
	/// The countdown is counted as EnemySkillPref counts it, needcd - nowcd - 1; a negative nowcd
	/// hides the number but keeps the name dark.
	/// </summary>
	public void UpdateShow(ZhandouSkill s){
		skill = s;
		skillname.text = skill.skillname;
		if (skill.nowcd < skill.needcd - 1) {
			if (skill.nowcd < 0) {
				skillcd.gameObject.SetActive(false);
			} else {
				skillcd.gameObject.SetActive(true);
				skillcd.text = (skill.needcd - skill.nowcd - 1) + string.Empty;
			}
			skillname.color = new Color(0, 0, 0);
		} else {
			skillcd.gameObject.SetActive(false);
			skillname.color = new Color(1, 1, 1);
		}
	}

	public void OnPress(bool isP){
		if (isP) {
			ZhandouManager._instance.ShowBossSkillDesc(skill);
		} else {
			ZhandouManager._instance.CloseBossSkillDesc();
		}
	}
}
