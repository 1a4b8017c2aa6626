/*
 * Shows an equipped item's level and name in its tier color. R is the default, 侯 gives SR and 王
 * gives SSR. A click opens the detail panel for the item, selects it in MyWujiangsManager and sets
 * the action label to 卸下.
 */
using UnityEngine;

public class EquipingEquipManager : MonoBehaviour {

	public Equip equip;
	public UILabel lv;
	public UILabel ename;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void UpdateShow(Equip e){
		Debug.Log(e.id);
		equip=e;
		lv.text="lv."+e.lv;
		ename.text=e.name;
		string c="R";
        if(e.ur=="侯"){
			c="SR";
        }else if(e.ur=="王"){
			c="SSR";
        }
		SGManager.ChangeColor(lv,c);
		SGManager.ChangeColor(ename,c);
	}
    public void OnClick(){
		SGManager._instance.equipinfodesc.SetActive(true);
		MyWujiangsManager._instance.selectEquip=equip;
		MyWujiangsManager._instance.equiporxiexia.text="卸下";
		EquipDescManager._instance.UpdateShow(equip);
	}
}
