/*
 * Shows one battle unit's details and lists all units in two grids. InitAllWujiang rebuilds both
 * grids from ZhandouManager's wujiangs. UpdateShow writes one unit's stats, buffs and named skills
 * and stores its poscode. Next moves on to the following occupied poscode between 1 and 10.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyInfoDescManager : MonoBehaviour {

	public static EnemyInfoDescManager _instance;
	public ZhandouWujiang wj;

	public UILabel wujiangName;
	public UILabel hp;
	public UILabel desc;
	public UILabel strl;
	public UILabel defl;
	public UILabel spdl;
	public UILabel crtl;
	public UILabel crtdl;
	public UILabel hitl;
	public UILabel resistl;
	public UILabel at;
	public UILabel zhesun;
	public UILabel jhtype;

	public GameObject bufGrid;
	public GameObject bufPref;
	public GameObject skillGrid;
	public GameObject skillPref;
	public GameObject qingbaogrid;
	public GameObject qingbaopref;
	public GameObject qingbaogrid2;
    public int enemypos=6;

	void Awake(){
		_instance=this;
	}

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void InitAllWujiang(){
		for(int a=qingbaogrid.transform.childCount-1;a>=0;a--)
		{
			Destroy(qingbaogrid.transform.GetChild(a).gameObject);
		}
		for(int a=qingbaogrid2.transform.childCount-1;a>=0;a--)
		{
			Destroy(qingbaogrid2.transform.GetChild(a).gameObject);
		}
		foreach(ZhandouWujiangManager zwm in ZhandouManager._instance.wujiangs){
            // Poscodes 1–5 and 11 go to the first grid, and 6–10 and 12 to the second. A unit with
            // any other poscode is listed in neither grid.
            if(zwm.zdwj.poscode<6||zwm.zdwj.poscode==11){
				GameObject info=NGUITools.AddChild(qingbaogrid,qingbaopref);
				info.GetComponent<QingbaoPref>().UpdateShow(zwm.zdwj.poscode,zwm.zdwj.name);
			}
            if(zwm.zdwj.poscode>=6&&zwm.zdwj.poscode<=10 || zwm.zdwj.poscode==12){
				GameObject info=NGUITools.AddChild(qingbaogrid2,qingbaopref);
				info.GetComponent<QingbaoPref>().UpdateShow(zwm.zdwj.poscode,zwm.zdwj.name);
			}
		}
		    qingbaogrid.GetComponent<UIGrid>().repositionNow=true;
		    qingbaogrid2.GetComponent<UIGrid>().repositionNow=true;
	}

	public void UpdateShow(ZhandouWujiang wujiang){
		
        enemypos=wujiang.poscode;
        wj=wujiang;
		wujiangName.text=wj.name;
		hp.text=wj.hpnow+"/"+wj.hpmaxnow+"/"+wj.hp;
        strl.text=wj.GetStr()+string.Empty;
        defl.text=wj.GetDef()+string.Empty;
        spdl.text=wj.GetSpd()+string.Empty;
        hitl.text=wj.GetHit()+"%";
        resistl.text=wj.GetResist()+"%";
        crtl.text=wj.GetCrt()+"%";
        crtdl.text=wj.GetCrd()+"%";
        // atbar is scaled by 0.0001, so an atbar of 500000 shows as 50%.
        at.text = ((float)wj.atbar*0.0001) + "%";
        // This is the percentage of hp lost, truncated. For hp 300 and hpnow 200 it is 100*100/300
        // = 33%.
        zhesun.text=(wj.hp-wj.hpnow)*100/wj.hp+"%";
		jhtype.text=wj.jianghun;

		for(int a=bufGrid.transform.childCount-1;a>=0;a--)
		{
			Destroy(bufGrid.transform.GetChild(a).gameObject);
		}
        foreach(Buff b in wj.buffs){
			GameObject bufp=NGUITools.AddChild(bufGrid,bufPref);
			bufp.GetComponent<EnemyBufPref>().UpdateShow(b);
		}
		bufGrid.GetComponent<UIGrid>().repositionNow=true;

		for(int a=skillGrid.transform.childCount-1;a>=0;a--)
		{
			Destroy(skillGrid.transform.GetChild(a).gameObject);
		}
		List<ZhandouSkill> skils=new List<ZhandouSkill>();
		skils.Add(wj.skill1);
		skils.Add(wj.skill2);
		skils.Add(wj.skill3);
		skils.Add(wj.skillsp);
		foreach(ZhandouSkill skil in skils){
			// Skill slots with an empty name get no row.
			if(skil.skillname==string.Empty){
				continue;
			}
			GameObject info=NGUITools.AddChild(skillGrid,skillPref);
			info.GetComponent<EnemySkillPref>().UpdateShow(skil);
		}
		skillGrid.GetComponent<UIGrid>().repositionNow=true;

		
		// The description starts as the first skill's. Clicking an EnemySkillPref replaces it.
		desc.text=wj.skill1.desc;
	}

	public void Next(){
        enemypos++;
        if(enemypos>10){
            enemypos=1;
        }
        // Poscodes with no manager are skipped, wrapping from 10 to 1. From 9, with only poscode 2
        // occupied, it visits 10 and 1, then stops at 2.
        while(ZhandouManager._instance.GetZDWJMByPoscode(enemypos)==null){
            enemypos++;
            if(enemypos>10){
                enemypos=1;
            }
        }
		ZhandouWujiang wj=ZhandouManager._instance.GetZDWJMByPoscode(enemypos).zdwj;
		UpdateShow(wj);	
	}

	public void Back(){
		ZhandouManager._instance.enemeyinfoDesc.SetActive(false);
	}
}
