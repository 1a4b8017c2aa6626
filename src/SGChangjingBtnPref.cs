using UnityEngine;

/// <summary>
/// A button in a place of the main screen: it leads to another place (changjing) or talks to a
/// person (npc). The back button is one too, leading to the parent place. tanhao is the "!" marker.
/// </summary>
public class SGChangjingBtnPref : MonoBehaviour {

	public SGChangjing changjing;
	public SGNPC npc;
	public UILabel btnname;
	public UISprite tanhao;

	void Start () {
	
	}

	void Update () {
	
	}

	public void UpdateShow(SGChangjing cj){
		changjing = cj;
		npc = null;
		btnname.text = cj.name;
		tanhao.gameObject.SetActive (HasTanhao ());
	}

	public void UpdateShow(SGNPC n){
		npc = n;
		changjing = null;
		btnname.text = n.name;
		tanhao.gameObject.SetActive (HasTanhao ());
	}

	/// <summary>
	/// A person has the marker when it has a dialogue waiting; a place when someone in it, or in a
	/// place under it, has.
	/// </summary>
	public bool HasTanhao(){
		if (npc != null) {
			return npc.HasTanhao ();
		}
		return HasTanhao (changjing);
	}

	bool HasTanhao(SGChangjing cj){
		if (cj == null) {
			return false;
		}
		foreach (SGNPC n in cj.ownnpcs) {
			if (n.HasTanhao ()) {
				return true;
			}
		}
		foreach (SGChangjing c in cj.ownchangjings) {
			if (HasTanhao (c)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A person opens its dialogue (nothing when it has none); a place is entered.
	/// </summary>
	public void OnClick(){
		if (SGDiaAndChooseManager._instance.diainter.activeInHierarchy) {
			return;
		}
		SGManager._instance.currentclickbtn = this;
		if (npc != null) {
			SGDiaAndChoose sd = null;
			SGManager._instance.zjmdias.TryGetValue (npc.diaid, out sd);
			if (sd != null) {
				SGManager._instance.currentnpcid = npc.id;
				SGDiaAndChooseManager._instance.OpenDia (sd);
			}
		} else if (changjing != null) {
			SGZhujiemianManager._instance.EnterChangjing (changjing.id);
		}
	}
}
