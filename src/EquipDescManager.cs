/*
 * Drives the equipment detail panel. It shows one Equip's name, tier color, type, stats, exclusive
 * effect and effect rows, and switches between four confirmation tips, each opener closing the
 * other three. UpdateShow hides the action buttons for read-only views. Update closes SGManager's
 * equipinfodesc when a mouse release lands outside the rectangle marked by up, down, left and
 * right.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipDescManager : MonoBehaviour {

	public static EquipDescManager _instance;

	public UILabel nameandlv;
	public UILabel equiptype;
	public UILabel pro;
	public UILabel zhuanshutexiao;
	public UILabel zhuanshutexiaodesc;
	public UILabel qianghuaneedgold;
	public GameObject qianghuabtn;
	public GameObject zhuangbeibtn;
	public GameObject fenjiebtn;
	public UILabel fenjiegetgold;
	public Equip equip;
    public GameObject qianghuatip;
    public UILabel qianghual;
    public GameObject fenjietip;
    public UILabel fenjiel;
    public GameObject equipingtip;
    public GameObject xiexiatip;

    public GameObject left;
    public GameObject right;
    public GameObject up;
    public GameObject down;

	public List<GameObject> texiaos=new List<GameObject>();

	void Awake(){
		_instance=this;
	}

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)){
			Vector3 pos=Input.mousePosition;
            // The click is converted to world space with the UI camera so it can be compared with
            // the markers' world positions.
            pos=UICamera.currentCamera.ScreenToWorldPoint(pos);
            Debug.Log(pos+" "+up.transform.position+" "+down.transform.position+" "+left.transform.position+" "+right.transform.position);
            if(pos.y>up.transform.position.y || pos.y<down.transform.position.y
               || pos.x<left.transform.position.x || pos.x>right.transform.position.x){
                SGManager._instance.equipinfodesc.SetActive(false);
            }
		}
	}
    public void CloseQianghua(){
        qianghuatip.SetActive(false);
    }
    public void CloseFenjie(){
        fenjietip.SetActive(false);
    }
    public void CloseEquiping(){
		equipingtip.SetActive(false);
	}
	public void CloseXiexia(){
        xiexiatip.SetActive(false);
    }
    public void OpenxiexiaTip(){
		qianghuatip.SetActive(false);
		fenjietip.SetActive(false);
		equipingtip.SetActive(false);
		xiexiatip.SetActive(true);
	}
	public void OpenequipingTip(){
		qianghuatip.SetActive(false);
		fenjietip.SetActive(false);
		equipingtip.SetActive(true);
        xiexiatip.SetActive(false);
	}
    public void OpenQianghuaTip(){
		qianghuatip.SetActive(true);
		fenjietip.SetActive(false);
		equipingtip.SetActive(false);
        xiexiatip.SetActive(false);
		// The cost grows by 100000 per level. At level 2 it is (2+1)*100000 = 300000.
		qianghual.text="强化需要消耗金币x"+(equip.lv+1)*100000+",确定要强化吗";
	}
	public void OpenFenjieaTip(){
		qianghuatip.SetActive(false);
		fenjietip.SetActive(true);
        equipingtip.SetActive(false);
        xiexiatip.SetActive(false);
        // Sale value by level: 1 gives 80000, 2 gives 240000, 3 gives 480000 and 4 gives 800000.
        // Any other level gives 10000.
        int g=10000;
        if(equip.lv==1){
            g=80000;
        }else if(equip.lv==2){
            g=240000;
        }else if(equip.lv==3){
            g=480000;
        }else if(equip.lv==4){
            g=800000;
        }
        fenjiel.text="出售会获得金币x"+g+",确定要出售吗";
	}
    public void UpdateShow(Equip e,bool isonlyread=false){
        Debug.Log(e.id);
        if(isonlyread){
            qianghuabtn.SetActive(false);
            zhuangbeibtn.SetActive(false);
            fenjiebtn.SetActive(false);
        }else{
            qianghuabtn.SetActive(true);
            zhuangbeibtn.SetActive(true);
            fenjiebtn.SetActive(true);
        }
        equip=e;
        nameandlv.text=e.name+"lv."+e.lv;
        
        // The 将, 侯 and 王 tiers map to the R, SR and SSR colors.
        if(e.ur=="将"){
			SGManager.ChangeColor(nameandlv,"R");
        }else if(e.ur=="侯"){
			SGManager.ChangeColor(nameandlv,"SR");
        }else if(e.ur=="王"){
			SGManager.ChangeColor(nameandlv,"SSR");
        }
        
        equiptype.text=e.type;
        pro.text=e.protype;
        // zhuanshutexiao is split on 'x'. Field 0 is the effect name. Field 2, read only when
        // field 0 is non-empty, is its description.
        zhuanshutexiao.text=e.zhuanshutexiao.Split('x')[0];
        if(zhuanshutexiao.text!=string.Empty){
            zhuanshutexiaodesc.text=e.zhuanshutexiao.Split('x')[2];
        }else{
            zhuanshutexiao.text=string.Empty;
            zhuanshutexiaodesc.text=string.Empty;
        }

		// selects holds the index of the last effect used, so each row takes the next effect whose
		// level field is not "0". Levels 0, 2, 0, 1 fill two rows with effects 1 and 3 and blank
		// the rest.
		int selects=-1;
		for(int a=0;a<texiaos.Count;a++){
			bool isnomel=true;
			for(int b=0;b<e.texiao.Count;b++){
				string str=e.texiao[b];
				string[] strs=str.Split('x');
				if(strs[1]!="0" && b>selects){
					isnomel=false;
					selects=b;
					Debug.Log(str);
					texiaos[a].transform.GetChild(0).GetComponent<UILabel>().text=strs[0]+"lv."+ strs[1];
					// The template is split on 'N' and the level goes between the parts. "atk+N%"
					// at level 2 shows as "atk+2%".
					texiaos[a].transform.GetChild(1).GetComponent<UILabel>().text=(strs[2].Split('N')[0])+string.Empty+strs[1]+string.Empty+strs[2].Split('N')[1];
					break;
				}
			}
			if(isnomel){
				texiaos[a].transform.GetChild(0).GetComponent<UILabel>().text=string.Empty;
				texiaos[a].transform.GetChild(1).GetComponent<UILabel>().text=string.Empty;
			}

		}
    }

    


}
