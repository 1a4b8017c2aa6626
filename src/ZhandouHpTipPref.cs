using UnityEngine;

/// <summary>
/// A floating number over a fighter: it rises, fades and removes itself as the skill name does.
/// </summary>
public class ZhandouHpTipPref : SkilltipPref {

	/// <summary>
	/// type "g" is a heal (green, "+n"), "c" a critical hit (red, "-n"), "y" and "z" plain texts in
	/// yellow and purple, anything else a hit (white, "-n"). Only a number gets the sign.
	/// </summary>
	public override void PlayAnim(string t, string type){
		int n;
		bool isnum = int.TryParse(t, out n);
		timer = 0f;
		label.alpha = 1f;
		if (type == "g") {
			label.text = isnum ? "+" + t : t;
			label.color = new Color(0.01f, 1f, 0f);
		} else if (type == "y") {
			label.text = t;
			label.color = new Color(1f, 0.8f, 0f);
		} else if (type == "z") {
			label.text = t;
			label.color = new Color(0.8f, 0.3f, 1f);
		} else if (type == "c") {
			label.text = isnum ? "-" + t : t;
			label.color = new Color(1f, 0f, 0f);
		} else {
			label.text = isnum ? "-" + t : t;
			label.color = new Color(1f, 1f, 1f);
		}
	}
}
