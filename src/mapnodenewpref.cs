/*
 * Displays one tile on the grid battle map, with a miwu cover, a looping frame animation for "村庄"
 * and "废弃村庄" nodes, and a short tanhao animation when the node has enemies next to zhujue.
 * UpdateShow(Node) binds the node and sets its sprite, then the parameterless UpdateShow refreshes
 * miwu and tanhao. OnClick checks the same move guards as MapNodePref, moves zhujue onto the node,
 * sets iscanclick false, hands dis to ZhandouMapManager as movdistance, and returns whether the
 * move happened.
 */
using UnityEngine;

public class mapnodenewpref : MonoBehaviour {
	public UISprite nodebg;
	public UILabel nodel;
	public UISprite nodef;
	public UISprite tanhao;
	public Node node;
	public GameObject miwu;
	public bool isfight; 

	public float timer;
	public float tanhaotimer;
	public int index = 1;
	public int count = 4;
	public int tanhaoindex = 3;
	public bool bofangover = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(node.type=="村庄"){
			// timer gains 2 per second, so frames advance every 0.5 seconds and loop from 1 to
			// count. With count 4, the sprite names end in 1, 2, 3, 4, 1 and so on.
			timer+= Time.deltaTime*2;
			if(timer>1){
				timer = 0;
				index++;
				if(index>count){
					index = 1;
				}
			}
			nodef.spriteName = node.type+""+index;
		}
		else if(node.type=="废弃村庄"){
			timer+= Time.deltaTime*2;
			if(timer>1){
				timer = 0;
				index++;
				if(index>count){
					index = 1;
				}
			}
			nodef.spriteName = node.type+""+index;
		}
		if(tanhao.gameObject.activeInHierarchy && !bofangover){
			// Frames step every 0.25 seconds from tanhaoindex 3 up to 8. One play therefore shows
			// frames 3 to 8 over about 1.25 seconds, then holds frame 8 because bofangover stops
			// this block.
			tanhaotimer+=Time.deltaTime*2;
			if(tanhaotimer>=0.5f){
				tanhaotimer = 0;
				tanhaoindex++;
				if(tanhaoindex==8){
					bofangover = true;
				}
			}
			if(tanhaoindex<=8){
				tanhao.spriteName = "C_EMOTIO_0"+tanhaoindex;
			}
		}



	}
	public void UpdateShow(Node n){
		node = n;
		nodel.text = n.name;
		nodef.spriteName = n.name;
		// "城池" and "营寨" nodes use a sprite named by type instead of by name.
		if(n.type =="城池" || n.type=="营寨"){
			nodef.spriteName = n.type;
		}
		UpdateShow();
	}

	public void PlayTanhaoAnim(){
		bofangover = false;
		tanhaoindex = 3;
		tanhaotimer = 0;
	}

	public void UpdateShow(){
		if(node.istansuo){
			miwu.SetActive(false);
			if(node.enemylist.Count>0){
				bool b = false;
				// tanhao is turned on only if it is not already visible and the Manhattan distance
				// to zhujue is at most 1, for example node (3,4) with zhujue (3,5). The animation
				// restarts only when tanhao was just turned on.
				if(!tanhao.gameObject.activeInHierarchy && Mathf.Abs(node.x-SGManager._instance.currentMap.zhujue.x)+Mathf.Abs(node.y-SGManager._instance.currentMap.zhujue.y)<=1 ){
					b = true;
					tanhao.gameObject.SetActive(true);
				}
				if(b){
					PlayTanhaoAnim();
				}
			}
			else{
				tanhao.gameObject.SetActive(false);
			}
		}
		else{
			miwu.SetActive(true);
		}
	}
	public bool OnClick(){
		
		if(SGManager._instance.currenTeam!=null && SGManager._instance.currenTeam.teamleaderUid!=SGManager._instance.id){
			return false;
		}
		if(ZhandouMapManager._instance.status != string.Empty)//在对话状态下 禁止点击
		{
			return false;
		}
		if(node.x == SGManager._instance.currentMap.zhujue.x && node.y == SGManager._instance.currentMap.zhujue.y )
		{
			return false;
		}
		if(SGManager._instance.currentMap.zhangjieId==0 ){
			Node cnode = SGManager._instance.currentMap.GetCurrentNode();
			if(cnode.type=="营寨" ){
				if(!SGManager._instance.currentMap.IsMaxHp()){
					AllSTipManager._intance.Add("张飞：你需要点击休息来恢复士兵体力");
					FriendsManager._instance.OpenXiaoquanInter(ZhandouMapManager._instance.restbtn.transform);
					return false;
				}
			}
		}
		if(node.type=="山地" || node.type=="江河"){
			ZhandouMapManager._instance.AddMsg("这里无法行走","w",1,1);
			return false;
		}


		// Unlike MapNodePref, no step direction is computed here; the scroll amount is passed
		// through movdistance instead.
		ZhandouMapManager._instance.currentnp = this;
		{
			isfight = true;
			SGManager._instance.currentMap.RoundUp(1);	
			SGManager._instance.currentMap.zhujue = new Vector2(node.x,node.y);
			SGManager._instance.currentMap.GetCurrentNode().istansuo = true;
			ZhandouMapManager._instance.AddMsg("你的军队进入了"+node.name,"w",1,1);

			ZhandouMapManager._instance.UpdateShow();


			if(node.type=="营寨" ||node.type=="城池"){
				ZhandouMapManager._instance.restbtn.SetActive(true);
			}
			else{
				ZhandouMapManager._instance.restbtn.SetActive(false);
			}
			ZhandouMapManager._instance.GetZhinanzhenNextpos(node);

			ZhandouMapManager._instance.movdistance = ZhandouMapManager._instance.dis;
			ZhandouMapManager._instance.iscanclick = false;

		}
		return true;
	}
	public void ClickAction(){

	}
}
