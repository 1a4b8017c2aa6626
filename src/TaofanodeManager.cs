/*
 * Drives one tile of a scrolling grid of map nodes: it draws the node's level and name with a
 * rarity color, an ownership frame, and a pulsing marker while the node is in a fight. Tiles form
 * a ring of 12 columns by 14 rows tracked in nodex and nodey, while node.pos holds map
 * coordinates. When a tile scrolls past the left, right, up or down marker held by
 * TaofaManager._instance, it jumps 12 or 14 tile widths (dis), renumbers the other tiles in its
 * row or column, and reloads the node at its new map coordinates through GetNodeByPos. Clicks go
 * to TaofaManager.ChooseNode, and any wrap closes the open detail panels and clears the selection.
 */
using UnityEngine;

public class TaofanodeManager : MonoBehaviour {
	public UILabel nodelevel;
	public UILabel nodetype;
	public TaoFaNode node;
	/// <summary>
	/// Tile's column in the ring of 12, wrapped by AdnodeX; node.pos holds the map coordinates
	/// instead.
	/// </summary>
	public int nodex;
	/// <summary>
	/// Tile's row in the ring of 14, wrapped by AdnodeY.
	/// </summary>
	public int nodey;
	/// <summary>
	/// Direction flag for the fight marker's alpha pulse in Update.
	/// </summary>
	public bool isup;
	public GameObject chooseframe;
	public GameObject fightpoint;

	void Start () {
	
	}

	void Update () {
		// Alpha moves one unit per second and turns at 0.7 and 0.1, so half a cycle takes about
		// 0.6 seconds; nothing runs while the marker is inactive.
		if(fightpoint.activeInHierarchy){
			UISprite us=fightpoint.GetComponent<UISprite>();
			if(isup){
				us.color+=new Color(0,0,0,1)*Time.deltaTime;
				if(us.color.a>=0.7f){
					isup=false;
				}
			}else{
				us.color-=new Color(0,0,0,1)*Time.deltaTime;
				if(us.color.a<=0.1f){
					isup=true;
				}
			}
		}
	}

	public void UpdateShow(TaoFaNode tn){
	if(tn.pos.x==20&&tn.pos.y==91){
			Debug.Log(tn.isfight+" "+tn.pos.x+" "+tn.pos.y);
		}
		node=tn;
		nodelevel.text=node.lv+"";
		nodetype.text=node.name;
		// Nodes named "空地" show neither name nor level.
		if(node.name=="空地"){
			nodetype.text=string.Empty;
			nodelevel.text=string.Empty;
		}
		if(tn.isfight=="1"){
			fightpoint.SetActive(true);
		}else{
			fightpoint.SetActive(false);
		}

		if(tn.type=="普通领地"){
			// Rarity color for "普通领地" by level: below 4 is N, 4 to 6 R, 7 to 9 SR, exactly 10 SSR;
			// levels above 10 keep whatever color the label had.
			if(tn.lv<4){
				SGManager.ChangeColor(nodetype,"N",false);
			}else if(tn.lv<7){
				SGManager.ChangeColor(nodetype,"R",false);
			}else if(tn.lv<10){
				SGManager.ChangeColor(nodetype,"SR",false);
			}else if(tn.lv==10){
				SGManager.ChangeColor(nodetype,"SSR",false);
			} 
		}else if(tn.type=="大型城关"){
			SGManager.ChangeColor(nodetype,"SP",false);
		}else if(tn.type=="特殊地形"){
			SGManager.ChangeColor(nodetype,"W",false);
		}
		// An unowned node hides its frame unless this tile is the current choice; an owned node
		// shows it, tinted "k" for "空地", "b" when guishu equals the name of wujiang "45", and "y"
		// otherwise.
		if(tn.guishu==string.Empty){
			if(TaofaManager._instance.choosenodemanager!=this){
				chooseframe.SetActive(false);
			}
		}else{
			chooseframe.SetActive(true);
			if(tn.name=="空地"){
				ChooseFrameColor("k");
			}else if(SGManager._instance.GetWujiangByWjId("45").name==tn.guishu){
				ChooseFrameColor("b");
			}else{
				ChooseFrameColor("y");
			}
		}
	}

