/*
 * Shows one task or achievement row: Init stores the item, sets type to "task" or "achieve" and
 * redraws, and UpdateShow and OnClickGet read only the object that type selects. Status "1" shows
 * progress as count/max, "2" and "3" show fixed labels, and any other status leaves taskJindu
 * unchanged.
 */
using UnityEngine;

public class TaskPrefManager : MonoBehaviour {

	public Achieve achieve;
	public Task task;
	public UILabel taskName;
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
			}
			taskName.text=task.name;
			taskDesc.text=task.desc;
			taskBonus.text=task.bonus;
		}else if(type=="achieve"){
			if(achieve.status=="1"){
				taskJindu.text=achieve.tasknum+"/"+achieve.tasknummax;
			}else if(achieve.status=="2"){
				taskJindu.text="领取";
			}else if(achieve.status=="3"){
				taskJindu.text="已领取";
			}
			taskName.text=achieve.name;
			taskDesc.text=achieve.desc;
			taskBonus.text=achieve.bonus;
		}
	}

	public void OnClickGet(){
		if(type=="task"){
			// Only status "2" sends the "taskget" action with the task id; other statuses do
			// nothing.
			if(task.status =="2" ){
				SGGameManager._instance.SetAction2000("taskget",task.id+"");
			}
		}else if(type=="achieve"){
			if(achieve.status =="2" ){
				SGGameManager._instance.SetAction2000("achieveget",achieve.id+"");
			}
		}
	}
}
