/*
 * Shows one message (sender, level, agree count, content) and sends agree or delete actions for
 * it. The action name depends on FriendsManager.liuyanType: "map" and "zhanyi" share the map
 * actions, and any other value uses the wujiang actions. Each action carries "toUserId,msgid" as
 * its parameter.
 */
using UnityEngine;

public class MapliuyanPref : MonoBehaviour {
	public Message msg;
	public UILabel fn;
	public UILabel agreenum;
	public UILabel content;
	public GameObject delete;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void UpdateShow(Message message){
		msg = message;
		fn.text = msg.fromUserName+" Lv."+msg.lv;
		agreenum.text = msg.agreenum+"";
		content.text = message.content;

		if(SGManager._instance.id == "2001320" || SGManager._instance.id=="2000001"){
			delete.SetActive(true);
		}
	}
	public void Agree(){
		if(FriendsManager._instance.liuyanType=="map"){
			SGGameManager._instance.SetAction2000("mapliuyanagree",msg.toUserId+","+msg.msgid);
		}
		else if(FriendsManager._instance.liuyanType=="zhanyi"){
			SGGameManager._instance.SetAction2000("mapliuyanagree",msg.toUserId+","+msg.msgid);
		}
		else{
			SGGameManager._instance.SetAction2000("wujiangliuyanagree",msg.toUserId+","+msg.msgid);
		}
	}
	public void Delete(){
		if(FriendsManager._instance.liuyanType=="map"){
			SGGameManager._instance.SetAction2000("mapliuyandelete",msg.toUserId+","+msg.msgid);
		}
		else if(FriendsManager._instance.liuyanType=="zhanyi"){
			SGGameManager._instance.SetAction2000("mapliuyandelete",msg.toUserId+","+msg.msgid);
		}
		else{
			SGGameManager._instance.SetAction2000("wujiangliuyandelete",msg.toUserId+","+msg.msgid);
		}
	}
}