	/// <summary>
	/// Frame tints at half alpha: "y" cyan, "b" green, "r" red, "k" yellow; any other code leaves
	/// the color unchanged.
	/// </summary>
	public void ChooseFrameColor(string color){
		if(color=="y"){
			chooseframe.GetComponent<UISprite>().color=new Color(0,1f,1f,0.5f);
		}else if(color=="b"){
			chooseframe.GetComponent<UISprite>().color=new Color(0,1f,0,0.5f);
		}else if(color=="r"){
			chooseframe.GetComponent<UISprite>().color=new Color(1f,0,0,0.5f);
		}else if(color=="k"){
			chooseframe.GetComponent<UISprite>().color=new Color(1f,1f,0f,0.5f);
		}
	}

	public void GetNodexAndNodeyByPos(){

	}

	/// <summary>
	/// Reports the needed wrap without moving anything: "l" when past the left marker with map x
	/// below 88, so x+12 stays under 100, "r" when past the right marker with map x at least 12, so
	/// x-12 stays at or above 0, else empty.
	/// </summary>
	public string CheckPosIsNeedChange(){
		int nodex=(int)node.pos.x;
		int nodey=(int)node.pos.y;
		float left=TaofaManager._instance.left.position.x;
		float right=TaofaManager._instance.right.position.x;
		if(transform.position.x<left&&nodex<88){
			return "l";
		}
		if(transform.position.x>right&&nodex>=12){
			return "r";
		}
		return string.Empty;
	}

	/// <summary>
	/// Adds i and wraps once into 0 to 11, which holds for i from -12 to 12; e.g. 11 plus 1 becomes
	/// 0, and 5 plus 11 becomes 4.
	/// </summary>
	public void AdnodeX(int i){
		nodex+=i;
		if(nodex>11){
			nodex-=12;
		}
		if(nodex<0){
			nodex+=12;
		}
	}

	/// <summary>
	/// Same as AdnodeX on a ring of 14 rows, so 13 plus 1 becomes 0.
	/// </summary>
	public void AdnodeY(int i){
		nodey+=i;
		if(nodey>13){
			nodey-=14;
		}
		if(nodey<0){
			nodey+=14;
		}
	}

