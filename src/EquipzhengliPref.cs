using UnityEngine;

public class EquipzhengliPref : MonoBehaviour {

	public UILabel lab;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void UpdateShow(string s){
		lab.text=s;
	}

	public void OnClick(){
		// The label text is passed on as the sort type.
		MyWujiangsManager._instance.UpdateEquipsByZhengliType(lab.text);
	}
}
