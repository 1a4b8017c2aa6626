/*
 * Shows an Equip in a list row with its name, level and owner. The owner is field 0 of
 * zhuanshutexiao split on 'x'. The row is colored by tier (将 R, 侯 SR, 王 SSR), with one label per
 * non-zero effect. A click opens the detail panel unless it is already open, stores the equip in
 * MyWujiangsManager and sets the action label.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipPref : MonoBehaviour {

    public Equip equip;
    public UILabel equipname;
    public UILabel lv;
    public UILabel owner;
    public List<UILabel> texiaos=new List<UILabel>();

    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        
    }

    public void UpdateShow(Equip e){
        equip=e;
        equipname.text=e.name;
        lv.text="lv."+e.lv;
        owner.text=e.zhuanshutexiao.Split('x')[0];
        if(e.ur=="将"){
            SGManager.ChangeColor(equipname,"R");
            SGManager.ChangeColor(lv,"R");
        }else if(e.ur=="侯"){
            SGManager.ChangeColor(equipname,"SR");
            SGManager.ChangeColor(lv,"SR");
        }else if(e.ur=="王"){
            SGManager.ChangeColor(equipname,"SSR");
            SGManager.ChangeColor(lv,"SSR");
        }

        int selects=-1;
        for(int a=0;a<texiaos.Count;a++){
            bool isnomel=true;
            for(int b=0;b<e.texiao.Count;b++){
                string str=e.texiao[b];
                string[] strs=str.Split('x');
               // Each label takes the next effect after index selects whose level is not "0".
               // Labels left over are blanked.
               if(strs[1]!="0" && b>selects){
                    selects=b;
                    isnomel=false;
                    texiaos[a].text=strs[0]+"lv."+ strs[1];
                    break;
                }
            }
            if(isnomel){
                texiaos[a].text=string.Empty;
            }

        }
    }

    public void OnClick(){
        if(SGManager._instance.equipinfodesc.activeInHierarchy){
            return;
        }
        SGManager._instance.equipinfodesc.SetActive(true);
        MyWujiangsManager._instance.selectEquip=equip;
        // An empty equipid shows 装备. Otherwise the label shows 卸下.
        if(equip.equipid==string.Empty){
            MyWujiangsManager._instance.equiporxiexia.text="装备";
        }else{
            MyWujiangsManager._instance.equiporxiexia.text="卸下";
        }
        EquipDescManager._instance.UpdateShow(equip);
    }
}
