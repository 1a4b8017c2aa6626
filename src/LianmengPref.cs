/*
 * Shows one alliance entry (id, name, power and member count over a fixed 6) and tints the row's
 * UISprite by chengchilevel. A click sends a "lianmengrequest" action with the stored alliance id.
 */
using UnityEngine;

public class LianmengPref : MonoBehaviour {
	public UILabel lianmengid;
	public UILabel lianmengname;
	public UILabel lianmengpower;
	public UILabel lianmengrenshu;
	public Lianmeng lianmeng;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void UpdateShowLianmeng(Lianmeng lm){
		
		lianmeng = lm;
		lianmengid.text = lm.id;
		lianmengname.text = lm.name;
		lianmengpower.text = lm.power+"";
		lianmengrenshu.text = lm.members.Count+"/6";

		// Levels 1 to 4 use the same grey, blue, purple and orange values as the item tiers in
		// MapDaojuClick. Any other level leaves the sprite color as it was.
		if(lm.chengchilevel==4){
			GetComponent<UISprite>().color = new Color(1f,0.56f,0f);
		}
		else if(lm.chengchilevel==3){
			GetComponent<UISprite>().color = new Color(0.8f,0f,1f);
		}
		else if(lm.chengchilevel==2){
			GetComponent<UISprite>().color = new Color(0.01f,0.38f,1f);
		}
		else if(lm.chengchilevel==1){
			GetComponent<UISprite>().color = new Color(0.6f,0.6f,0.6f);
		}

	}

	public void OnClickjiaru(){
		SGGameManager._instance.SetAction2000("lianmengrequest",lianmeng.id);
	}
}
