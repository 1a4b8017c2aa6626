/*
 * Animates and fills one recruitment result card. Init stores the Wujiang and its special flag,
 * and UpdateShow fills the rarity, name, frame color, star row or shard/skill-point text, then
 * starts the fade-in. Update fades the card in and, when Move is called, slides it toward a
 * target. The fade clears SGGameManager.isUping when it ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZhaomuPrefManager : MonoBehaviour {
    public List<UISprite> star = new List<UISprite>(); 
    public UILabel ur;
    public UILabel wujiangname;
    public UILabel sp;
    public GameObject starG;
    public Wujiang wj;
    public UIWidget al;
    public bool isUp;

    public bool ismove = false;
    public GameObject target;
    /*************************動畫相關********************************/
    public bool isover = false;
    public bool issp = false;
	// Use this for initialization
	void Start () {
        // The card starts invisible so the fade-in begins from alpha 0.
        al.alpha = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (isUp)
        {
            // Alpha rises at 3 per second, so the fade lasts about a third of a second before it
            // snaps to 1.
            al.alpha += Time.deltaTime * 3;
            if (1 - al.alpha <= 0.02f)
            {
                al.alpha = 1;
                isUp = false;
                isover = true;
                SGGameManager._instance.isUping = false;
            }
        }

        if (ismove)
        {

            // The card moves at 1 world unit per second along the normalized direction. Within
            // 0.02 it snaps to the target and stops.
            Vector3 v = (target.transform.position - transform.position).normalized;

            transform.position += v * Time.deltaTime;

            if ((transform.position - target.transform.position).magnitude < 0.02f)
            {
                transform.position = target.transform.position;
                ismove = false;
            }
        }
	}
    public void Move(GameObject t)
    {
        target = t;
        ismove = true;
    }
    public void Init(Wujiang wujiang)
    {
        wj = wujiang;
        // islocked equal to 1 marks the card as special. UpdateShow then hides the stars and shows
        // the sp label.
        issp = wj.islocked == 1 ? true : false;
        Debug.Log(wj.name+"|"+issp);
    }
    public void UpdateShow()
    {

        // The five soul reward names have no rarity label. Later they also hide both the stars and
        // the sp label.
        if(wj.name == "金魂x50" || wj.name == "王魂x50" || wj.name == "原魂x50" || wj.name == "残魂x5" || wj.name == "残魂x50")
        {
            ur.gameObject.SetActive(false);
        }
        else
        {
            ur.gameObject.SetActive(true);
        }

        // temp is the same Wujiang. For "残魂x50" it sets ur to "SR" after ur.text has already taken
        // the original value.
        Wujiang temp = wj;
        ur.text = wj.ur;
        wujiangname.text = temp.name;
        if(wj.name == "残魂x50" )
        {
            temp.ur = "SR";
        }
        // The frame color is chosen by rarity. Rarities not listed keep the sprite's current
        // color.
        SGManager.ChangeColor(this.ur, temp.ur, true);
        if (temp.ur == "SSR")
        {
            GetComponent<UISprite>().color = new Color(1f, 0.56f, 0f);
        }
        else if (temp.ur == "SP")
        {
            GetComponent<UISprite>().color = new Color(1f, 0f, 0f);
        }
        else if (temp.ur == "SR")
        {
            GetComponent<UISprite>().color = new Color((204f) / 255f, 0f / 255f, 1f);
        }
        else if (temp.ur == "R")
        {
            GetComponent<UISprite>().color = new Color(0.01f, 0.38f, 1f);
        }
        else if (temp.ur == "N")
        {
            GetComponent<UISprite>().color = new Color(0.6f, 0.6f, 0.6f);
        }
        if (issp)
        {
            starG.SetActive(false);
            sp.gameObject.SetActive(true);
        }
        else
        {
            starG.SetActive(true);
            sp.gameObject.SetActive(false);
        }

        if (wj.name == "金魂x50" || wj.name == "王魂x50" || wj.name == "原魂x50" || wj.name == "残魂x5" || wj.name == "残魂x50")
        {
            starG.SetActive(false);
            sp.gameObject.SetActive(false);
            SGManager.ChangeColor(this.wujiangname, temp.ur, false);
        }
        else
        {
            // Cards with pro "技" show a skill point for R and SR. Other cards show shards, where
            // the "技" check does not set any text for SSR.
            if (wj.pro == "技")
            {
                if (wj.ur == "R")
                {
                    sp.text = "技能点x1";
                }
                else if (wj.ur == "SR")
                {
                    sp.text = "技能点x1";
                }
            }
            else
            {
                if (wj.ur == "R")
                {
                    // Shards rise with stars. An R at 3 stars gives (3-2)*5+5 = 10, an SR at 3
                    // gives 30, and an SSR at 3 gives 75.
                    sp.text = "碎片x" + (((wj.star - 2) * 5) + 5);
                }
                else if (wj.ur == "SR")
                {
                    sp.text = "碎片x" + (((wj.star - 2) * 10) + 20);
                }
                else if (wj.ur == "SSR")
                {
                    sp.text = "碎片x" + (((wj.star - 2) * 25) + 50);
                }
            }

            SGManager.ChangeColor(this.sp, temp.ur, false);
            // The first temp.star sprites are lit and the rest are dimmed. A star value above the
            // list size lights all of them.
            for (int i = 0; i < star.Count; i++)
            {
                if (i < temp.star)
                {
                    star[i].spriteName = "result_star";
                }
                else
                {
                    star[i].spriteName = "result_star_dim";
                }
            }
        }
        // The fade-in starts only after every field is filled.
        isUp = true;
    }
}
