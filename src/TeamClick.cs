/*
 * Handles one of three team member slots in TeamManager._instance.teamclicks: a click toggles the
 * choice, storing the slot index in chooseIndex, with -1 for none. When the local user leads the
 * team, choosing shows the swap buttons (jh) on the other two slots and, for another member's
 * slot, swteamleader. Jiaohuan clears all highlights and sends a position swap from chooseIndex to
 * this slot. ShowDia opens a message bubble that Update hides five seconds later, restarting the
 * count on each call.
 */
using UnityEngine;

public class TeamClick : MonoBehaviour {
	
	public UILabel uname;
	public UILabel zb;
	public UILabel lv;
	public GameObject jh;

	public GameObject diaframe;
	public UILabel dia;
	public bool isShowDia;
	public float showtimer;
	
	void Start () {
	
	}

	void Update () {
		if(isShowDia){
			showtimer+=Time.deltaTime;
			if(showtimer>=5){
				showtimer=0;
				isShowDia=false;
				diaframe.SetActive(false);
			}
		}
	}

	public void  ShowDia(string l){
		diaframe.SetActive(true);
		isShowDia=true;
		showtimer=0;
		dia.text=l;
	}

	public void OnClick(){
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		// Slots with an empty name can't be chosen.
		if(uname.text==string.Empty){
			return;
		}
		// Clicking the slot already at chooseIndex cancels it; any other slot becomes the choice.
		if(TeamManager._instance.chooseIndex>=0){
			if(TeamManager._instance.teamclicks[TeamManager._instance.chooseIndex]==this){
					ChooseCancel();
			}else{
				Choose();
			}
		}else{
			Choose();
		}
	}

	public int GetCurrentPos(){
		for(int i=0;i<3;i++){
			if(TeamManager._instance.teamclicks[i]==this){
				return i;
			}
		}
		return -1;
	}

	public void Jiaohuan(){
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		for(int i=0;i<3;i++){
			TeamManager._instance.teamclicks[i].GetComponent<UISprite>().color=new Color(0,0,0);
			TeamManager._instance.teamclicks[i].jh.SetActive(false);
		}
		TeamManager._instance.swteamleader.SetActive(false);
		// The payload is "from,to": chooseIndex 0 and this slot at index 2 send "0,2".
		SGGameManager._instance.SetAction2000("teamposchange",TeamManager._instance.chooseIndex+","+GetCurrentPos());
	}

	public void Choose(){
		GetComponent<UISprite>().color=new Color(0.01f,1f,1f);
		for(int i=0;i<3;i++){
			if(TeamManager._instance.teamclicks[i]==this){
				TeamManager._instance.chooseIndex=i;
				break;
			}
		}
		if(SGManager._instance.id==SGManager._instance.currenTeam.teamleaderUid){
			for(int i=0;i<3;i++){
				if(TeamManager._instance.teamclicks[i]!=this){
					TeamManager._instance.teamclicks[i].jh.SetActive(true);
				}
			}
		}
		Debug.Log(GetCurrentPos()+"|"+SGManager._instance.currenTeam.teammateUids[GetCurrentPos()]+"|"+SGManager._instance.id);
		if(SGManager._instance.currenTeam.teammateUids[GetCurrentPos()]!=SGManager._instance.id&&SGManager._instance.id==SGManager._instance.currenTeam.teamleaderUid){
			TeamManager._instance.swteamleader.SetActive(true);
		}
	}

	public void ChooseCancel(){
		GetComponent<UISprite>().color=new Color(0,0,0);
		TeamManager._instance.chooseIndex=-1;
		if(SGManager._instance.id==SGManager._instance.currenTeam.teamleaderUid){
			TeamManager._instance.swteamleader.SetActive(false);
			for(int i=0;i<3;i++){
				if(TeamManager._instance.teamclicks[i]!=this){
					TeamManager._instance.teamclicks[i].jh.SetActive(false);
				}
			}
		}
		TeamManager._instance.swteamleader.SetActive(false);
	}
}
