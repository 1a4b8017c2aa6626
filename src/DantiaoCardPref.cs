/*
 * Fills a card row from a DantiaoCard. It shows the name and description, sizes the description to
 * its length, and sets a progress label whose text and color depend on the ur tier or the card's
 * name.
 */
using UnityEngine;

public class DantiaoCardPref : MonoBehaviour {

	public UILabel dcname;
	public UILabel desc;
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
		desc.text=dc.desc;
        // The text wraps at six characters per line, rounded up. A 13-character description gives
        // 3 lines, so the height is 48.
        int lineNum = dc.desc.Length / 6;
        if(dc.desc.Length%6>0)
        {
            lineNum++;
        }
		desc.height=lineNum*16;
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
