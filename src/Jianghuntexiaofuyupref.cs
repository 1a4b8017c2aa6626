using UnityEngine;

/// <summary>
/// One effect item in the list of effects that can be given to the selected soul gem
/// (MyWujiangsManager.OnClickFuyutexiao lists the items that fit its slot). A click gives the
/// effect; the reply "jianghunfuyutexiao" closes the list.
/// </summary>
public class Jianghuntexiaofuyupref : MonoBehaviour {

	public UILabel texiaoname;
	public UILabel texiaonum;
	public UILabel texiaodesc;
	public MapDaoju daoju;

	public void UpdateShow(MapDaoju dj) {
		daoju = dj;
		texiaoname.text = dj.name;
		texiaonum.text = dj.num + string.Empty;
		texiaodesc.text = dj.desc;
	}

	/// <summary>
	/// Sends the selected gem's id and the effect item's name.
	/// </summary>
	public void OnClick() {
		SGGameManager._instance.SetAction2000("jianghunfuyutexiao", MyWujiangsManager._instance.selectedJH.id + "," + daoju.name);
	}
}
