/*
 * Opens a chapter's stage-description panel when the chapter button is clicked. It does nothing
 * while the other description panel is showing, reads the chapter number from the object's name,
 * and then fills either the main-line panel or the generic panel, depending on
 * SGManager.zhandoutype.
 */
using UnityEngine;

public class ZhangjieClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnClick()
	{
		// This guard only checks guanqiaDesc, so a second click while that panel is open is
		// ignored.
		if(SGManager._instance.guanqiaDesc.activeInHierarchy)
		{
			return;
		}

		// The GameObject's name must be a plain integer, or int.Parse throws. zhangjienow has to
		// be set before UpdateShow runs, because ZhuxianGuanqiaDescManager reads it to build the
		// chapter label and its array indexes.
		SGManager._instance.zhangjienow = int.Parse(name);
		if(SGManager._instance.zhandoutype == "zhuxian")
		{
			SGManager._instance.zhuxianguanqiadesc.SetActive(true);
			ZhuxianGuanqiaDescManager._instance.UpdateShow(SGManager._instance.GetCurrentZhuxianInfo());
			// The chapter name is copied from the UILabel on this button's second child, so the
			// prefab's child order matters.
			ZhuxianGuanqiaDescManager._instance.zhangjiename.text = transform.GetChild(1).GetComponent<UILabel>().text;
		}
		else
		{
			SGManager._instance.guanqiaDesc.SetActive(true);
			GuanqiaDescManager._instance.UpdateShow(SGManager._instance.GetCurrentGuanqiaInfo());
		}
	}
}
