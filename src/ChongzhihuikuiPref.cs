using UnityEngine;

/// <summary>
/// One top-up reward row of the top-up event; the achievement's status "1" shows progress, "2"
/// lets the reward be claimed, "3" shows it claimed.
/// </summary>
public class ChongzhihuikuiPref : MonoBehaviour {

	public Achieve achieve;
	public UILabel hkname;
	public UILabel hkdesc;
	public UILabel hkbonus;
	public UILabel hkjindu;

	void Start () {
	
	}

	void Update () {
	
	}

	public void UpdateShow(Achieve a){
		achieve = a;
		hkname.text = a.name;
		hkdesc.text = a.desc;
		hkbonus.text = a.bonus;
		if (a.status == "1") {
			hkjindu.text = a.tasknum + "/" + a.tasknummax;
		} else if (a.status == "2") {
			hkjindu.text = "领取";
		} else if (a.status == "3") {
			hkjindu.text = "已领取";
		}
	}

	/// <summary>
	/// A claim is sent only while the reward is claimable.
	/// </summary>
	public void OnClickGet(){
		if (achieve.status == "2") {
			SGGameManager._instance.SetAction2000 ("chongzhihuikuiget", achieve.id + "");
		}
	}
}
