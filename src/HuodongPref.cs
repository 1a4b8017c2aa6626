/*
 * Shows one event's name and, on tap, routes by hdtype. chongzhi is passed to UpdateHuodong;
 * kachi, baozang, qiandao and yingxiong first call HuodongBack and then their own SGGameManager
 * method. Any other type does nothing.
 */
using UnityEngine;

public class HuodongPref : MonoBehaviour {
	public Huodonginfo huodong;
	public UILabel hdname;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void UpdateShow(Huodonginfo hd)
	{
		this.huodong = hd;
		this.hdname.text = huodong.name;
	}
	public void OnClick()
	{
		if(huodong.hdtype=="chongzhi")
		{
			SGGameManager._instance.UpdateHuodong(huodong);
		}
		else if(huodong.hdtype=="kachi")
		{
			SGGameManager._instance.HuodongBack();
			SGGameManager._instance.Zhaomu();
		}
		else if(huodong.hdtype=="baozang")
		{
			SGGameManager._instance.HuodongBack();
			SGGameManager._instance.OnClickHanshiBaozang();
		}
		else if(huodong.hdtype=="qiandao")
		{
			SGGameManager._instance.HuodongBack();
			SGGameManager._instance.OnClickQiandao();
		}
		else if(huodong.hdtype=="yingxiong")
		{
			SGGameManager._instance.HuodongBack();
			SGGameManager._instance.OnClickYingxiongqicheng();
		}
	}
}
