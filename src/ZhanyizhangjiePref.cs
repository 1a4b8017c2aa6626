/*
 * Shows one campaign chapter entry as its number and name. On click it records the number as
 * SGManager.piannow, swaps the campaign main panel for the inner panel, and asks SGGameManager to
 * load that chapter's stages.
 */
using UnityEngine;

public class ZhanyizhangjiePref : MonoBehaviour
{
    public int index;
    public UILabel indexl;
    public UILabel zyname;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void UpdateShow(int ind,string n)
    {
        Debug.Log(ind+"  "+n);
        this.index = ind;
        indexl.text = "第"+ind+"章";
        this.zyname.text = n+string.Empty;

    }

    public void OnClick()
    {
		// piannow is set before UpdateZhenyingkachiInfo or the stage panels read it.
		// ZhuxianGuanqiaDescManager maps it to a section title.
		SGManager._instance.piannow = index;
	    SGGameManager._instance.zhanyimain.SetActive(false);
        SGGameManager._instance.zhanyiinter.SetActive(true);
        SGGameManager._instance.UpdateZhanyiGuanqia(index,zyname.text+string.Empty);
    }
}
