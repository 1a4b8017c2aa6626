/*
 * Fills one alliance member row from a LianmengMember and decides which of two action buttons the
 * viewer gets. The button label text set in UpdateShow is read later by OnClickBtn1 to choose
 * between the "shengzhilianmeng" and "jiangzhilianmeng" actions, so UpdateShow must run before any
 * click. Both click handlers send their action with the stored member id through SetAction2000.
 */
using UnityEngine;

public class LianmengMemberPref : MonoBehaviour {
	public UILabel lv;
	public UILabel membername;
	public UILabel zhiwu;
	public UILabel zonggongxian;
	public UILabel zhougongxian;
	public LianmengMember lianmengmember;
	public GameObject btn1;
	public GameObject btn2;
	public UILabel btn1l;
	public UILabel btn2l;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// czhiwu is the viewer's own role. With "盟主", both buttons show, except that a "盟主" row hides
	/// both and a "副盟主" row relabels btn1 to "降职". With "副盟主", only btn2 shows, and it is hidden on
	/// "盟主" or "副盟主" rows. Any other role hides both buttons.
	/// </summary>
	public void UpdateShow(LianmengMember lmm,string czhiwu="盟主"){
		lianmengmember = lmm;
		lv.text = "lv."+lmm.lv;
		membername.text = lmm.name;
		zhiwu.text = lmm.zhiwu;
		zonggongxian.text = lmm.zonggongxian+"";
		zhougongxian.text = lmm.zhougongxian+"";


		// The labels are reset on every call, so a reused row never keeps "降职" from a previous
		// member.
		btn1l.text = "升职";
		btn2l.text = "逐出";
		if(czhiwu=="盟主"){
			btn1.SetActive(true);
			btn2.SetActive(true);
			if(zhiwu.text=="盟主"){
				btn1.SetActive(false);
				btn2.SetActive(false);
			}
			else if(zhiwu.text=="副盟主"){
				btn1.SetActive(true);
				btn2.SetActive(true);
				btn1l.text = "降职";
			}
		}
		else if(czhiwu=="副盟主"){
			btn1.SetActive(false);
			btn2.SetActive(true);
			if(zhiwu.text=="盟主" ||zhiwu.text == "副盟主"){
				btn2.SetActive(false);
			}
		}
		else {
			btn1.SetActive(false);
			btn2.SetActive(false);
		}
	}
	public void OnClickBtn1(){
		// No action is sent while a friend interaction is active.
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		if(btn1l.text=="升职"){
			SGGameManager._instance.SetAction2000("shengzhilianmeng",lianmengmember.id);
		}
		else if(btn1l.text=="降职"){
			SGGameManager._instance.SetAction2000("jiangzhilianmeng",lianmengmember.id);
		}
	}
	public void OnClickBtn2(){
		if(FriendsManager._instance.IsFriendInterActive()){
			return;
		}
		SGGameManager._instance.SetAction2000("zhuchulianmeng",lianmengmember.id);
	}
}
