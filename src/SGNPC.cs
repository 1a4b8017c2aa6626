/// <summary>
/// A person in a scene of the main screen. posnum is the id of the scene it stands in; diaid is the
/// dialogue it opens when talked to, 0 when it has nothing for the player.
/// </summary>
public class SGNPC {

	public int id;
	public string name;
	public int posnum;
	public int diaid;

	/// <summary>
	/// Record is id,name,posnum,diaid.
	/// </summary>
	public SGNPC(string info){
		string[] strs = info.Split (',');
		id = int.Parse (strs [0]);
		name = strs [1];
		posnum = int.Parse (strs [2]);
		diaid = int.Parse (strs [3]);
	}

	/// <summary>
	/// An NPC with a dialogue waiting shows the marker ("!").
	/// </summary>
	public bool HasTanhao(){
		return diaid != 0;
	}
}
