using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The on-screen tips over every screen. Add queues a short tip; tips show one at a time, each for
/// tiptime seconds. AddSys puts a system or chat line on the broadcast strip: syslists holds the
/// lines still to show, the one on the strip first, so an empty syslists means the strip is free.
/// </summary>
public class AllSTipManager : GameSTipManager {

	public static new AllSTipManager _intance;
	public GameObject sysg;
	public UILabel syslabel;
	public List<string> syslists = new List<string>();
	public List<string> syscolors = new List<string>();
	public float systime = 6f;
	float systimer = 0f;

	void Awake () {
		_intance = this;
	}

	// Each tip stays tiptime seconds and each strip line systime seconds, then the next one shows.
	protected override void Update () {
		base.Update ();
		if (sysg.activeSelf) {
			systimer += Time.deltaTime;
			if (systimer > systime) {
				syslists.RemoveAt (0);
				syscolors.RemoveAt (0);
				ShowSys ();
			}
		}
	}

	/// <summary>
	/// color is "red", "yellow" or "w" (white, also for anything else).
	/// </summary>
	public void AddSys(string s, string color)
	{
		Debug.Log ("sys:" + s);
		syslists.Add (s);
		syscolors.Add (color);
		if (syslists.Count == 1) {
			ShowSys ();
		}
	}

	void ShowSys()
	{
		systimer = 0f;
		if (syslists.Count == 0) {
			sysg.SetActive (false);
			return;
		}
		syslabel.text = syslists [0];
		if (syscolors [0] == "red") {
			syslabel.color = Color.red;
		} else if (syscolors [0] == "yellow") {
			syslabel.color = Color.yellow;
		} else {
			syslabel.color = Color.white;
		}
		sysg.SetActive (true);
	}
}
