/*
 * Shows one chest cell: a marker while its HanshiBaozang type is "close", otherwise its contents.
 * Tapping a closed cell sends its index with choosehanshibaozang.
 */
using UnityEngine;

public class HanshibaoxiangPref : MonoBehaviour {
	public GameObject wenhao;
	public GameObject neirong;
	public UILabel neirongname;
	public UILabel neirongnum;
	public HanshiBaozang baozang;
	public string neirongstr = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void UpdateShow(HanshiBaozang bz,string nr)
	{
		this.baozang = bz;
		this.neirongstr = nr;
		// Contents are a name and a number joined by 'x'. Any other number of parts leaves the
		// previous labels unchanged.
		string[] arrs = this.neirongstr.Split('x');
		if(arrs.Length==2)
		{
			this.neirongname.text = arrs[0];
			this.neirongnum.text = arrs[1];
		}
		if(baozang.type=="close")
		{
			this.neirong.SetActive(false);
			this.wenhao.SetActive(true);
		}
		else
		{
			this.neirong.SetActive(true);
			this.wenhao.SetActive(false);
		}
	}
	public void OnClick()
	{
		if(baozang.type=="close")
		{
			SGGameManager._instance.SetAction2000("choosehanshibaozang",baozang.index+string.Empty);
		}
	}
}
