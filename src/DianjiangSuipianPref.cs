/*
 * Shows a name and a fragment count from a "name,ur[,UP]" string. The counts are SSR 1, SR 2, R 3,
 * N 4, and 1 for other tiers. UP triples the count, so "x,R,UP" shows 9.
 */
using UnityEngine;

public class DianjiangSuipianPref : MonoBehaviour {

	public UILabel spname;
	public UILabel spnum;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void Updateshow(string info){

		string[] strs=info.Split(',');
		spname.text=strs[0];

		int sp=1;
		if(strs[1]=="SSR"){
			sp=1;
		}else if(strs[1]=="SR"){
			sp=2;
		}else if(strs[1]=="R"){
			sp=3;
		}else if(strs[1]=="N"){
			sp=4;
		}
		if(strs.Length>2 && strs[2]=="UP"){
            sp*=3;
		}
		spnum.text="碎片x"+sp;


		SGManager.ChangeColor(spname,strs[1]);
	
	}
}
