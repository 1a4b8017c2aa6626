/*
 * Reacts to choosing a battle category by its child label text, setting zhandoutype and piannow on
 * SGManager._instance and showing either the xielicengs or the noxielicengs panel. The four "祠"
 * entries share "juexing" with piannow 1 to 4 and show floors up to an index stored in userziyuan.
 * The other four share "jianghun" and show floors up to the count of a named daoju item. Labels
 * outside the list only swap the panels.
 */
using UnityEngine;

public class TeamLeiClick : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

	public void OnClick(){
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		string n=transform.GetChild(0).GetComponent<UILabel>().text;
		TeamManager._instance.leiname.text=n;
		TeamManager._instance.currentlei=n;
		if(n=="协力战"){
			SGManager._instance.zhandoutype="xieli";
			TeamManager._instance.xielicengs.SetActive(true);
			TeamManager._instance.noxielicengs.SetActive(false);
			SGManager._instance.piannow=0;
		}else if(n=="活动"){
			SGManager._instance.zhandoutype="huodong";
			TeamManager._instance.xielicengs.SetActive(true);
			TeamManager._instance.noxielicengs.SetActive(false);
			SGManager._instance.piannow=0;
			// Only "活动" also resets zhangjienow, to 1.
			SGManager._instance.zhangjienow=1;
		}else{
			TeamManager._instance.xielicengs.SetActive(false);
			TeamManager._instance.noxielicengs.SetActive(true);
			if(n=="青龙祠"){
				SGManager._instance.zhandoutype="juexing";
				SGManager._instance.piannow=1;
				ShowCengs(SGManager._instance.userziyuan.qinglongIndex);
			}else if(n=="白虎祠"){
				SGManager._instance.zhandoutype="juexing";
				SGManager._instance.piannow=2;
				ShowCengs(SGManager._instance.userziyuan.baihuIndex);
			}else if(n=="朱雀祠"){
				SGManager._instance.zhandoutype="juexing";
				SGManager._instance.piannow=3;
				ShowCengs(SGManager._instance.userziyuan.zhuqueIndex);
			}else if(n=="玄武祠"){
				SGManager._instance.zhandoutype="juexing";
				SGManager._instance.piannow=4;
				ShowCengs(SGManager._instance.userziyuan.xuanwuIndex);
			}else if(n=="火神殿"){
				SGManager._instance.zhandoutype="jianghun";
				SGManager._instance.piannow=1;
				ShowCengs(SGManager._instance.GetDaojuNumByName("祝融"),true);
			}else if(n=="娲皇宫"){
				SGManager._instance.zhandoutype="jianghun";
				SGManager._instance.piannow=2;
				ShowCengs(SGManager._instance.GetDaojuNumByName("女娲"),true);
			}else if(n=="蚩尤城"){
				SGManager._instance.zhandoutype="jianghun";
				SGManager._instance.piannow=3;
				ShowCengs(SGManager._instance.GetDaojuNumByName("蚩尤"),true);
			}else if(n=="盘古庙"){
				SGManager._instance.zhandoutype="jianghun";
				SGManager._instance.piannow=4;
				ShowCengs(SGManager._instance.GetDaojuNumByName("盘古"),true);
			}
		}
	}

	/// <summary>
	/// Shows every floor whose index is at most ceng, so ceng 2 shows floors 0 to 2 and a negative
	/// ceng hides all; with isshanggu false, no floor at index 10 or above shows, so ceng 15 shows
	/// 0 to 9.
	/// </summary>
	public void ShowCengs(int ceng,bool isshanggu=false){
		if(isshanggu){
			for(int i=0;i<TeamManager._instance.cengs.Count;i++){
				if(i<=ceng){
					TeamManager._instance.cengs[i].SetActive(true);
				}else{
					TeamManager._instance.cengs[i].SetActive(false);
				}
			}
		}else{
			for(int i=0;i<TeamManager._instance.cengs.Count;i++){
				if(i>=10){
					TeamManager._instance.cengs[i].SetActive(false);
				}else if(i<=ceng){
					TeamManager._instance.cengs[i].SetActive(true);
				}else{
					TeamManager._instance.cengs[i].SetActive(false);
				}
			}
		}
	}
}
