/*
 * Shows a mail's name and its remaining time in the largest whole unit, and opens that mail
 * through SGGameManager on click.
 */
using UnityEngine;

public class MailPref : MonoBehaviour {
	public UILabel mailname;
	public MailInfo mailinfo;
	public UILabel shengyutime;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void UpdateShow(MailInfo mail){
		mailinfo = mail;
		mailname.text = mailinfo.name;
		//x天x时x分

		int day = mail.shengyutime / (24*60);
		// shengyutime is split as minutes. For example, 1500 gives day 1 and "1天", 90 gives hour 1
		// and "1小时", and 45 gives "45分".
		int hour = mail.shengyutime / 60;
		if(day>=1){
			shengyutime.text = day+"天";
		}
		else if(hour>=1){
			shengyutime.text = hour+"小时";
		}
		else{
			shengyutime.text = mail.shengyutime+"分";
		}
	}
	public void OnClick(){
		SGGameManager._instance.OpenMail(mailinfo);
	}
}
