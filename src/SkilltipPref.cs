using UnityEngine;

/// <summary>
/// A skill name floating over a fighter: it rises and fades for lifetime seconds and then removes
/// itself.
/// </summary>
public class SkilltipPref : MonoBehaviour {

	public UILabel label;
	public float lifetime = 1f;
	public float timer;

	void Update () {
		timer += Time.deltaTime;
		transform.position += Vector3.up * Time.deltaTime * 0.1f;
		label.alpha = 1f - timer / lifetime;
		if (timer >= lifetime) {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// type "w" is white, "y" yellow, "r" red, "g" green; anything else white.
	/// </summary>
	public virtual void PlayAnim(string t, string type){
		label.text = t;
		timer = 0f;
		label.alpha = 1f;
		if (type == "y") {
			label.color = new Color(1f, 0.8f, 0f);
		} else if (type == "r") {
			label.color = new Color(1f, 0f, 0f);
		} else if (type == "g") {
			label.color = new Color(0.01f, 1f, 0f);
		} else {
			label.color = new Color(1f, 1f, 1f);
		}
	}
}
