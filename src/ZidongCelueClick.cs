using UnityEngine;

/// <summary>
/// The auto-battle strategy button of one deployed general. A click steps his strategy through
/// 谋略, 谋略2 and 普攻 (the strategies ZhandouManager.GetNowWjZidongcelue sends as 0, 2 and 1).
/// </summary>
public class ZidongCelueClick : MonoBehaviour {

	public Wujiang wj;
	public UILabel wjname;
	public UILabel celue;

	public void Init(Wujiang w){
		wj = w;
		wjname.text = w.name;
		celue.text = SGManager._instance.GetZidongcelue(w.id);
	}

	public void OnClick(){
		if (wj == null) {
			return;
		}
		string s = SGManager._instance.GetZidongcelue(wj.id);
		if (s == "谋略") {
			s = "谋略2";
		} else if (s == "谋略2") {
			s = "普攻";
		} else {
			s = "谋略";
		}
		SGManager._instance.UpdateZidongCelue(wj.id, s);
		celue.text = s;
	}
}
