using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The tips of the game screens (training, the map): Add queues a short tip and the tips show one
/// at a time, each for tiptime seconds.
/// </summary>
public class GameSTipManager : MonoBehaviour {

	public static GameSTipManager _intance;
	public GameObject tipg;
	public UILabel tiplabel;
	public List<string> tips = new List<string>();
	public float tiptime = 1.5f;
	protected float tiptimer = 0f;

	void Awake () {
		_intance = this;
	}

	void Start () {
	
	}

	protected virtual void Update () {
		if (tipg.activeSelf) {
			tiptimer += Time.deltaTime;
			if (tiptimer > tiptime) {
				ShowNextTip ();
			}
		}
	}

	/// <summary>
	/// An empty tip is ignored. With no tip showing, the new one shows at once.
	/// </summary>
	public void Add(string s)
	{
		if (s == null || s == string.Empty) {
			return;
		}
		Debug.Log ("tip:" + s);
		tips.Add (s);
		if (!tipg.activeSelf) {
			ShowNextTip ();
		}
	}

	protected void ShowNextTip()
	{
		tiptimer = 0f;
		if (tips.Count == 0) {
			tipg.SetActive (false);
			return;
		}
		tiplabel.text = tips [0];
		tips.RemoveAt (0);
		tipg.SetActive (true);
	}
}
