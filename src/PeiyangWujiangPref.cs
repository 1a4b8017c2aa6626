/*
 * Shows one Wujiang chosen as training material, and removes it from the current training
 * selection when clicked. UpdateShow sets the icon, level, awakening mark, rarity-colored name and
 * stars. OnClick works against MyWujiangsManager's selection state and, in the "shengji" mode,
 * rolls back the preview exp, level and gold labels.
 */
using System.Collections.Generic;
using UnityEngine;

public class PeiyangWujiangPref : MonoBehaviour {
    public UILabel lv;
    public UILabel jx;
    public UILabel wujiangname;

    public List<UISprite> star = new List<UISprite>();
    public Wujiang wj;
    MyWujiangPref mwjpf;

	void Start () {
		
	}
	
	void Update () {
		
	}

    public void UpdateShow(Wujiang wujiang, MyWujiangPref mp = null){
        // A null mp keeps the earlier reference. OnClick needs mwjpf, so at least one call must
        // pass a non-null mp.
        if(mp != null){
            mwjpf = mp;
        }
        wj = wujiang;
        GetComponent<UISprite>().spriteName = wj.GetWJIcon();
        lv.text = wujiang.level.ToString();
        if(wujiang.isJuexing > 0){
            jx.color = new Color(1f, 1f, 1f, 1f);
            jx.text = "觉";
        } else {
            jx.color = new Color(1f, 1f, 1f, 0f);
        }
        wujiangname.text = wujiang.name;
        if(wujiang.ur == "SSR"){
            wujiangname.color = new Color(1f, 0.56f, 0f);
        } else if(wujiang.ur == "SR"){
            wujiangname.color = new Color(0.8f, 0, 1f);
        } else if(wujiang.ur == "R"){
            wujiangname.color = new Color(0f, 0.38f, 1f);
        } else if(wujiang.ur == "N"){
            wujiangname.color = new Color(0.6f, 0.6f, 0.6f);
        }
        // Lights the first wujiang.star sprites and dims the rest. A star value of 0 or below dims
        // them all.
        for(int i = 0; i < star.Count; i++){
            if(i < wujiang.star){
                star[i].spriteName = "result_star";
            } else {
                star[i].spriteName = "result_star_dim";
            }
        }
    }

    public void OnClick(){
        if(wj == MyWujiangsManager._instance.selectedWJ){
            return;
        }
        if (MyWujiangsManager._instance.peiyangType == "shengji")
        {
            // The exp label holds "current/needed". This subtracts the item's exp from the current
            // part and rebuilds the needed part, so "500/800" with 120 exp becomes "380/" plus the
            // selected Wujiang's level requirement. It must run before the level line, which reads
            // the updated text.
            MyWujiangsManager._instance.peiyangexp.text = (int.Parse(MyWujiangsManager._instance.peiyangexp.text.Split('/')[0]) - wj.GetPeiyangExp()).ToString() + "/"
                + SGManager._instance.GetExpByLevel(MyWujiangsManager._instance.selectedWJ.level, MyWujiangsManager._instance.selectedWJ.name);
            MyWujiangsManager._instance.peiyanglv2.text = "Lv." 
                + MyWujiangsManager._instance.selectedWJ.WillLvupNum(int.Parse(MyWujiangsManager._instance.peiyangexp.text.Split('/')[0]));
            // Gold is returned at one quarter of the exp, using integer division, so 120 exp takes
            // 30 off the needed gold.
            MyWujiangsManager._instance.peiyangneedgold.text = (-(wj.GetPeiyangExp() / 4) + int.Parse(MyWujiangsManager._instance.peiyangneedgold.text)).ToString();
            wj.isSelect = false;
            mwjpf.selecticon.gameObject.SetActive(false);
            gameObject.SetActive(false);
        } else {
            wj.isSelect = false;
            mwjpf.selecticon.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