	/// <summary>
	/// Sends a tile that scrolled off the left to the right end of its row: it moves 12 widths
	/// right, the other tiles in the row step one column left, and AdnodeX(11) steps this one left
	/// too, e.g. 0 becomes 11 while 1..11 become 0..10.
	/// </summary>
	public void LeftChange(){
		// These locals shadow the fields; only the local map x moves by 12, and it alone feeds the
		// node lookup.
		int nodex=(int)node.pos.x;
		int nodey=(int)node.pos.y;
		transform.position+=new Vector3(TaofaManager._instance.dis*12,0,0);
		foreach(TaofanodeManager tm in TaofaManager._instance.nodes){
			if(tm.nodey==this.nodey&&tm!=this){
				tm.AdnodeX(-1);
			}
		}
		AdnodeX(11);
		nodex+=12;
		
		// The selected tile's frame is hidden and UpdateShow restores its ownership frame, if any,
		// before the selection is cleared.
		if(TaofaManager._instance.xiangxi.activeInHierarchy){
			TaofaManager._instance.xiangxi.SetActive(false);
			TaofaManager._instance.choosenodemanager.chooseframe.SetActive(false);
			TaofaManager._instance.choosenodemanager.UpdateShow(TaofaManager._instance.choosenodemanager.node);
			TaofaManager._instance.choosenodemanager=null;
		}
		if(TaofaManager._instance.fxiangxi.activeInHierarchy){
			TaofaManager._instance.fxiangxi.SetActive(false);
			TaofaManager._instance.choosenodemanager.chooseframe.SetActive(false);
			TaofaManager._instance.choosenodemanager.UpdateShow(TaofaManager._instance.choosenodemanager.node);
			TaofaManager._instance.choosenodemanager=null;
		}
		// With no node at the new map position the tile keeps showing its old node.
		TaoFaNode tn=TaofaManager._instance.GetNodeByPos(nodex,nodey);
		if(tn!=null){
			UpdateShow(tn);
		}
	}
	/// <summary>
	/// Mirror of LeftChange: the tile jumps 12 widths left, other tiles in its row step one column
	/// right, and AdnodeX(-11) steps this one right too, e.g. 11 becomes 0.
	/// </summary>
	public void RifhtChange(){
		int nodex=(int)node.pos.x;
		int nodey=(int)node.pos.y;
		transform.position+=new Vector3(-TaofaManager._instance.dis*12,0,0);
		foreach(TaofanodeManager tm in TaofaManager._instance.nodes){
			if(tm.nodey==this.nodey&&tm!=this){
				tm.AdnodeX(1);
			}
		}
		AdnodeX(-11);
		nodex-=12;

		if(TaofaManager._instance.xiangxi.activeInHierarchy){
			TaofaManager._instance.xiangxi.SetActive(false);
			TaofaManager._instance.choosenodemanager.chooseframe.SetActive(false);
			TaofaManager._instance.choosenodemanager.UpdateShow(TaofaManager._instance.choosenodemanager.node);
			TaofaManager._instance.choosenodemanager=null;
		}
		if(TaofaManager._instance.fxiangxi.activeInHierarchy){
			TaofaManager._instance.fxiangxi.SetActive(false);
			TaofaManager._instance.choosenodemanager.chooseframe.SetActive(false);
			TaofaManager._instance.choosenodemanager.UpdateShow(TaofaManager._instance.choosenodemanager.node);
			TaofaManager._instance.choosenodemanager=null;
		}
		TaoFaNode tn=TaofaManager._instance.GetNodeByPos(nodex,nodey);
		if(tn!=null){
			UpdateShow(tn);
		}
	}
	
	/// <summary>
	/// Combines the tests of CheckPosIsNeedChange with the moves of LeftChange and RifhtChange;
	/// other tiles' columns change by plain ++ and --, and only this tile's column is wrapped,
	/// between and after the two branches.
	/// </summary>
	public void CheckPosX(){
		int nodex=(int)node.pos.x;
		int nodey=(int)node.pos.y;
		bool isPosChange=false;
		float left=TaofaManager._instance.left.position.x;
		float right=TaofaManager._instance.right.position.x;
		if(transform.position.x<left&&nodex<88){
			transform.position+=new Vector3(TaofaManager._instance.dis*12,0,0);
			foreach(TaofanodeManager tm in TaofaManager._instance.nodes){
				if(tm.nodey==this.nodey&&tm!=this){
					tm.nodex--;
				}
			}
			this.nodex+=11;
			nodex+=12;
			isPosChange=true;
		}
		if(this.nodex>11){
			this.nodex-=12;
		}
		if(transform.position.x>right&&nodex>=12){
			transform.position+=new Vector3(-TaofaManager._instance.dis*12,0,0);
			foreach(TaofanodeManager tm in TaofaManager._instance.nodes){
				if(tm.nodey==this.nodey&&tm!=this){
					tm.nodex++;
				}
			}
			this.nodex-=11;
			nodex-=12;
			isPosChange=true;
		}
		if(this.nodex<0){
			this.nodex+=12;
		}
		// Panels close and the node reloads only when a jump happened.
		if(isPosChange){
			if(TaofaManager._instance.xiangxi.activeInHierarchy){
				TaofaManager._instance.xiangxi.SetActive(false);
				TaofaManager._instance.choosenodemanager.chooseframe.SetActive(false);
				TaofaManager._instance.choosenodemanager.UpdateShow(TaofaManager._instance.choosenodemanager.node);
			}
			if(TaofaManager._instance.fxiangxi.activeInHierarchy){
				TaofaManager._instance.fxiangxi.SetActive(false);
				TaofaManager._instance.choosenodemanager.chooseframe.SetActive(false);
				TaofaManager._instance.choosenodemanager.UpdateShow(TaofaManager._instance.choosenodemanager.node);
				TaofaManager._instance.choosenodemanager=null;
			}
			TaoFaNode tn=TaofaManager._instance.GetNodeByPos(nodex,nodey);
			if(tn!=null){
				UpdateShow(tn);
			}
		}
	}

