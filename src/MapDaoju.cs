/// <summary>
/// One item the player holds: a map item found on a battle map, or a bag item whose id is
/// "nomap". A treasure map (藏宝图) points at the cell x,y of chapter zhangjieid.
/// </summary>
public class MapDaoju {

	public string id = string.Empty;
	public string name = string.Empty;
	public int num;
	public string desc = string.Empty;
	public int sortid;
	public int x;
	public int y;
	public int zhangjieid;

	/// <summary>
	/// Record is id,name,num,desc,sortid,x,y,zhangjieid; the five numbers must parse as int. A
	/// record without ',' is the bare name of an item just picked up on the map: one of it, with
	/// no id until the server sends the bag again.
	/// </summary>
	public MapDaoju(string info){
		string[] strs = info.Split(',');
		if(strs.Length == 1){
			name = strs[0];
			num = 1;
			return;
		}
		id = strs[0];
		name = strs[1];
		num = int.Parse(strs[2]);
		desc = strs[3];
		sortid = int.Parse(strs[4]);
		x = int.Parse(strs[5]);
		y = int.Parse(strs[6]);
		zhangjieid = int.Parse(strs[7]);
	}
}
