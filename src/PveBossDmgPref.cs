/*
 * Splits a comma-separated entry into rank, damage and name, and shows them in three labels.
 */
using UnityEngine;

public class PveBossDmgPref : MonoBehaviour {
    public UILabel rank;
    public UILabel dmg;
    public UILabel mname;
	

	void Start () {
		
	}
	
	void Update () {
		
	}

    public void UpdateShow(string info){
        string[] infos = info.Split(',');
        rank.text = infos[0];
        dmg.text = infos[1];
        mname.text = infos[2];
    }
}
