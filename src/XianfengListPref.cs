/*
 * Shows one LianmengMember row and, for enemy rows, a button that starts a fight against that
 * member.
 */
using UnityEngine;

public class XianfengListPref : MonoBehaviour
{
	public UILabel lvandname,star,zhenrong, gongdal;
	public GameObject gongda;
	public LianmengMember lianmengmember;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void UpdateShow (LianmengMember lmm, bool isenemy = false)
	{
		lianmengmember = lmm;
		lvandname.text = "lv." + lmm.lv + " " + lmm.name;
		star.text = "星级 " + lmm.star;
		// Only the text before the first '.' of zhenrong is shown.
		zhenrong.text = lmm.zhenrong.Split ('.') [0];
		if (isenemy) {
			gongda.SetActive (true);
			if (lmm.status == "normal") {
				gongdal.text = "攻打";
				GetComponent<UISprite> ().color = new Color (1, 1, 1);
			} else {
				gongdal.text = "击破";
				GetComponent<UISprite> ().color = new Color (0.1f, 0.1f, 0.1f);
			}
		} else {
			gongda.SetActive (false);
		}
	}

	public void Gongda ()
	{
		// The label text set in UpdateShow is the gate: only rows whose status was "normal" start
		// a fight. Such a row stores the member id and fight mode on SGManager, then swaps the
		// sggame panel for chuzhan.
		if (gongdal.text == "攻打") {
			SGManager._instance.targetid = lianmengmember.id;
			SGManager._instance.zhunbeiType = "zhandou";
			SGManager._instance.zhandoutype = "gongdajudian";
			SGManager._instance.sggame.SetActive (false);
			SGManager._instance.chuzhan.SetActive (true);
		}
	}
}
