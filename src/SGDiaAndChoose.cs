using System.Collections.Generic;

/// <summary>
/// One line of talk on the main screen with the player's choices. Each choice is text_kind_param:
/// kind "dia" goes on to dialogue param, "over" sends oversgtask, "jiyu" sends sgtaskjiyu, "fight"
/// and "zxfight" open the deploy screen for the story battle (param fightid-maxnum[-wujiangid…],
/// the ids limiting who may go), "close" (or anything else) ends the talk.
/// </summary>
public class SGDiaAndChoose {

	public int id;
	public string name;
	public string content;
	public List<string> chooses = new List<string>();

	/// <summary>
	/// Record is id,name,content[,choice…]; with no choice a click ends the talk.
	/// </summary>
	public SGDiaAndChoose(string info){
		string[] strs = info.Split (',');
		id = int.Parse (strs [0]);
		name = strs [1];
		content = strs [2];
		for (int i = 3; i < strs.Length; i++) {
			chooses.Add (strs [i]);
		}
	}
}
