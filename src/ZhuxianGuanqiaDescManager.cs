/*
 * Fills the main-line stage description panel. ZhangjieClick sets SGManager.zhangjienow and
 * piannow, then calls UpdateShow with a comma list. UpdateShow fills the level requirement, two
 * challenge entries, reward labels, section title, chapter numeral, treasure count and star
 * rating. The treasure count and star rating both use the 1-based chapter number minus one as an
 * index. Chuzheng and Back hand off to SGManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZhuxianGuanqiaDescManager : MonoBehaviour {

    public static ZhuxianGuanqiaDescManager _instance;

    public UILabel pianL;

    public UILabel zhangjiename;
    public UILabel zhangjieIndex;

    public List<UILabel> chanchus;

    public UILabel needlv;
    public UILabel needliangcao;
    public TiaozhanPrefManager tiaozhan1;
    public TiaozhanPrefManager tiaozhan2;
    public UISprite pingjistar1;
    public UISprite pingjistar2;
    public UISprite pingjistar3;

    public UILabel baozangnum;
    public GameObject yincangbaozang;

	// Use this for initialization
    void Awake()
    {
        _instance = this;
    }

	void Start () {

        

	}

	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// The two challenge marks form a bit pair: only the first gives 1, only the second gives 2,
    /// both give 3, and neither gives 0.
    /// </summary>
    public int GetTiaozhanNum()
    {
        int num = 0;
        Debug.Log(tiaozhan1.mark.activeSelf);
        Debug.Log(tiaozhan2.mark.activeSelf);
        if (tiaozhan1.mark.activeSelf && tiaozhan2.mark.activeSelf)
        {
            num = 3;
        }
        else if(tiaozhan1.mark.activeSelf && !tiaozhan2.mark.activeSelf)
        {
            num = 1;
        }
        else if(!tiaozhan1.mark.activeSelf && tiaozhan2.mark.activeSelf)
        {
            num = 2;
        }
        return num;
    }

    /// <summary>
    /// Lights the first num of the three stars. Values outside 0..3 leave the sprites as they were.
    /// </summary>
    public void ShowStar(int num)
    {

        if (num == 0)
        {
            pingjistar1.spriteName = "气灰改";
            pingjistar2.spriteName = "气灰改";
            pingjistar3.spriteName = "气灰改";
        }
        else if (num == 1)
        {
            pingjistar1.spriteName = "气黄改";
            pingjistar2.spriteName = "气灰改";
            pingjistar3.spriteName = "气灰改";
        }
        else if (num == 2)
        {
            pingjistar1.spriteName = "气黄改";
            pingjistar2.spriteName = "气黄改";
            pingjistar3.spriteName = "气灰改";
        }
        else if (num == 3)
        {
            pingjistar1.spriteName = "气黄改";
            pingjistar2.spriteName = "气黄改";
            pingjistar3.spriteName = "气黄改";
        }
    }

    /// <summary>
    /// Returns the numeral text for 1 to 12, or an empty string for any other value. The chapter
    /// label then reads with nothing between its two characters.
    /// </summary>
    public string GetSTr(int n)
    {
        string temp = string.Empty;
        if(n == 1)
        {
            temp = "一";
        }
        else if (n == 2)
        {
            temp = "二";
        }
        else if (n == 3)
        {
            temp = "三";
        }
        else if (n == 4)
        {
            temp = "四";
        }
        else if (n == 5)
        {
            temp = "五";
        }
        else if (n == 6)
        {
            temp = "六";
        }
        else if (n == 7)
        {
            temp = "七";
        }
        else if (n == 8)
        {
            temp = "八";
        }
        else if (n == 9)
        {
            temp = "九";
        }
        else if (n == 10)
        {
            temp = "十";
        }
        else if (n == 11)
        {
            temp = "十一";
        }
        else if (n == 12)
        {
            temp = "十二";
        }

        return temp;
    }


    /// <summary>
    /// The hidden-treasure row is hidden when SGGameManager.nandu reads "英雄".
    /// </summary>
    public void UpdateShow(string info)
    {
        if (SGGameManager._instance.nandu.text == "英雄")
        {
            this.yincangbaozang.SetActive(false);
        }
        else
        {
            this.yincangbaozang.SetActive(true);
        }


        Debug.Log(info);
        // The layout is needlv, challenge1, challenge2, then rewards. A list like "5,a,b,x,y"
        // fills two reward labels and clears the rest.
        string[] ss = info.Split(new char[]{','});
        // An empty level field is shown as "0".
        needlv.text = ss[0] == string.Empty ? "0" : ss[0];
        tiaozhan1.Init(ss[1]);
        tiaozhan2.Init(ss[2]);
        for (int i = 0; i < chanchus.Count; i++)
        {
            if (i < ss.Length - 3)
            {
                chanchus[i].text = ss[i + 3];
            }
            else
            {
                chanchus[i].text = string.Empty;
            }
        }
        Userziyuan userziyuan = SGManager._instance.userziyuan;


        // A piannow outside 1..5 leaves the previous section title in place.
        if(SGManager._instance.piannow == 1)
        {
            this.pianL.text = "黄巾篇";
        }
        else if (SGManager._instance.piannow == 2)
        {
            this.pianL.text = "董卓篇";
        }
        else if (SGManager._instance.piannow == 3)
        {
            this.pianL.text = "群雄篇";
        }
        else if (SGManager._instance.piannow == 4)
        {
            this.pianL.text = "荆州篇";
        }
        else if (SGManager._instance.piannow == 5)
        {
            this.pianL.text = "荆南篇";
        }

        zhangjieIndex.text = "第" + GetSTr(SGManager._instance.zhangjienow) + "章";
        needliangcao.text = "20";

        ZhuxianPian temp = SGManager._instance.GetZhuxianPian(SGManager._instance.piannow, SGGameManager._instance.nandu.text);

        // zhangjienow is 1-based, so chapter 1 reads baozangs[0]. A chapter beyond the array
        // throws.
        baozangnum.text = temp.baozangs[SGManager._instance.zhangjienow - 1] + "/1";

        int star = SGGameManager._instance.GetSTarnumByZhangjie(SGManager._instance.zhangjienow - 1);
        ShowStar(star);
    }

    public void Chuzheng()
    {
        SGManager._instance.ZhuxianChuzhan();
    }

    public void Back()
    {
        SGManager._instance.zhuxianguanqiadesc.SetActive(false);
    }
}
