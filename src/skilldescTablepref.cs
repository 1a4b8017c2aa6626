using UnityEngine;

/// <summary>
/// One line of the skill description table (MyWujiangsManager's skill detail): the description,
/// the cooldown or one level's line, NGUI colour codes included.
/// </summary>
public class skilldescTablepref : MonoBehaviour {

	public UILabel desc;

	public void UpdateShow(string s) {
		desc.text = s;
	}
}
