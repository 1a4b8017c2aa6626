/*
 * Fills one alliance-member row from a LianmengMember: level with name, zhougongxian shown out of
 * 2, and zonggongxian as text; Guanzhan is empty.
 */
using UnityEngine;

public class Gongdajudianmengyoupref : MonoBehaviour {

	public LianmengMember lianmengmember;
	public UILabel lvandname;
	public UILabel cishu;
	public UILabel gongxun;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void UpdateShow(LianmengMember lmm)
	{
		this.lianmengmember = lmm;
		this.lvandname.text = "Lv."+lmm.lv+" "+lmm.name;
		this.cishu.text = lmm.zhougongxian+"/2";
		// While the gongdaboss panel is active, the count is blanked to "-/-".
		if(LianmengManager._instance.gongdaboss.activeInHierarchy)
		{
			this.cishu.text = "-/-";
		}
		this.gongxun.text = lmm.zonggongxian+string.Empty;
	}
	public void Guanzhan()
	{
	}
}
