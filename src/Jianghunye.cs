using System.Collections.Generic;

//将魂方案（将魂页）
public class Jianghunye {

	public string id;
	public string name;
	//专用方案的武将id（wujiangid），通用方案为空
	public string wujiangid;
	//六个位置的将魂id，空位为空
	public List<string> jianghunids = new List<string>();

	/// <summary>
	/// Record is id,name,wujiangid,jhid1,jhid2,jhid3,jhid4,jhid5,jhid6. The name holds no ',', '|'
	/// or space (JianghunyeManager.UpdateJianghunyename refuses them); an empty wujiangid is a
	/// general layout; an empty id leaves that slot free. jianghunids always has six entries,
	/// missing ones are empty.
	/// </summary>
	public Jianghunye(string info) {
		string[] ss = info.Split(',');
		id = ss[0];
		name = ss.Length > 1 ? ss[1] : string.Empty;
		wujiangid = ss.Length > 2 ? ss[2] : string.Empty;
		for (int i = 0; i < 6; i++) {
			jianghunids.Add(ss.Length > 3 + i ? ss[3 + i] : string.Empty);
		}
	}
}
