using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The on-screen tips over every screen. Add queues a short tip; tips show one at a time, each for
/// tiptime seconds. AddSys puts a system or chat line on the broadcast strip: syslists holds the
/// lines still to show, the one on the strip first, so an empty syslists means the strip is free.
/// </summary>
public class AllSTipManager : MonoBehaviour {

	public static AllSTipManager _intance;
	public GameObject tipg;
	public UILabel tiplabel;
	public GameObject sysg;
	public UILabel syslabel;
	public List<string> tips = new List<string>();
	public List<string> syslists = new List<string>();
	public List<string> syscolors = new List<string>();
	public float tiptime = 1.5f;
	public float systime = 6f;
	float tiptimer = 0f;
	float systimer = 0f;

	void Awake () {
		_intance = this;
	}

	void Start () {
	
	}

	// Each tip stays tiptime seconds and each strip line systime seconds, then the next one shows.
	void Update () {
		if (tipg.activeSelf) {
			tiptimer += Time.deltaTime;
			if (tiptimer > tiptime) {
				ShowNextTip ();
			}
		}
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
	/// An empty tip is ignored. With no tip showing, the new one shows at once.
	/// </summary>
	public void Add(string s)
	{
		if (s == null || s == string.Empty) {
			return;
		}
		Debug.Log ("tip:" + s);
		tips.Add (s);
		if (!tipg.activeSelf) {
			ShowNextTip ();
		}
	}

	void ShowNextTip()
	{
		tiptimer = 0f;
		if (tips.Count == 0) {
			tipg.SetActive (false);
			return;
		}
		tiplabel.text = tips [0];
		tips.RemoveAt (0);
		tipg.SetActive (true);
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
