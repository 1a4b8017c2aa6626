using UnityEngine;

/// <summary>
/// Shows a place of the main screen: its name, a button for each place under it and each person
/// in it, and the back button to the place above it.
/// </summary>
public class SGZhujiemianManager : MonoBehaviour {

	public static SGZhujiemianManager _instance;
	public SGChangjing currentcj;
	public UILabel cjname;
	public GameObject btngrid;
	public GameObject btnpref;
	public GameObject backbtn;

	void Awake () {
		_instance = this;
	}

	void Start () {
	
	}

	void Update () {
	
	}

	/// <summary>
	/// An id that names no place (SGManager.zjmcjs) leaves the screen as it is.
	/// </summary>
	public void EnterChangjing(int id){
		SGChangjing cj = null;
		SGManager._instance.zjmcjs.TryGetValue (id, out cj);
		if (cj == null) {
			return;
		}
		currentcj = cj;
		cjname.text = cj.name;
		for (int i = btngrid.transform.childCount - 1; i >= 0; i--) {
			Destroy (btngrid.transform.GetChild (i).gameObject);
		}
		SGManager._instance.currentchangjingbtns.Clear ();
		foreach (SGChangjing c in cj.ownchangjings) {
			GameObject g = NGUITools.AddChild (btngrid, btnpref);
			g.GetComponent<SGChangjingBtnPref> ().UpdateShow (c);
			SGManager._instance.currentchangjingbtns.Add (g.GetComponent<SGChangjingBtnPref> ());
		}
		foreach (SGNPC n in cj.ownnpcs) {
			GameObject g = NGUITools.AddChild (btngrid, btnpref);
			g.GetComponent<SGChangjingBtnPref> ().UpdateShow (n);
			SGManager._instance.currentchangjingbtns.Add (g.GetComponent<SGChangjingBtnPref> ());
		}
		btngrid.GetComponent<UIGrid> ().repositionNow = true;

		// The back button leads to the parent place and is hidden in a top place.
		backbtn.GetComponent<SGChangjingBtnPref> ().changjing = cj.lastchangjing;
		backbtn.GetComponent<SGChangjingBtnPref> ().npc = null;
		backbtn.SetActive (cj.lastchangjing != null);
		SGManager._instance.CheckTanhao ();
	}

	public void Back(){
		backbtn.GetComponent<SGChangjingBtnPref> ().OnClick ();
	}
}
