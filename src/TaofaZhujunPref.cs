/*
 * Fills up to five enemy rows from a string of '='-separated entries, each a ','-separated list of
 * name, current hp, max hp, lv and pro text, with texiao read only from the first entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaofaZhujunPref : MonoBehaviour {
	public UILabel lv;
	public UILabel texiao;
	public List<UILabel> names=new List<UILabel>();
	public List<UILabel> hps=new List<UILabel>();
	public List<UISlider> hpbars=new List<UISlider>();
	public List<UILabel> pros=new List<UILabel>();
	
	void Start () {
	
	}

	void Update () {
	
	}

	public void UpdateShow(string enemyinfo){
		Debug.Log(enemyinfo);
		string[] es=enemyinfo.Split('=');
		for(int i=0;i<es.Length;i++){
			if(i>=5){
				break;
			}
			string[]  fs=es[i].Split(',');
			names[i].text=fs[0];
			hps[i].text=fs[1];
			// Bar fill is current over max hp, so "30" and "120" give 0.25; each entry also
			// overwrites lv.
			hpbars[i].transform.GetChild(0).GetComponent<UISlider>().value=float.Parse(fs[1])/float.Parse(fs[2]);
			lv.text=fs[3];
			if(i==0){
				texiao.text=fs[5];
				pros[0].text=fs[4];
			}else{
				pros[1].text=fs[4];
			}

		}
	}
}
