using UnityEngine;

/// <summary>
/// One team member's seat on the hero choosing screens: name, level, whether the member has
/// confirmed the choice, and the member's chat bubble.
/// </summary>
public class ChooseWjPlayer : MonoBehaviour {

	public UILabel uname;
	public UILabel lv;
	public UILabel zt;

	public GameObject diaframe;
	public UILabel dia;
	public bool isShowDia;
	public float showtimer;

	void Start () {

	}

	/// <summary>
	/// Speech bubble hides after 5 seconds; ShowDia restarts the timer.
	/// </summary>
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

	public void ShowDia(string l){
		diaframe.SetActive(true);
		isShowDia=true;
		showtimer=0;
		dia.text=l;
	}

	/// <summary>
	/// status 1 means the member has confirmed. An empty seat (level 0) shows nothing.
	/// </summary>
	public void UpdateShow(Friend f,int status){
		if(!isShowDia){
			diaframe.SetActive(false);
		}
		uname.text=f.friendName;
		lv.text="Lv."+f.lv;
		if(f.lv==0){
			lv.text=string.Empty;
		}
		if(status==1){
			zt.text="已确认";
		}else{
			zt.text=string.Empty;
		}
	}
}
