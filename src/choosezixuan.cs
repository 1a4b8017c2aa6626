using UnityEngine;

/// <summary>
/// One general offered by a seal item (帅印); tapping it uses the seal on this general.
/// </summary>
public class choosezixuan : MonoBehaviour {
	public UILabel wjname;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sends "item,general" the way UseYuanpo sends the item name first.
	/// </summary>
	public void OnClick(){
		SGGameManager._instance.SetAction2000("usenomapdaoju", SGGameManager._instance.currentdaoju.name + "," + wjname.text);
	}
}
