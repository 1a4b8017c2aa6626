/*
 * Unless a friend interaction is active, a click sets zhangjienow from the object's name as an int
 * and currentceng from its child label, then shows build and match buttons.
 */
using UnityEngine;

public class TeamCengClick : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

	public void OnClick(){
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		SGManager._instance.zhangjienow=int.Parse(name);
		TeamManager._instance.currentceng=transform.GetChild(0).GetComponent<UILabel>().text;
		TeamManager._instance.currentmapL.text=TeamManager._instance.currentlei+""+TeamManager._instance.currentceng;
		TeamManager._instance.buildBtn.SetActive(true);
		TeamManager._instance.matchBtn.SetActive(true);
	}
}