	/// <summary>
	/// A tile below the down marker with map y at least 14 jumps 14 widths up and takes map y minus
	/// 14, other tiles in its column get row plus one, and this row minus 13, e.g. 13 becomes 0
	/// while 0..12 become 1..13; past the up marker with map y below 86 the reverse applies.
	/// </summary>
	public void CheckPosY(){
		int nodex=(int)node.pos.x;
		int nodey=(int)node.pos.y;
		bool isPosChange=false;
		if(transform.position.y<TaofaManager._instance.down.position.y&&nodey>=14){
			transform.position+=new Vector3(0,TaofaManager._instance.dis*14,0);
			foreach(TaofanodeManager tm in TaofaManager._instance.nodes){
				if(tm.nodex==this.nodex&&tm!=this){
					tm.AdnodeY(1);
				}
			}
			this.nodey-=13;
			nodey-=14;
			isPosChange=true;
		}
		if(this.nodey<0){
			this.nodey+=14;
		}
		if(transform.position.y>TaofaManager._instance.up.position.y&&nodey<86){
			transform.position+=new Vector3(0,-TaofaManager._instance.dis*14,0);
			foreach(TaofanodeManager tm in TaofaManager._instance.nodes){
				if(tm.nodex==this.nodex&&tm!=this){
					tm.AdnodeY(-1);
				}
			}
			this.nodey+=13;
			nodey+=14;
			isPosChange=true;
		}
		if(this.nodey>13){
			this.nodey-=14;
		}
		if(isPosChange){
			if(TaofaManager._instance.xiangxi.activeInHierarchy){
				TaofaManager._instance.xiangxi.SetActive(false);
				TaofaManager._instance.choosenodemanager.chooseframe.SetActive(false);
				TaofaManager._instance.choosenodemanager.UpdateShow(TaofaManager._instance.choosenodemanager.node);
				TaofaManager._instance.choosenodemanager=null;
			}
			if(TaofaManager._instance.fxiangxi.activeInHierarchy){
				TaofaManager._instance.fxiangxi.SetActive(false);
				TaofaManager._instance.choosenodemanager.chooseframe.SetActive(false);
				TaofaManager._instance.choosenodemanager.UpdateShow(TaofaManager._instance.choosenodemanager.node);
				TaofaManager._instance.choosenodemanager=null;
			}
			TaoFaNode tn=TaofaManager._instance.GetNodeByPos(nodex,nodey);
			if(tn!=null){
				UpdateShow(tn);
			}
		}
	}

	

