/*
 * Runs the recruitment screens. There is a main menu, a fixed pool, timed pools, a soul pool, four
 * faction pools and a wish pool. Buttons switch from main to a sub-panel and set currenkachi,
 * which later purchase and draw requests send to SGGameManager.SetAction2000 as their parameter.
 * UpdateShow redraws whichever panel is active, so the panel has to be activated before it is
 * called. OnEnable redraws on every reopen. Server replies come back through UpdateXuyuan and
 * UpdateZhenyingkachiInfo, which parse delimited strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZhaomuManager : MonoBehaviour {
    public static ZhaomuManager _instance;
    public GameObject main;
    public GameObject bingfuInter;
    public GameObject jiangyinInter;
    public GameObject zhenyingInter;
    public GameObject xuyuanInter;
    public GameObject xuyuanbtn;

    public UILabel jiangyinName;
    public UILabel jiangyinTip1;
    public UILabel jiangyinTip2;
    public UILabel jiangyinTip3;
    public UILabel jiangyinTip4;
    /// <summary>
    /// Set only by Btn1kachiClick and Btn2kachiClick. The timed-pool branch of UpdateShow reads it
    /// for the name, tip and dates.
    /// </summary>
    public KachiInfo currentkachiinfo;

    public GameObject buyjiangyinInter;
    public GameObject buyjiangyinInter2;
    public UILabel buyjiangyinTip;
    public UILabel buyjiangyinTip2;

    /************阵营*****************/
    public UILabel zhenyingName;
    public UILabel zhenyingTip1;
    public UILabel zhenyingchoukanum;
    public UILabel zhenyingyulan;
    public UILabel zhenyingjuanname;
    public UILabel zhenyingjuannum;
    public UILabel zhenyingbaodinum;
    public UILabel putongbaodinum;
    public UnityEngine.GameObject putongbaodig;
    /******************************/
    public UILabel xuyuan1;
    public UILabel xuyuan2;
    public UnityEngine.GameObject xuyuanchange1;
    public UnityEngine.GameObject xuyuanchange2;

    public UnityEngine.GameObject xuyuanover1;
    public UnityEngine.GameObject xuyuanover2;
    public UILabel xuyuanquan;
    public UILabel shengyushijian;
    /*************/
    public List<UILabel> mainxianshikachinames = new List<UILabel>();
    public List<GameObject> kachiGs = new List<GameObject>();
    /// <summary>
    /// Pool key: "normal", "fanhun", "xuyuan", a timed pool's name, or a faction character. It is
    /// sent as the parameter of draw requests.
    /// </summary>
    public string currenkachi = string.Empty;
    /// <summary>
    /// Either 1 or 10. OpenBuyJiangyinInter and Buyjiangyinzhaohuan switch between single-draw and
    /// ten-draw text and actions on this value.
    /// </summary>
    public int zhaohuannum = 1;

    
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

    void OnEnable()
    {
        UpdateShow();
    }

    public void OpenXuyuan(string info)
    {
        main.SetActive(false);
        xuyuanInter.SetActive(true);
        currenkachi = "xuyuan";
        UpdateXuyuan(info);
    }

    public void GetXuyuanzhaomu()
    {
        SGGameManager._instance.SetAction2000("getxuyuanzhaomu", string.Empty);
    }

    /// <summary>
    /// info is "first_second" wish names. Both names are always shown. Each slot's change button is
    /// enabled only while its matching item count is above zero; otherwise the slot shows as
    /// finished.
    /// </summary>
    public void UpdateXuyuan(string info)
    {
        shengyushijian.text = "剩余时间:" + SGManager._instance.GetDaojuNumByName("许愿时间") + "天";
        // There must be an underscore, or ss[1] throws.
        string[] ss = info.Split(new char[] { '_' });
        if (SGManager._instance.GetDaojuNumByName("许愿一") > 0)
        {
            xuyuan1.text = ss[0];
            xuyuanchange1.SetActive(true);
            xuyuanover1.SetActive(false);
        }
        else
        {
            xuyuan1.text = ss[0];
            xuyuanchange1.SetActive(false);
            xuyuanover1.SetActive(true);
        }

        if (SGManager._instance.GetDaojuNumByName("许愿二") > 0)
        {
            xuyuan2.text = ss[1];
            xuyuanchange2.SetActive(true);
            xuyuanover2.SetActive(false);
        }
        else
        {
            xuyuan2.text = ss[1]; 
            xuyuanchange2.SetActive(false);
            xuyuanover2.SetActive(true);
        }
    }

    /// <summary>
    /// The same offer is shown on one of two panels, depending on which recruitment panel is open.
    /// </summary>
    public void OpenBuyJiangyinInter()
    {
        if (jiangyinInter.activeInHierarchy)
        {
            buyjiangyinInter.SetActive(true);
            if (zhaohuannum == 10)
            {
                // A ten-draw costs 88 per missing item. With 3 items owned, the text shows 88*10 -
                // 3*88 = 616.
                buyjiangyinTip.text = "您的将印不足支持这次招募，是否使用[ff0000]" + (88 * 10 - SGManager._instance.userziyuan.jiangyin * 88) + "[-]宝石购买不足的将印？";
            }
            else
            {
                buyjiangyinTip.text = "您的将印不足支持这次招募，是否使用[ff0000]88[-]宝石购买不足的将印？";
            }
            
        }
        else
        {
            buyjiangyinInter2.SetActive(true);
            if (zhaohuannum == 10)
            {
                buyjiangyinTip2.text = string.Empty + (88 * 10 - SGManager._instance.userziyuan.jiangyin * 88);
            }
            else
            {
                buyjiangyinTip2.text = "88";
            }
        }
    }

    /// <summary>
    /// Closes whichever buy panel OpenBuyJiangyinInter opened, using the same panel test.
    /// </summary>
    public void CloseBuyjiangyinInter()
    {
        if (jiangyinInter.activeInHierarchy)
        {
            buyjiangyinInter.SetActive(false);
        }
        else
        {
            buyjiangyinInter2.SetActive(false);
        }
    }

    public void Buyjiangyinzhaohuan()
    {
        if (zhaohuannum == 10)
        {
            SGGameManager._instance.SetAction2000("usejiangyin10", currenkachi);
        }
        else
        {
            SGGameManager._instance.SetAction2000("usejiangyin", currenkachi);
        }
    }

    /// <summary>
    /// Moves slot 1 to the next name in a fixed ring. The name in slot 2 is skipped so the two
    /// slots never match, and the choice is sent to the server.
    /// </summary>
    public void ChangeXuyuan1()
    {
        string temp = "诸葛亮,徐庶,赵云,庞统,孙策,孙坚,王越,童渊";
        string[] names = temp.Split(new char[] { ',' });
        List<string> nn = new List<string>();
        foreach (string name in names)
        {
            nn.Add(name);
        }

        // Once slot 2's name is removed, the ring wraps past it. If slot 2 holds the last name,
        // the last entry of the shortened list wraps back to the first.
        nn.Remove(xuyuan2.text);

        // If the current text is not in the ring, the loop finds no match and the text stays as it
        // is.
        for (int i = 0; i < nn.Count; i++)
        {
            if (xuyuan1.text == nn[i])
            {
                if (i == nn.Count - 1)
                {
                    xuyuan1.text = nn[0];
                }
                else
                {
                    xuyuan1.text = nn[i + 1];
                }
                
                break;
            }
        }
        // An empty slot starts at the first ring name. Slot 2 starts at the second.
        if (xuyuan1.text == string.Empty)
        {
            xuyuan1.text = "诸葛亮";
        }
        SGGameManager._instance.SetAction2000("changexuyuan", "1," + xuyuan1.text);
    }

    /// <summary>
    /// Mirror of ChangeXuyuan1 for slot 2. Slot 1's name is excluded.
    /// </summary>
    public void ChangeXuyuan2()
    {
        string temp = "诸葛亮,徐庶,赵云,庞统,孙策,孙坚,王越,童渊";
        string[] names = temp.Split(new char[] { ',' });
        List<string> nn = new List<string>();
        foreach (string name in names)
        {
            nn.Add(name);
        }

        nn.Remove(xuyuan1.text);

        for (int i = 0; i < nn.Count; i++)
        {
            if (xuyuan2.text == nn[i])
            {
                if (i == nn.Count - 1)
                {
                    xuyuan2.text = nn[0];
                }
                else
                {
                    xuyuan2.text = nn[i + 1];
                }
                
                break;
            }
        }

        if (xuyuan2.text == string.Empty)
        {
            xuyuan2.text = "徐庶";
        }
        SGGameManager._instance.SetAction2000("changexuyuan", "2," + xuyuan2.text);
    }

    public void OnClickXuyuanzhaomu()
    {
        SGGameManager._instance.SetAction2000("getxuyuanzhaomu", string.Empty);
    }

    public void OnClickWei()
    {
        SGGameManager._instance.SetAction2000("getzhenyingkachiinfo", "魏");
    }

    public void OnClickShu()
    {
        SGGameManager._instance.SetAction2000("getzhenyingkachiinfo", "蜀");
    }

    public void OnClickWu()
    {
        SGGameManager._instance.SetAction2000("getzhenyingkachiinfo", "吴");
    }

    public void OnClickQun()
    {
        SGGameManager._instance.SetAction2000("getzhenyingkachiinfo", "群");
    }

    /// <summary>
    /// Sends the single-draw request for the pool in currenkachi. UseZhenyingJiangyin10 sends the
    /// ten-draw one.
    /// </summary>
    public void UseZhenyingJiangyin()
    {
        SGGameManager._instance.SetAction2000("usejiangyin", currenkachi);
    }

    public void UseZhenyingJiangyin10()
    {
        SGGameManager._instance.SetAction2000("usejiangyin10", currenkachi);
    }

    /// <summary>
    /// info is a comma list of faction, tip and preview text, as in the sample above. The faction
    /// character becomes currenkachi, which draw requests and the counters use.
    /// </summary>
    public void UpdateZhenyingkachiInfo(string info)
    {
        //魏,韩馥魏行招募择天命，沉迷日月,概率UP卡池：【许褚】【典韦】
        main.SetActive(false);
        zhenyingInter.SetActive(true);
        string[] ss = info.Split(new char[] { ',' });
        zhenyingName.text = ss[0];
        zhenyingTip1.text = ss[1];
        zhenyingyulan.text = ss[2];

        // temp is the text length without dots.
        int temp = ss[2].Replace(".", string.Empty).Length;
        // Each dot counts as half a character. For 25 characters with 2 dots, temp is 23 and size
        // is 24.
        int size = (ss[2].Length - temp) / 2 + temp;
        // This is size divided by 12, rounded up. It gives 24/12+1 = 3, trimmed to 2 because 24
        // divides evenly, so the height is 40. An empty preview gives 0.
        int size7 = size / 12 + 1;
        if (size % 12 == 0)
        {
            size7 -= 1;
        }
        zhenyingyulan.height = size7 * 20;

        currenkachi = zhenyingName.text;
        UpdateZhenyingJangyinBaodi();
    }

    /// <summary>
    /// The counters are filled only when currenkachi is one of the four faction characters. Other
    /// pool keys leave the labels untouched.
    /// </summary>
    public void UpdateZhenyingJangyinBaodi()
    {
        if (currenkachi == "魏" || currenkachi == "蜀" || currenkachi == "吴" || currenkachi == "群")
        {
            zhenyingjuanname.text = "将印*" + currenkachi;
            zhenyingjuannum.text = SGManager._instance.GetDaojuNumByName("将印*" + currenkachi) + string.Empty;
            zhenyingbaodinum.text = SGManager._instance.GetDaojuNumByName(currenkachi + "将印招募累计") + "/90";
        }
    }

    public void OnClickBingfuzhaomu()
    {
        main.SetActive(false);
        bingfuInter.SetActive(true);
    }

    public void OnClickJiangyinZhaomu()
    {
        main.SetActive(false);
        jiangyinInter.SetActive(true);
        currenkachi = "normal";
        UpdateShow();
    }

    /// <summary>
    /// kachiinfo must have at least one entry, and Btn2kachiClick needs two, or the index throws.
    /// </summary>
    public void Btn1kachiClick()
    {
        main.SetActive(false);
        jiangyinInter.SetActive(true);
        currenkachi = SGManager._instance.kachiinfo[0].name;
        currentkachiinfo = SGManager._instance.kachiinfo[0];
        UpdateShow();
    }

    public void Btn2kachiClick()
    {
        main.SetActive(false);
        jiangyinInter.SetActive(true);
        currenkachi = SGManager._instance.kachiinfo[1].name;
        currentkachiinfo = SGManager._instance.kachiinfo[1];
        UpdateShow();
    }

    public void OnClickJiangyinFanhun()
    {
        main.SetActive(false);
        jiangyinInter.SetActive(true);
        currenkachi = "fanhun";
        UpdateShow();
    }

    /// <summary>
    /// Only the first active panel in the order main, pool, wish is redrawn. The bingfu and faction
    /// panels are not handled here.
    /// </summary>
    public void UpdateShow()
    {
        List<KachiInfo> kk = SGManager._instance.kachiinfo;
        // The wish button is shown only while the wish-time item count is positive.
        if (main.activeInHierarchy)
        {
            if (SGManager._instance.GetDaojuNumByName("许愿时间") > 0)
            {
                xuyuanbtn.SetActive(true);
            }
            else
            {
                xuyuanbtn.SetActive(false);
            }

            // With no pools, both slots hide. With one pool, slot 1 hides. Otherwise each slot
            // shows only while its pool's IsInTime is true.
            for (int i = 0; i < kachiGs.Count; i++)
            {
                if (kk.Count == 0)
                {
                    kachiGs[0].SetActive(false);
                    kachiGs[1].SetActive(false);
                    break;
                }
                else if (kk.Count == 1 && i == 1)
                {
                    kachiGs[i].SetActive(false); 
                    break;
                }
                else
                {
                    if (kk[i].IsInTime())
                    {
                        kachiGs[i].SetActive(true);
                        mainxianshikachinames[i].text = kk[i].name;
                    }
                    else
                    {
                        kachiGs[i].SetActive(false);
                    } 
                }


            }

            // A second pass over the pools themselves applies the same IsInTime rule to each slot
            // that has a pool.
            for (int i = 0; i < kk.Count; i++)
            {
                if (kk[i].IsInTime())
                {
                    kachiGs[i].SetActive(true);
                    mainxianshikachinames[i].text = kk[i].name;
                }
                else
                {
                    kachiGs[i].SetActive(false);
                } 
            }
            
        }
        else if (jiangyinInter.activeInHierarchy)
        {
            // The fixed pool and the timed pools show the same odds text and the same shared
            // counter of total draws out of 90. The soul pool hides that counter.
            if (currenkachi == "normal")
            {
                jiangyinName.text = "将印招募";
                jiangyinTip1.text = "此卡池第一次十连将必定获得SSR将领";
                jiangyinTip2.text = string.Empty;
                jiangyinTip3.text = string.Empty;
                jiangyinTip4.text = "SSR卡出现概率为2%\nSR卡出现概率为10%\nR卡出现概率为88%\n十连至少出一张SR卡，每五十抽为一个周期，有且只有一张SSR（新手福利除外）。";

                putongbaodig.SetActive(true);
                putongbaodinum.gameObject.SetActive(true);
                putongbaodinum.text = SGManager._instance.GetDaojuNumByName("将印招募累计") + "/90";
            }
            else if (currenkachi == "fanhun")
            {
                jiangyinName.text = "将印返魂";
                jiangyinTip1.text = "使用将印的力量获取将魂";
                jiangyinTip2.text = string.Empty;
                jiangyinTip3.text = string.Empty;
                jiangyinTip4.text = "原魂x50出现几率为2%\n金魂x50出现几率为8%\n残魂x50出现几率为30%\n残魂x5出现几率为59.5%\n王魂x50出现几率为0.5%";
                putongbaodig.SetActive(false);
                putongbaodinum.gameObject.SetActive(false);
            }
            else
            {
                // This branch runs for any other currenkachi, so currentkachiinfo has to have been
                // set by Btn1kachiClick or Btn2kachiClick first.
                DateTime ss = currentkachiinfo.starttime;
                DateTime ee = currentkachiinfo.endtime;

                jiangyinName.text = currentkachiinfo.name;
                jiangyinTip1.text = currentkachiinfo.tip;

                jiangyinTip2.text = "卡池开启日期:" + ss.Year + "年" + ss.Month + "月" + ss.Day + "日-" + ee.Year + "年" + ee.Month + "月" + ee.Day + "日";
                jiangyinTip3.text = string.Empty; 

                jiangyinTip4.text = "SSR卡出现概率为2%\nSR卡出现概率为10%\nR卡出现概率为88%\n十连至少出一张SR卡，每五十抽为一个周期，有且只有一张SSR（新手福利除外）。";

                putongbaodig.SetActive(true);
                putongbaodinum.gameObject.SetActive(true);
                putongbaodinum.text = SGManager._instance.GetDaojuNumByName("将印招募累计") + "/90";
            }
        }
        else if (xuyuanInter.activeInHierarchy)
        {
            // The wish panel is rebuilt from the two stored wish names, joined in the same "a_b"
            // form that UpdateXuyuan splits.
            UpdateXuyuan(SGManager._instance.userziyuan.xuyuan1 + "_" + SGManager._instance.userziyuan.xuyuan2);
        }
    }
}
