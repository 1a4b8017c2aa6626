using UnityEngine;

/// <summary>
/// Shared manager of the popups; it holds the click sound that every button with ClickYinxiao plays.
/// </summary>
public class TanchuangManager : MonoBehaviour {

	public static TanchuangManager _instance;
	public AudioSource yinxiao;

	void Awake () {
		_instance = this;
	}

	void Start () {
	
	}

	void Update () {
	
	}

	public void OnclickYinxiao(){
		yinxiao.Play ();
	}
}
