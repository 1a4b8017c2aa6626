/*
 * Shows one entry parsed from a "name,ur[,bu]" string and drives its highlight. Faguang flashes
 * this entry, and Update turns the flash off after 0.2 seconds. Faguang also clears the flash on
 * unselected siblings in SGGameManager's dianjianglist. Stop marks the entry selected, then either
 * calls DianjiangMore with the digit from bu or sets SGGameManager's wTimer to 1.
 */
using UnityEngine;

public class DianjiangPrefManager : MonoBehaviour {

	public UILabel suipianname;
	public UILabel bunos;
	public string spname;
	public string spur;
	public string bu;

	public bool isfaguang;
	public bool isup;
	public float cTimer;

	public bool isSelect;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isfaguang){
			GetComponent<UISprite>().color=new Color(1,0.8f,0);
			cTimer+=Time.deltaTime;
			if(cTimer>0.2f){
				cTimer=0f;
				GetComponent<UISprite>().color=new Color(1,1,1);
				isfaguang=false;
			}
		}
	}

	public void UpdateShow(string info){
		isSelect=false;
		GetComponent<UISprite>().color=new Color(1,1,1);
		string[] strs=info.Split(',');
		spname=strs[0];
		spur=strs[1];
		if(strs.Length>2){
			bu=strs[2];
		}else{
			bu=string.Empty;
		}

		suipianname.text=spname;
		bunos.text=bu;
		SGManager.ChangeColor(suipianname,spur);
	}

	public void Faguang(){
		isfaguang=true;
		foreach(DianjiangPrefManager pref in SGGameManager._instance.dianjianglist){
			if(pref!=this && !pref.isSelect){
				pref.BuFaguang();
			}
		}
	}

	public void BuFaguang(){
		if(isfaguang){
			isfaguang=false;
			cTimer=0;
		}
		GetComponent<UISprite>().color=new Color(1,1,1);
	}

	public void Stop(){
		// A second Stop on an already selected entry only sets wTimer again.
		if(isSelect){
			SGGameManager._instance.wTimer=1f;
			return;
		}

		isSelect=true;
		if(isfaguang){
			isfaguang=false;
			cTimer=0;
		}
		GetComponent<UISprite>().color=new Color(1,0.8f,0);
		// "A3" calls DianjiangMore(3) and "B2" calls DianjiangMore(-2). Only the last character is
		// parsed.
		if(bu!=string.Empty){
			if(bu[0]=='A'){
				SGGameManager._instance.DianjiangMore(int.Parse(bu[bu.Length-1].ToString()));
			}else if(bu[0]=='B'){
				SGGameManager._instance.DianjiangMore(-int.Parse(bu[bu.Length-1].ToString()));
			}else{
				SGGameManager._instance.wTimer=1f;
			}
		}else{
			SGGameManager._instance.wTimer=1f;
		}
	}

    
	
}