	/// <summary>
	/// Runs the horizontal and vertical wraps in one pass and reloads the node once if either
	/// moved; other tiles' rows change by plain ++ and -- here rather than through AdnodeY.
	/// </summary>
	public void CheckPos(){
		int nodex=(int)node.pos.x;
		int nodey=(int)node.pos.y;
		bool isPosChange=false;
		if(transform.position.x<TaofaManager._instance.left.position.x&&nodex<88){
			Debug.Log(1);
			transform.position+=new Vector3(TaofaManager._instance.dis*12,0,0);
			foreach(TaofanodeManager tm in TaofaManager._instance.nodes){
				if(tm.nodey==this.nodey&&tm!=this){
					tm.nodex--;
				}
			}
			this.nodex+=11;
			nodex+=12;
			isPosChange=true;
		}
		if(this.nodex>11){
			this.nodex-=12;
		}
		if(transform.position.x>TaofaManager._instance.right.position.x&&nodex>=12){
			transform.position+=new Vector3(-TaofaManager._instance.dis*12,0,0);
			foreach(TaofanodeManager tm in TaofaManager._instance.nodes){
				if(tm.nodey==this.nodey&&tm!=this){
					tm.nodex++;
				}
			}
			this.nodex-=11;
			nodex-=12;
			isPosChange=true;
		}
		if(this.nodex<0){
			this.nodex+=12;
		}

		if(transform.position.y<TaofaManager._instance.down.position.y&&nodey>=14){
			transform.position+=new Vector3(0,TaofaManager._instance.dis*14,0);
			foreach(TaofanodeManager tm in TaofaManager._instance.nodes){
				if(tm.nodex==this.nodex&&tm!=this){
					tm.nodey++;
				}
			}
			this.nodey-=13;
			nodey-=14;
			isPosChange=true;
		}
		if(this.nodey<0){
			this.nodey+=14;
		}
		if(transform.position.y>TaofaManager._instance.up.position.y&&nodey<86){
			transform.position+=new Vector3(0,-TaofaManager._instance.dis*14,0);
			foreach(TaofanodeManager tm in TaofaManager._instance.nodes){
				if(tm.nodex==this.nodex&&tm!=this){
					tm.nodey--;
				}
			}
			this.nodey+=13;
			nodey+=14;
			isPosChange=true;
		}
		if(this.nodey>13){
			this.nodey-=14;
		}
		if(isPosChange){
			if(TaofaManager._instance.xiangxi.activeInHierarchy){
				TaofaManager._instance.xiangxi.SetActive(false);
				TaofaManager._instance.choosenodemanager.chooseframe.SetActive(false);
				TaofaManager._instance.choosenodemanager.UpdateShow(TaofaManager._instance.choosenodemanager.node);
			}
			if(TaofaManager._instance.fxiangxi.activeInHierarchy){
					TaofaManager._instance.fxiangxi.SetActive(false);
				TaofaManager._instance.choosenodemanager.chooseframe.SetActive(false);
				TaofaManager._instance.choosenodemanager.UpdateShow(TaofaManager._instance.choosenodemanager.node);
				TaofaManager._instance.choosenodemanager=null;
			}
			TaoFaNode tn=TaofaManager._instance.GetNodeByPos(nodex,nodey);
			if(tn!=null){
				UpdateShow(tn);
			}
		}
	}


	public void OnClick(){
		// Clicks are ignored while qingbao or smap is open, and "特殊地形" nodes only raise a tip.
		if(TaofaManager._instance.qingbao.activeInHierarchy  ||TaofaManager._instance.smap.activeInHierarchy   ){
			return;
		}
		if(node.type=="特殊地形"){
			AllSTipManager._intance.Add("特殊地形无法选取");
			return;
		}

		Debug.Log("aaa");
		// Both detail panels keep their x and move to 0.17 above this tile's y.
		TaofaManager._instance.xiangxi.transform.position=new Vector3(TaofaManager._instance.xiangxi.transform.position.x,this.transform.position.y+0.17f,0);
		TaofaManager._instance.fxiangxi.transform.position=new Vector3(TaofaManager._instance.fxiangxi.transform.position.x,this.transform.position.y+0.17f,0);
		TaofaManager._instance.ChooseNode(this);
		// The red frame is applied after ChooseNode to mark this tile as the choice.
		chooseframe.SetActive(true);
		ChooseFrameColor("r");
	}
}
