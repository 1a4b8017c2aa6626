using UnityEngine;

/// <summary>
/// One slot of the deployed lineup (ChuzhanzhunbeiManager.chuzhanlist, LianmengManager.chuzhanlist):
/// the general in it, and iskong for a slot kept free by an empty saved entry.
/// </summary>
public class ChuzhanShow : MonoBehaviour {

	public UILabel wjname;
	public UILabel lv;
	public UISprite wjicon;
	public Wujiang wj;
	public MyWujiangPref mwp;
	public bool iskong = false;

	/// <summary>
	/// Puts general w into the slot; m is its roster tile, or null when it has none.
	/// </summary>
	public void UpdateShow(Wujiang w, MyWujiangPref m) {
		wj = w;
		mwp = m;
		iskong = false;
		if (w == null) {
			return;
		}
		wjname.text = w.name;
		SGManager.ChangeColor(wjname, w.ur, false);
		lv.text = w.level + string.Empty;
		wjicon.spriteName = w.GetWJIcon();
	}

	/// <summary>
	/// On the battle preparation screen a click shows the general's stats (ShowShuxing, whose
	/// panel MyWujiangPref.ChuzhanCancel hides again).
	/// </summary>
	public void OnClick() {
		if (wj != null && SGManager._instance.chuzhan.activeInHierarchy) {
			ChuzhanzhunbeiManager._instance.ShowShuxing(wj);
		}
	}
}
