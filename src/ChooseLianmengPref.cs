using UnityEngine;

/// <summary>
/// Row in the war declaration list: an enemy alliance's city; tapping it declares war on it.
/// </summary>
public class ChooseLianmengPref : MonoBehaviour {
	public UILabel lianmengname;
	public UILabel shiqi;
	public UILabel judiantime;
	public UILabel chengchilevel;
	public Lianmeng lianmeng;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void UpdateShow(Lianmeng lm){
		lianmeng = lm;
		lianmengname.text = lm.name;
		shiqi.text = lm.shiqi+"";
		judiantime.text = lm.judiantime+"秒";
		chengchilevel.text = "Lv."+lm.chengchilevel;
	}

	public void OnClick(){
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		SGGameManager._instance.SetAction2000("lianmengxuanzhan",lianmeng.id);
	}
}
