/*
 * Shows one team member's sortie slot: UpdateShow sets the position text and icon, while an empty
 * wjic, like the initial state, tints the sprite almost black.
 */
using UnityEngine;

public class TeamChuzhanShow : MonoBehaviour {

	public UILabel wjname;
	public UILabel userpos;
	
	void Start () {
		GetComponent<UISprite>().color=new Color(0.01f,0,0);
	}

	void Update () {
	
	}

	public void OnClick(){

	}

	public void UpdateShow(string wjic,string up){
		GetComponent<UISprite>().color=new Color(1f,1f,1f);
		userpos.text=up;
		GetComponent<UISprite>().spriteName=Wujiang.GetWJIcons(wjic,"剑");
		if(wjic==string.Empty){
			GetComponent<UISprite>().color=new Color(0.01f,0,0);
		}
	}
}
