/*
 * Fills one battle-result row for a single Wujiang: level, icon, name tinted by its ur value, lit
 * or dim stars, and experience progress against SGManager's per-level requirement plus the amount
 * gained. ZhandouResultManager creates the row prefab and calls UpdateShow once per row.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZhandouResultExpManager : MonoBehaviour {
	public UILabel lv;
	public UILabel jx;
	public UILabel wujiangname;
	public Wujiang wj;
	public UILabel exp;
	public UILabel addexp;
	public UISprite ursprite;
	public UISlider expbar;
	public UISprite touxiangicon;
	public UISprite selecticon;
	public List<UISprite> star=new List<UISprite>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateShow(Wujiang wujiang,int adexp){
		this.wj=wujiang;

		lv.text = wujiang.level+"";
		touxiangicon.spriteName=wj.GetWJIcon();
		// A positive isJuexing shows the mark at full alpha; otherwise the label is only made
		// fully transparent, and its text is left as it was.
		if (wujiang.isJuexing> 0) {
			jx.color=new Color(1f,1f,1f,1f);
			jx.text="觉";
		}else{
			jx.color=new Color(1f,1f,1f,0f);
		}
		wujiangname.text=wujiang.name;
		// Each of the four listed ur values sets a fixed tint and then also calls ChangeColor on
		// the name; any other ur value leaves both colours untouched.
		if (wujiang.ur=="SSR") {
			wujiangname.color=new Color(1f,0.56f,0f);
			ursprite.color=new Color(1f,0.56f,0f);
			SGManager.ChangeColor(wujiangname,wj.ur,false);
		}else if(wujiang.ur=="SR"){
			wujiangname.color=new Color(0.8f,0f,1f);
			ursprite.color=new Color(0.8f,0f,1f);
			SGManager.ChangeColor(wujiangname,wj.ur,false);
		}else if(wujiang.ur=="R"){
			wujiangname.color=new Color(0f,0.38f,1f);
			ursprite.color=new Color(0f,0.38f,1f);
			SGManager.ChangeColor(wujiangname,wj.ur,false);
		}else if(wujiang.ur=="N"){
			wujiangname.color=new Color(0.6f,0.6f,0.6f);
			ursprite.color=new Color(0.6f,0.6f,0.6f);
			SGManager.ChangeColor(wujiangname,wj.ur,false);
		}
			
		// Star i is lit while i < wujiang.star, so with 5 sprites and star 3 the first three are
		// lit and the last two dim.
		for (int i = 0; i < star.Count; i++) {
			if (i<wujiang.star) {
				star[i].spriteName="result_star";
			}else{
				star[i].spriteName="result_star_dim";
			}
		}
		exp.text=wujiang.exp+"/"+SGManager._instance.GetExpByLevel(wj.level,wj.name);
		if (wujiang.level>=40) {
			exp.text="-/-";
		}
		// The ratio is exp over the level requirement, e.g. 150/300 gives 0.5; a ratio of 1 or
		// more resets the bar to empty rather than full.
		float ff= (float)wujiang.exp/(float)SGManager._instance.GetExpByLevel(wj.level,wj.name);
		if(ff>=1)
		{
			ff=0;
		}

		expbar.value=ff;
		addexp.text="EXP+"+adexp;
		if (wujiang.level>=40) {
			addexp.text="-/-";
		}
		 
	}
}
