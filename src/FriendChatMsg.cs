/*
 * Shows one chat Message, or hides itself when given null. It shows the sender and level, the
 * content and the send time. PlayerFrame opens a frame for a Friend built from the message.
 */
using UnityEngine;

public class FriendChatMsg : MonoBehaviour {

	public Message msg;
	public UILabel fname;
	public UILabel content;
	public UILabel time;
	public float initposx;

    // Use this for initialization
    void Start () {
		initposx=transform.position.x;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

	public void UpdateShow(Message m,bool isself=false){
        if(m==null){
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        msg=m;
		fname.text=msg.fromUserName+" Lv"+msg.lv;
		content.text=msg.content;
        // Allows 14 height per 14 characters, plus one line. 30 characters give 30/14+1 = 3 lines,
        // so the height is 42.
        int i=content.text.Length/14+1;
        if(i%14==0){
            i--;
        }
		content.height=i*14;
		time.text=m.sendTime.Month+"-"+m.sendTime.Day+" "+m.sendTime.Hour+":"+m.sendTime.Minute+":"+m.sendTime.Second;

	}

	public void PlayerFrame(){
		FriendsManager._instance.OpenPlayerFrame(new Friend(msg));
	}
	
}
