using UnityEngine;

/// <summary>
/// Has no behaviour; the enable handler does nothing.
/// </summary>
public class ZhaomutextShow : MonoBehaviour {
    

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
    }
}
