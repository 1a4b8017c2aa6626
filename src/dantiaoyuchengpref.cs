/*
 * Colors the name by dc.ur and sets a progress label. SP shows tasknum/5 until tasknum reaches 6,
 * then 激活. Otherwise a card named 涅槃 shows /1, SSR shows Max in the SP color, and SR and R show
 * /3.
 */
using UnityEngine;

public class dantiaoyuchengpref : MonoBehaviour {

	public UILabel dcname;
	public UILabel tasknum;
	public DantiaoCard dc;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void Updateshow(DantiaoCard _dc){
		dc=_dc;
		dcname.text=dc.name;
		SGManager.ChangeColor(dcname,dc.ur);
		if(dc.ur=="SP"){
			if(dc.tasknum<6){
				tasknum.text=dc.tasknum+"/5";
			}else{
				tasknum.text="激活";
				SGManager.ChangeColor(tasknum,dc.ur);
			}
		}else if(dc.name=="涅槃"){
            tasknum.text=dc.tasknum+"/1";
				SGManager.ChangeColor(tasknum,dc.ur);
        }else if(dc.ur=="SSR"){
            tasknum.text="Max";
            SGManager.ChangeColor(tasknum,"SP");
        }else if(dc.ur=="SR"){
            tasknum.text=dc.tasknum+"/3";
            SGManager.ChangeColor(tasknum,"SR");
        }else if(dc.ur=="R"){
            tasknum.text=dc.tasknum+"/3";
            SGManager.ChangeColor(tasknum,"R");
        }
	}
}
