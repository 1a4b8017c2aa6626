using UnityEngine;

/// <summary>
/// Pending join request; Yes and No send the applicant id with the accept or refuse action.
/// </summary>
public class LianmengRequestPref : MonoBehaviour {
	public UILabel lvandname;
	public string id;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Yes(){
		SGGameManager._instance.SetAction2000("agreelianmengrequest",id);
	}
	public void No(){
		SGGameManager._instance.SetAction2000("noagreelianmengrequest",id);
	}
}
