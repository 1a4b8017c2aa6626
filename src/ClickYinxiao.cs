using UnityEngine;

public class ClickYinxiao : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Plays the click sound through the shared popup manager.
	/// </summary>
	public void OnClick(){
		TanchuangManager._instance.OnclickYinxiao();
	}
}
