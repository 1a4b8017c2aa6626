/*
 * Shows one Suipian's name and count against a target that depends on its ur tier, and on click
 * copies it into the selection area of MyWujiangsManager.
 */
using UnityEngine;

public class WujiangSuipianManager : MonoBehaviour
{
	public UILabel suipiannameL;
	public UILabel suipiannumL;
	public Suipian suipian;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Updateshow (Suipian sp)
	{
		suipian = sp;
		suipiannameL.text = sp.name;
		// Target per tier is SSR 50, SR 40, R 30 and N 25; any other ur keeps 0, so the label
		// reads e.g. "12/0".
		int hecheng = 0;
		if (sp.ur == "SSR") {
			hecheng = 50;
			suipiannameL.color = new Color (1f, 0.56f, 0f);
		} else if (sp.ur == "SR") {
			hecheng = 40;
			suipiannameL.color = new Color (0.8f, 0f, 1f);
		} else if (sp.ur == "R") {
			hecheng = 30;
			suipiannameL.color = new Color (0f, 0.38f, 1f);
		} else if (sp.ur == "N") {
			hecheng = 25;
			suipiannameL.color = new Color (0.6f, 0.6f, 0.6f);
		}
		SGManager.ChangeColor (suipiannameL, sp.ur, false);
		suipiannumL.text = suipian.num + "/" + hecheng;
	}

	public void OnClick ()
	{
		MyWujiangsManager._instance.seletedSP = suipian;
		MyWujiangsManager._instance.selectedSPname.text = suipian.name + "碎片";
		// The selection shows neednum from the Suipian, not the tier target used in Updateshow.
		MyWujiangsManager._instance.spnum.text = suipian.num + "/" + suipian.neednum;
	}
}
