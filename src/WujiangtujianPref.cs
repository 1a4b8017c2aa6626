using UnityEngine;

/// <summary>
/// Catalogue entry; a click opens the detail panel for its hero.
/// </summary>
public class WujiangtujianPref : MonoBehaviour
{
	public Wujiang wujiang;
	public UILabel wujiangname;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void UpdateShow (Wujiang wj)
	{
		wujiang = wj;
		wujiangname.text = wj.name;
		SGManager.ChangeColor (wujiangname, wujiang.ur, false);
	}

	public void OnClick ()
	{
		// The panel is activated before it is filled so that its Awake has already set _instance.
		SGManager._instance.wujiangdescInter.SetActive (true);
		WujiangDescManager._instance.UpdateShowWujiangQingbao (wujiang);
	}
}
