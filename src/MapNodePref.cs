/*
 * Drives one tile on the scrolling battle map. Update runs three things: a fade-out that ends by
 * removing the tile from ZhandouMapManager's nodelist and destroying it, a slide toward target,
 * and a fade-in. OnClick validates a move, updates zhujue in currentMap, calls Left, Right, Up or
 * Down by step direction, and sends a "clicknode" action either directly or when this tile's slide
 * ends. CheckFight and CheckNode resolve what the entered cell triggers: a fight, an ambush, a
 * one-time dialogue or a one-time item.
 */
using UnityEngine;

public class MapNodePref : MonoBehaviour {
	public Node node;
	public bool isxiaoshi;
	public UILabel nodename;
	public bool ismove;
	public Vector3 target;
	public bool isshow;
	public bool isfight = false;	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isxiaoshi){
			// Alpha drops by 1.8 per second, so a fade from full alpha takes about 0.55 seconds.
			if(GetComponent<UISprite>().alpha>0.02f){
				GetComponent<UISprite>().alpha-=Time.deltaTime*1.8f;
			}
			else{
				GetComponent<UISprite>().alpha=0;
				ZhandouMapManager._instance.nodelist.Remove(this);
				Destroy(this.gameObject);
				Debug.Log("xiaoshi");
			}
		}
		if(ismove){
			
			// Speed is one unit per second. Within 0.02 of target, the tile snaps to it so it
			// cannot overshoot and jitter.
			if((target-transform.position).magnitude>0.02f){
				Vector3 dir = (target-transform.position).normalized;
				transform.position += dir*Time.deltaTime;
			}
			else{
				transform.position = target;
				ismove = false;
				// isfight is set only by OnClick, so only the clicked tile sends "clicknode", with
				// the new zhujue coordinates, once its slide ends.
				if(isfight){
					isfight = false;

					SGGameManager._instance.SetAction2000("clicknode",SGManager._instance.currentMap.zhujue.x+","+SGManager._instance.currentMap.zhujue.y);
				}

			}

		}
		// The fade-in is skipped while a fade-out is running.
		if(isshow && !isxiaoshi){
			if(GetComponent<UISprite>().alpha<0.98f){
				GetComponent<UISprite>().alpha+=Time.deltaTime*1.8f;
			}
			else{
				GetComponent<UISprite>().alpha = 1f;
				isshow = false;
			}
		}

	}

	public void CheckFight(){
		if(SGManager._instance.currentMap.IsFight())
		{
			Dijun enemy = SGManager._instance.currentMap.GetFightEnmey();
			ZhandouMapManager._instance.SetDialogue(enemy.dia);
			string pa = SGManager._instance.currentMap.ZhujuetoStr()+""+enemy.ToStr();	
			// The fight parameter is zhandoutypeinfo, the enemy id and the concatenated zhujue and
			// enemy strings, joined with underscores. It is stored together with the "fight"
			// status before ParseDialogue is called.
			pa = SGManager._instance.currentMap.zhandoutypeinfo+"_"+enemy.id+"_"+pa;
			ZhandouMapManager._instance.delaypa = pa;
			ZhandouMapManager._instance.diastatus = "fight";
			ZhandouMapManager._instance.ParseDialogue();
		}
		else{
			CheckNode();
		}


	}
	public void CheckNode(){
		// The "伏兵" penalty is applied before, and independently of, the dialogue and item checks
		// below.
		if(node.type=="伏兵"){
			SGManager._instance.currentMap.BeiMaifu();
			ZhandouMapManager._instance.AddMsg("中了伏兵的箭雨,死伤惨重","r",1,1);
		}
		// Dialogue takes precedence over an item on the same node, and clearing dia makes it play
		// only once. Items other than the two names below stay on the node.
		if(node.dia!=string.Empty){
			ZhandouMapManager._instance.SetDialogue(node.dia);
			ZhandouMapManager._instance.ParseDialogue();
			node.dia = string.Empty;
		}
		else if(node.item!=string.Empty){
			if(node.item=="破咒符"){
				AllSTipManager._intance.Add("获得破咒符");
				SGManager._instance.daojus.Add(new MapDaoju(node.item));
				node.item = string.Empty;
			}
			else if(node.item=="七星刀图"){
				AllSTipManager._intance.Add("获得七星刀图");
				SGManager._instance.daojus.Add(new MapDaoju(node.item));
				node.item = string.Empty;
			}
		}

	}

	public void UpdateShow(Node n){
		node = n;
		nodename.text = node.name;
	}

	public void OnClick(){
		if(FriendsManager._instance.IsFriendInterActive())
		{
			return;
		}

		// The guards run in this order: only the team leader may move while in a team, a click on
		// the zhujue cell itself does nothing, in chapter 0 a "营寨" cell cannot be left before
		// IsMaxHp, and "山地" or "江河" cells are refused.
		if(SGManager._instance.currenTeam!=null && SGManager._instance.currenTeam.teamleaderUid!=SGManager._instance.id){
			return;
		}
		if(ZhandouMapManager._instance.status != string.Empty)//在对话状态下 禁止点击
		{
			return;
		}
		if(node.x == SGManager._instance.currentMap.zhujue.x && node.y == SGManager._instance.currentMap.zhujue.y )
		{
			return;
		}
		if(SGManager._instance.currentMap.zhangjieId==0 ){
			Node cnode = SGManager._instance.currentMap.GetCurrentNode();
			if(cnode.type=="营寨" ){
				if(!SGManager._instance.currentMap.IsMaxHp()){
					AllSTipManager._intance.Add("张飞：你需要点击休息来恢复士兵体力");
					FriendsManager._instance.OpenXiaoquanInter(ZhandouMapManager._instance.restbtn.transform);
					return;
				}
			}
		}
		if(node.type=="山地" || node.type=="江河"){
			ZhandouMapManager._instance.AddMsg("这里无法行走","w",1,1);
			return;
		}
		Debug.Log("click:"+node.x+","+node.y+":"+ismove+":"+isxiaoshi+":"+isshow+":"+SGGameManager._instance.isSending);
		Debug.Log(!ismove&&!isxiaoshi&&!isshow&&!SGGameManager._instance.isSending);
		// The click is ignored while this tile is moving or fading, or while isSending is set.
		if(!ismove&&!isxiaoshi&&!isshow&&!SGGameManager._instance.isSending){
			ZhandouMapManager._instance.currentmpnp = this;
			isfight = true;
			SGManager._instance.currentMap.RoundUp(1);	
			// The step is measured from the old zhujue before it is overwritten. For example,
			// zhujue (2,3) clicking (1,3) gives x = -1 and calls Left. A step of 2 or more matches
			// no branch and falls to the else.
			float x = node.x-SGManager._instance.currentMap.zhujue.x;
			float y = node.y-SGManager._instance.currentMap.zhujue.y;
			SGManager._instance.currentMap.zhujue = new Vector2(node.x,node.y);
			SGManager._instance.currentMap.GetCurrentNode().istansuo = true;
			ZhandouMapManager._instance.AddMsg("你的军队进入了"+node.name,"w",1,1);

			ZhandouMapManager._instance.UpdateShow();

			if(x == -1 ){
				ZhandouMapManager._instance.Left();
				
			}
			else if(x == 1){
				ZhandouMapManager._instance.Right();
				
			}
			else if(y == 1){
				ZhandouMapManager._instance.Down();
				
			}
			else if(y== -1){
				ZhandouMapManager._instance.Up();
				
			}
			else{
				// With no scroll there is no slide to wait for, so the server is notified here.
				isfight = false;
				SGGameManager._instance.SetAction2000("clicknode",SGManager._instance.currentMap.zhujue.x+","+SGManager._instance.currentMap.zhujue.y);
			}

			if(node.type=="营寨" ||node.type=="城池"){
				ZhandouMapManager._instance.restbtn.SetActive(true);
			}
			else{
				ZhandouMapManager._instance.restbtn.SetActive(false);
			}
			ZhandouMapManager._instance.GetZhinanzhenNextpos(node);
			Debug.Log("click:"+node.x+","+node.y+"over");
		}
	}

	public void Xiaoshi(){
		isxiaoshi = true;
	}
	public void ToRight(){
		// The target is measured from the current position, so a call made mid-slide starts from
		// wherever the tile is at that moment.
		target = transform.position + Vector3.right*ZhandouMapManager._instance.lrdis;
		ismove = true;
	}
	public void ToLeft(){
		target = transform.position + Vector3.left*ZhandouMapManager._instance.lrdis;
		ismove = true;
	}
	public void ToUp(){
		target = transform.position + Vector3.up*ZhandouMapManager._instance.uddis;
		ismove = true;
	}
	public void ToDown(){
		target = transform.position + Vector3.down*ZhandouMapManager._instance.uddis;
		ismove = true;
	}
	public void Chuxian(){
		// Alpha starts at 0 so that Update's fade-in runs from fully transparent.
		GetComponent<UISprite>().alpha = 0;
		isshow = true;
	}
}
