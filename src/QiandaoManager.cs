using UnityEngine;

/// <summary>
/// The daily sign-in screen. openqiandao signs the player in on the server and hands over the
/// reward list (SGManager.qiandaojianglistr, one reward a day joined by '|', each reward
/// "name,count" as in mail items) and the number of days signed (SGManager.qiandaoindex).
/// </summary>
public class QiandaoManager : MonoBehaviour {

	public static QiandaoManager _instance;
	public GameObject qiandaogrid;
	public GameObject qiandaopref;
	public UILabel qiandaotianshu;

	void Awake () {
		_instance = this;
	}

	void Start () {
	
	}

	void Update () {
	
	}

	/// <summary>
	/// One row per day; the days already signed are dimmed.
	/// </summary>
	public void UpdateShow(){
		qiandaotianshu.text = "已签到" + SGManager._instance.qiandaoindex + "天";
		for (int i = qiandaogrid.transform.childCount - 1; i >= 0; i--) {
			Destroy (qiandaogrid.transform.GetChild (i).gameObject);
		}
		if (SGManager._instance.qiandaojianglistr == null || SGManager._instance.qiandaojianglistr == string.Empty) {
			return;
		}
		string[] days = SGManager._instance.qiandaojianglistr.Split ('|');
		for (int i = 0; i < days.Length; i++) {
			string[] ss = days [i].Split (',');
			GameObject g = NGUITools.AddChild (qiandaogrid, qiandaopref);
			g.GetComponent<ZhandouResultItem> ().UpdateShow (ss [0], ss.Length > 1 ? int.Parse (ss [1]) : 1, null);
			if (i < SGManager._instance.qiandaoindex) {
				g.GetComponent<UISprite> ().alpha = 0.5f;
			}
		}
		qiandaogrid.GetComponent<UIGrid> ().repositionNow = true;
	}

	public void QiandaoBack(){
		SGGameManager._instance.qiandao.SetActive (false);
		SGGameManager._instance.sgmain.SetActive (true);
	}
}
