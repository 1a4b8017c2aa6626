/*
 * Plays queued "speaker:text" lines into a grid of message labels and fades its UIPanel in and
 * out. SetDialogue appends the ';'-separated entries and shows one at once. After that, Update
 * advances one entry every two seconds through ParseDialogue, which hides the frame and empties
 * the queue once it runs out. Showing and Hidding set the flags Update uses to ramp the alpha, and
 * each finished fade clears ZhandouManager's isParsing.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogueManager : MonoBehaviour {

	public static DialogueManager _instance;
	public GameObject diaGrid;
	public UILabel diaName;
	public	List<string> dialogues=new List<string>();
	public int diaindex;
	public float diaTimer;
	public GameObject tiaoguo;
	public List<string> dialogues2=new List<string>();
	public GameObject msgpref;


	public GameObject diaframe;
	public bool isshowing;
	public bool ishiddeing;
	public List<string> msgs=new List<string>();

	void Awake(){
		_instance=this;
	}

	void Start(){

	}

	void Update(){
		diaTimer+=Time.deltaTime;
		// The timer also runs with an empty queue. In that case ParseDialogue only resets state
		// and, while the zhandou object is active, clears isParsing.
		if(diaTimer>=2){
			diaTimer=0;
			ParseDialogue();
		}
		if(isshowing){
			if(GetComponent<UIPanel>().alpha<0.9f){
				GetComponent<UIPanel>().alpha+=Time.deltaTime;
			}else{
				GetComponent<UIPanel>().alpha=1;
				isshowing=false;
				ShowingOver();
			}
		}
		if(ishiddeing){
			if(GetComponent<UIPanel>().alpha>0.1f){
				GetComponent<UIPanel>().alpha-=Time.deltaTime;
			}else{
				GetComponent<UIPanel>().alpha=0;
				ishiddeing=false;
				SGManager._instance.dialogueInter.SetActive(false);
				HiddingOver();
			}
		}
	}

	public void Showing(){
		GetComponent<UIPanel>().alpha=0;
		isshowing=true;
	}

	public void ShowingOver(){
		ZhandouManager._instance.isParsing=false;
		Debug.Log("k1");
	}

	public void Hidding(){
		// A panel below 0.2 alpha is set back to full, so the fade-out starts from opaque.
		if(GetComponent<UIPanel>().alpha<0.2f){
			GetComponent<UIPanel>().alpha=1f;
		}
		ishiddeing=true;
	}

	public void HiddingOver(){
        for(int a=1;a<=5;a++){
			ZhandouWujiangManager zwjmanager=ZhandouManager._instance.GetZDWJMByPoscode(a);
            if(zwjmanager!=null){
                zwjmanager.ShowUI();
            }
        }
		ZhandouManager._instance.isParsing=false;
		Debug.Log("k2");
	}

	public void SetDialogue(string s){
		diaframe.SetActive(true);
		Debug.Log("duihua:"+s);
		dialogues2.Clear();
		for(int a=diaGrid.transform.childCount-1;a>=0;a--)
		{
			Destroy(diaGrid.transform.GetChild(a).gameObject);
		}
		if(s!=string.Empty){
			// New entries are added after any unplayed ones. diaindex is not reset here.
			string[] strs=s.Split(';');
			foreach(string str in strs){
				dialogues.Add(str);
			}
		}
		diaTimer=0;
		ParseDialogue();
	}

	public void ParseDialogue(){
		if(diaindex>=dialogues.Count){
			diaframe.SetActive(false);
			diaindex=0;
			dialogues.Clear();
            if(SGManager._instance.zhandou.activeInHierarchy){
                ZhandouManager._instance.isParsing=false;
				Debug.Log("k3");
            }
			return;
		}
		string str=dialogues[diaindex];
		Debug.Log(" "+diaindex+" "+str);
		string[] strs=str.Split(':');
		// The grid is cleared when the speaker changes or when it already holds three messages. A
		// fourth line from the same speaker therefore starts a fresh grid.
		if(dialogues2.Count>2 || strs[0]!=diaName.text)
		{
			dialogues2.Clear();
			for(int a=diaGrid.transform.childCount-1;a>=0;a--)
			{
				Destroy(diaGrid.transform.GetChild(a).gameObject);
			}
		}
		diaName.text=strs[0];
		GameObject msg=NGUITools.AddChild(diaGrid,msgpref);
		msg.GetComponent<UILabel>().text=strs[1];
		dialogues2.Add(strs[1]);

		diaGrid.GetComponent<UIGrid>().repositionNow=true;

		diaindex++;
	}



}
