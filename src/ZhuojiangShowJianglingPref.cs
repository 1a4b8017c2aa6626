using UnityEngine;

/// <summary>
/// One general on the capture board of a story part; tapping it asks the server to make this
/// general the one captured first (youxianzhuojiang).
/// </summary>
public class ZhuojiangShowJianglingPref : MonoBehaviour {
	public UILabel wjname;
	public UILabel ur;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Record is name_ur; the rarity, when present, is shown and colours both labels.
	/// </summary>
	public void UpdateShow(string info){
		string[] ss = info.Split('_');
		wjname.text = ss[0];
		if(ss.Length > 1){
			SGManager.ChangeColor(ur, ss[1], true);
			SGManager.ChangeColor(wjname, ss[1], false);
		}else{
			ur.text = string.Empty;
		}
	}

	public void OnClick(){
		SGGameManager._instance.SetAction2000("choosezhuojiangname", wjname.text);
	}
}
