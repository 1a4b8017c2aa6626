/*
 * Shows a Wujiang's name colored by its ur value and, on click, opens the wujiang info panel
 * initialized with it.
 */
using UnityEngine;

public class MingpianwujiangPref : MonoBehaviour {
	public UILabel wjname;
	public Wujiang wj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Init(Wujiang wujiang){
		wj = wujiang;
		wjname.text = wj.name;
		SGManager.ChangeColor(wjname,wj.ur,false);
	}
	public void OnClick(){
		// An already open panel is not reinitialized with this entry.
		if(FriendsManager._instance.wujianginfoInter.activeInHierarchy){
			return;
		}
		FriendsManager._instance.wujianginfoInter.SetActive(true);
		WujiangInfoManager._instance.Init(wj);
	}
}
