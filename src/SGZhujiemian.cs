using System.Collections.Generic;

/// <summary>
/// The player's main screen: posnum is the id of the place the player is in, cjinfo the places,
/// diainfo the dialogues, taskinfo the story tasks (each a '.'-joined list of the records of
/// SGChangjing, SGDiaAndChoose and SGTask), npcs the people ('.'-joined SGNPC records) and
/// currenttask the story task under way, looked up by its id among SGManager.zjmsgtasks.
/// </summary>
public class SGZhujiemian {

	public int posnum = -1;
	public string cjinfo = string.Empty;
	public string diainfo = string.Empty;
	public string taskinfo = string.Empty;
	public List<SGNPC> npcs;
	public int currenttaskid = -1;

	public SGTask currenttask {
		get {
			SGTask t = null;
			SGManager._instance.zjmsgtasks.TryGetValue (currenttaskid, out t);
			if (t == null) {
				// No story task under way: a blank one.
				t = new SGTask (currenttaskid + ",,,");
			}
			return t;
		}
	}

	/// <summary>
	/// Record is posnum|cjinfo|npcs|currenttaskid, the change of the main screen that a reply
	/// carries; an empty field leaves that part as it was (see UpdateZjm).
	/// </summary>
	public SGZhujiemian(string info){
		string[] strs = info.Split ('|');
		if (strs [0] != string.Empty) {
			posnum = int.Parse (strs [0]);
		}
		cjinfo = strs [1];
		if (strs [2] != string.Empty) {
			npcs = ParseNPCs (strs [2]);
		}
		if (strs [3] != string.Empty) {
			currenttaskid = int.Parse (strs [3]);
		}
	}

	/// <summary>
	/// Record is posnum|cjinfo|diainfo|taskinfo|npcs|currenttaskid, the whole main screen.
	/// </summary>
	public SGZhujiemian(string info, bool isall){
		string[] strs = info.Split ('|');
		posnum = int.Parse (strs [0]);
		cjinfo = strs [1];
		diainfo = strs [2];
		taskinfo = strs [3];
		npcs = ParseNPCs (strs [4]);
		currenttaskid = int.Parse (strs [5]);
	}

	List<SGNPC> ParseNPCs(string info){
		List<SGNPC> list = new List<SGNPC> ();
		foreach (string s in info.Split('.')) {
			if (s != string.Empty) {
				list.Add (new SGNPC (s));
			}
		}
		return list;
	}

	/// <summary>
	/// Takes over the parts that z carries.
	/// </summary>
	public void UpdateZjm(SGZhujiemian z){
		if (z.posnum >= 0) {
			posnum = z.posnum;
		}
		if (z.cjinfo != string.Empty) {
			cjinfo = z.cjinfo;
		}
		if (z.npcs != null) {
			npcs = z.npcs;
		}
		if (z.currenttaskid >= 0) {
			currenttaskid = z.currenttaskid;
		}
	}
}
