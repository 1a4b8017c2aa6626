/*
 * Drives one battle skill button chosen by this GameObject's name: skill1, skill2, skill3 or
 * skillsp. On press, a skill that can be used becomes ZhandouManager's nowskill, and this button
 * is highlighted while every other button in skilclicks is cleared; a skill that cannot be used
 * only has its description shown. On release the description reverts to nowskill, and while
 * selected, Update pulses a child sprite's alpha.
 */
using UnityEngine;

public class ZhandouSkillClick : MonoBehaviour {
	public UISprite sprite;
	public GameObject moulue;
	public UILabel needmoulue;
	public bool isSelect;
	public int index;

	// Use this for initialization
	void Awake () {
		// The child at index 1 must carry a UISprite; it starts fully transparent.
		sprite=transform.GetChild(1).GetComponent<UISprite>();
		sprite.alpha=0;
	}
	
	void Start () {

	}
	/// <summary>
	/// index is the pulse direction: 0 raises alpha by about one unit per second until 0.5, and 1
	/// lowers it to 0.01, so one cycle takes roughly one second.
	/// </summary>
	void Update () {
		if (isSelect) {
			if (index==0) {
				sprite.color+=new Color(0f,0f,0f,1f)*Time.deltaTime;
				if (sprite.alpha>=0.5f) {
					index=1;
				}
			}else{
				sprite.color-=new Color(0f,0f,0f,1f)*Time.deltaTime;
				if (sprite.alpha<=0.01f) {
					index=0;
				}
			}
		}
	}
	public void OnPress(bool isP=false){
		if (FriendsManager._instance.IsFriendInterActive()) {
			return;
		}
		// Presses are ignored while the enemy info panel is open.
		if (ZhandouManager._instance.enemeyinfoDesc.activeInHierarchy) {
			return;
		}
		if (isP) {
				bool isuse=false;
				ZhandouWujiangManager zdwjm=ZhandouManager._instance.nwj;
			// skill2 or skillsp with an empty skillname ends the press before any description
			// changes.
			if (gameObject.name == "skill2") {
				if(zdwjm.zdwj.skill2.skillname==string.Empty){
					return;
				}
			}
			if (gameObject.name == "skillsp") {
				if(zdwjm.zdwj.skillsp.skillname==string.Empty){
					return;
				}
			}
			if (gameObject.name == "skill1") {
				if(zdwjm.CanUseTheSkill(zdwjm.zdwj.skill1)){
					isuse=true;
				}
			}
			if (gameObject.name == "skill2") {
				if(zdwjm.CanUseTheSkill(zdwjm.zdwj.skill2)){
					isuse=true;
				}
			}
			if (gameObject.name == "skill3") {
				if(zdwjm.CanUseTheSkill(zdwjm.zdwj.skill3)){
					isuse=true;
				}
			}
			if (gameObject.name == "skillsp") {
				if(zdwjm.CanUseTheSkill(zdwjm.zdwj.skillsp)){
					isuse=true;
				}
			}

				if (isuse) {
					if (gameObject.name == "skill1") {
						ZhandouManager._instance.nowskill=zdwjm.zdwj.skill1;
					}else if(gameObject.name == "skill2"){
						ZhandouManager._instance.nowskill=zdwjm.zdwj.skill2;
					}else if(gameObject.name == "skill3"){
						ZhandouManager._instance.nowskill=zdwjm.zdwj.skill3;
					}else if(gameObject.name == "skillsp"){
						ZhandouManager._instance.nowskill=zdwjm.zdwj.skillsp;
					}
					ZhandouManager._instance.ShowNowSkillDesc(ZhandouManager._instance.nowskill);
					OnSelect1();
					foreach (ZhandouSkillClick zsc in ZhandouManager._instance.skilclicks) {
						if (zsc!=this) {
							zsc.NoSelect1();
						}
					}
				ZhandouManager._instance.UpdateSkillClick();
				}else{

					if (gameObject.name == "skill1") {
						ZhandouManager._instance.ShowNowSkillDesc(zdwjm.zdwj.skill1);
					}else if(gameObject.name == "skill2"){
						ZhandouManager._instance.ShowNowSkillDesc(zdwjm.zdwj.skill2);
					}else if(gameObject.name == "skill3"){
						ZhandouManager._instance.ShowNowSkillDesc(zdwjm.zdwj.skill3);
					}else if(gameObject.name == "skillsp"){
						ZhandouManager._instance.ShowNowSkillDesc(zdwjm.zdwj.skillsp);
					}
				}
		}else{
			// Release restores the description labels from nowskill, whichever button was pressed.
			ZhandouManager._instance.skilldesc.text=ZhandouManager._instance.nowskill.desc;
			ZhandouManager._instance.skilldescneedcp.text=ZhandouManager._instance.nowskill.needcp+string.Empty;
			ZhandouManager._instance.ShowNowSkillDesc(ZhandouManager._instance.nowskill);
		}
	}

	public void OnSelect1(){
		isSelect=true;
		GetComponent<UISprite>().color=new Color(1f,1f,0f);
	}

	/// <summary>
	/// Hides the pulse sprite and restores the white tint; index is kept, so the next pulse may
	/// begin by fading out.
	/// </summary>
	public void NoSelect1(){
		isSelect=false;
		sprite.alpha=0.0f;
		GetComponent<UISprite>().color=new Color(1f,1f,1f);
	}
}
