using UnityEngine;

public class ChuzhengTextShow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Refreshes the shared value through SGGameManager each time this text is shown.
    /// </summary>
    void OnEnable() {
        SGGameManager._instance.UpdateGLD();
    }
}
