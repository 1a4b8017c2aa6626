/*
 * Refreshes the chest board from a UserHanshiBaozang: key count, layer, description, dajiang text
 * and 25 cells. ChangeDajiang and NextCengbaozang only send commands through SetAction2000 with no
 * arguments.
 */
using UnityEngine;
using System.Collections.Generic;

public class HanshibaozangManager : MonoBehaviour {

	public static HanshibaozangManager _instance;
	public UILabel ceng;
	public UILabel djiang;
	public UILabel yaoshinum;
	public UILabel date;
	public UserHanshiBaozang userhanshibaozang;
	public List<HanshibaoxiangPref> baozangs = new List<HanshibaoxiangPref>();

	// Use this for initialization
	void Awake () {
		_instance = this;
	}
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void UpdateShow(UserHanshiBaozang uhb)
	{
		// The key count shows as 1 over the owned "宝藏钥匙" count.
		this.yaoshinum.text = "1/"+SGManager._instance.GetDaojuNumByName("宝藏钥匙");
		this.userhanshibaozang = uhb;
		this.ceng.text = uhb.ceng+"层";
		this.date.text = uhb.desc;
		this.djiang.text = uhb.dajiang;
		// Exactly 25 cells are drawn, so both baozangs lists need at least 25 entries or the loop
		// throws.
		for(int i=0;i<25;i++)
		{
			this.baozangs[i].UpdateShow(uhb.baozangs[i],uhb.baozangs[i].neirong);
		}
	}
	public void ChangeDajiang()
	{
		SGGameManager._instance.SetAction2000("changedajiang",string.Empty);
	}
	public void NextCengbaozang()
	{
		SGGameManager._instance.SetAction2000("nextcengbaozang",string.Empty);
	}
}
