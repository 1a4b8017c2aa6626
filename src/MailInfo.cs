using System.Collections.Generic;

/// <summary>
/// One mail. items are the attached rewards, each "type,count,kind[,jianghun]" as OpenMail reads
/// them; shengyutime is the remaining time in minutes.
/// </summary>
public class MailInfo {

	public string id;
	public string name;
	public string desc;
	public List<string> items = new List<string>();
	public int shengyutime;

	/// <summary>
	/// Record is id+name+desc+items+shengyutime, the fields joined by '+' as SengBuildMail joins a
	/// new mail, the items joined by '&amp;' as the battle rewards are; an empty items field is no
	/// item.
	/// </summary>
	public MailInfo(string info){
		string[] strs = info.Split ('+');
		id = strs [0];
		name = strs [1];
		desc = strs [2];
		if (strs [3] != string.Empty) {
			foreach (string s in strs[3].Split('&')) {
				items.Add (s);
			}
		}
		shengyutime = int.Parse (strs [4]);
	}
}
