/*
 * Draws a task or achievement card like a list row but without a name label, and fades the card's
 * sprite to half alpha once the item's status is "3". Init chooses through type which object
 * UpdateShow reads.
 */
using UnityEngine;

public class TaskYingxiongPref : MonoBehaviour {

	public Achieve achieve;
	public Task task;
	public UILabel taskDesc;
	public UILabel taskBonus;
	public UILabel taskJindu;
	public string type="task";

	void Start () {
	
	}

	void Update () {
	
	}

	public void Init(Achieve a){
		achieve=a;
		type="achieve";
		UpdateShow();
	}
	
	public void Init(Task a){
		task=a;
		type="task";
		UpdateShow();
	}

	public void UpdateShow(){
		if(type=="task"){
			if(task.status=="1"){
				taskJindu.text=task.tasknum+"/"+task.tasknummax;
			}else if(task.status=="2"){
				taskJindu.text="领取";
			}else if(task.status=="3"){
				taskJindu.text="已领取";
				GetComponent<UISprite>().alpha=0.5f;
			}
			taskDesc.text=task.desc;
			taskBonus.text=task.bonus;
		}else if(type=="achieve"){
			if(achieve.status=="1"){
				taskJindu.text=achieve.tasknum+"/"+achieve.tasknummax;
			}else if(achieve.status=="2"){
				taskJindu.text="领取";
			}else if(achieve.status=="3"){
				taskJindu.text="已领取";
				GetComponent<UISprite>().alpha=0.5f;
			}
			taskDesc.text=achieve.desc;
			taskBonus.text=achieve.bonus;
		}
	}
	
	public void OnClickGet(){
		// Claiming always reads achieve and uses "achieveget", and fires only on status "2".
		if(achieve.status =="2" ){
			SGGameManager._instance.SetAction2000("achieveget",achieve.id+"");
		}

	}
}
