using System.Collections.Generic;

/// <summary>
/// A place (scene) of the main screen. Places form a tree: lastchangjingid is the parent's id, 0 for
/// a top place; SGManager.InitChangjing links lastchangjing and ownchangjings, InitNPC fills ownnpcs.
/// </summary>
public class SGChangjing {

	public int id;
	public string name;
	public int lastchangjingid;
	public SGChangjing lastchangjing;
	public List<SGChangjing> ownchangjings = new List<SGChangjing>();
	public List<SGNPC> ownnpcs = new List<SGNPC>();

	/// <summary>
	/// Record is id,name,lastchangjingid.
	/// </summary>
	public SGChangjing(string info){
		string[] strs = info.Split (',');
		id = int.Parse (strs [0]);
		name = strs [1];
		lastchangjingid = int.Parse (strs [2]);
	}
}
