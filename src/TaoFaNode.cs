/*
 * Builds and refreshes a map node from one server string: a comma list of node fields, then
 * optional '|'-separated enemy entries. The constructor creates a node and Updatenode rewrites an
 * existing one with the same parsing, so the two must be changed together.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class TaoFaNode
{
	public Vector2 pos;
	public string name;//据点名称
	public int lv; //据点等级
	public string type;//据点类型
	public string guishu;
    public int chanliang;
	public string ziyuantype;
	public string zhiyechanchu;
	public int zhiyechanliang;
	public List<string> enemys= new List<string>();
	public DateTime beattacktime;//遇袭时间

	public string isneedyuanjun;
	public string issendjiangli;//是否领取过据点奖励
	public string isfight;//是否刚打过遇袭据点

	public TaoFaNode(){

	}

	/// <summary>
	/// Expects x,y,lv,name,type,guishu,ziyuantype,chanliang,zhiyechanchu, with lv before name. With
	/// more than 9 fields it also needs fields 9 to 11, and fields 12 and 13 are optional. Example
	/// "3,5,2,A,t,g,z,10,c|e1|e2" gives pos (3,5), lv 2 and enemys [e1, e2].
	/// </summary>
	public TaoFaNode(string info){
		string[] strs0=info.Split('|');
		string[] strs=strs0[0].Split(',');
		pos = new Vector2 (int.Parse(strs[0]),int.Parse(strs[1]));
		name = strs[3];
		lv = int.Parse (strs [2]);

		type = strs[4];
		guishu = strs[5];
		ziyuantype = strs[6];
		chanliang=int.Parse(strs[7]);
		zhiyechanchu=strs[8];
		if (strs.Length > 9) {
			beattacktime=SGManager.GetDateTime(strs[9]);		
			isneedyuanjun=strs[10];
			zhiyechanliang=int.Parse(strs[11]);		
			if (strs.Length>12) {
				issendjiangli=strs[12];	
				if (strs.Length>13) {
					isfight=strs[13];
				}
			}
		}

		if (strs0.Length > 1) {
			for(int i=1;i<strs0.Length;i++){
				enemys.Add(strs0[i]);	
			}
		}

	}

	/// <summary>
	/// Refreshes this node in place, including zhiyechanliang.
	/// </summary>
	public void Updatenode(string info){
		string[] strs0=info.Split('|');
		string[] strs=strs0[0].Split(',');
		pos = new Vector2 (int.Parse(strs[0]),int.Parse(strs[1]));
		name = strs[3];
		lv = int.Parse (strs [2]);

		type = strs[4];
		guishu = strs[5];
		ziyuantype = strs[6];
		chanliang=int.Parse(strs[7]);
		zhiyechanchu=strs[8];
		// Fields absent from a shorter string keep their earlier values rather than being reset.
		if (strs.Length > 9) {
			beattacktime=SGManager.GetDateTime(strs[9]);		
			isneedyuanjun=strs[10];	
			zhiyechanliang=int.Parse(strs[11]);
			if (strs.Length>12) {
				issendjiangli=strs[12];		
				if (strs.Length>13) {
					isfight=strs[13];
				}
			}
		}

		enemys = new List<string>();
		if (strs0.Length > 1) {
			enemys.Clear ();
			for(int i=1;i<strs0.Length;i++){
				enemys.Add(strs0[i]);	
			}
		}

	}
}
