using UnityEngine;

/// <summary>
/// A teammate's chat bubble over his slot in a team battle; it hides itself after showtime seconds.
/// </summary>
public class ZhandouDiaFrame : MonoBehaviour {

	public UILabel namel;
	public UILabel dial;
	public Friend friend;
	public float showtime = 3f;
	public float timer;

	void Update () {
		timer += Time.deltaTime;
		if (timer >= showtime) {
			timer = 0f;
			gameObject.SetActive(false);
		}
	}

	public void Init(Friend f){
		friend = f;
		namel.text = f.friendName;
	}

	/// <summary>
	/// Shows the line and restarts the timer, so a new line stays its full time.
	/// </summary>
	public void ShowDia(string s){
		dial.text = s;
		timer = 0f;
		gameObject.SetActive(true);
	}
}
