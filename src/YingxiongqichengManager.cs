/*
 * Fills a panel of level-tier reward tasks. Init receives the days left, an unlock flag and two
 * '_'-separated text lists. It then dims the tier buttons beyond the player's level and opens tier
 * 1. UpdateShow, which the tier buttons also call, rebuilds the task grid from SGManager's
 * achievements whose ids fall in that tier's block of ten. It then counts the finished ones and
 * shows the tier's two texts. Init must run before UpdateShow, because UpdateShow indexes the
 * lists Init fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class YingxiongqichengManager : MonoBehaviour
{
    public static YingxiongqichengManager _instance;
    public GameObject baozangyulan;
    public GameObject taskgrid;
    public GameObject taskpref;

    public UILabel shengyutime;
    public UILabel jindu;
    public UILabel bzlv;
    public UILabel bzlv2;
    public UILabel lingquorno;
    public List<GameObject> lvbtns = new List<GameObject>();

    public GameObject yingxiongbaozangjiesuo;
    public GameObject openyingxiongbaozang;
    /// <summary>
    /// The tier last shown by UpdateShow.
    /// </summary>
    public int currentIndex = 1;

    public UILabel chengzhangbaozang;
    public UILabel yingxiongbaozang;
    public bool isyingxiongopen;
    public List<string> czbzs = new List<string>();
    public List<string> yxbzs = new List<string>();
    // Use this for initialization
    void Awake()
    {
        _instance = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int day, int isyingxiong, string czbzinfo, string yxbzinfo)
    {
        shengyutime.text = "剩余时间:" + day + "天";
        // Only a value of exactly 1 counts as unlocked, and it hides both unlock-related objects.
        if (isyingxiong == 1)
        {
            isyingxiongopen = true;
            yingxiongbaozangjiesuo.SetActive(false);
            openyingxiongbaozang.SetActive(false);
        }
        else
        {
            isyingxiongopen = false;
            yingxiongbaozangjiesuo.SetActive(true);
            openyingxiongbaozang.SetActive(true);
        }

        czbzs.Clear();
        yxbzs.Clear();
        // Segment k-1 of each list is shown for tier k, so each string needs at least as many '_'
        // segments as the highest tier opened: up to 8 for the buttons here.
        string[] czsplits = czbzinfo.Split('_');
        foreach (string czbz in czsplits)
        {
            czbzs.Add(czbz);
        }
        string[] yxsplits = yxbzinfo.Split('_');
        foreach (string yxbz in yxsplits)
        {
            yxbzs.Add(yxbz);
        }

        // Integer division truncates toward zero. Level 23 gives 18 / 5 = 3, so buttons 0 to 2 are
        // opaque and the rest are half transparent. Levels below 15 give 1 or less and are raised
        // to 1, so the first button is always opaque.
        int ownlv = (SGManager._instance.userziyuan.lv - 5) / 5;
        if (ownlv < 1)
        {
            ownlv = 1;
        }
        // Assumes lvbtns holds at least eight entries.
        for (int i = 0; i < 8; i++)
        {
            if (i < ownlv)
            {
                lvbtns[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                lvbtns[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 0.5f);
            }
        }

        UpdateShow(1);
    }

    public void UpdateShow(int ci)
    {
        // Children are removed from the last index down so that the indexes still to be visited
        // stay valid.
        for (int i = taskgrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(taskgrid.transform.GetChild(i).gameObject);
        }

        List<Achieve> achieves = new List<Achieve>();
        foreach (Achieve achieve in SGManager._instance.achieves)
        {
            // Tier ci owns ids from 10000 + 10·ci up to but not including 10010 + 10·ci, so tier 2
            // takes ids 10020 to 10029.
            if (achieve.id >= 10000 + ci * 10 && achieve.id < 10010 + ci * 10)
            {
                achieves.Add(achieve);
            }
        }

        int overnum = 0;
        foreach (Achieve achieve in achieves)
        {
            // Statuses "2" and "3" both count toward progress.
            if (achieve.status == "2" || achieve.status == "3")
            {
                overnum++;
            }
            GameObject go = NGUITools.AddChild(taskgrid, taskpref);
            go.GetComponent<TaskYingxiongPref>().Init(achieve);
            go.GetComponent<TaskYingxiongPref>().UpdateShow();
        }
        taskgrid.GetComponent<UIGrid>().repositionNow = true;

        currentIndex = ci;

        jindu.text = overnum + "/" + achieves.Count;

        // Uses the same ci × 5 + 5 rule as YingxiongBtn's unlock message, so tier 3 is level 20.
        // Tier 1 is the exception and is shown as level 1.
        int targetlv = ci * 5 + 5;
        if(ci == 1)
        {
            targetlv = 1;
        }
        bzlv.text = "lv." + targetlv + "挑战完成进度";
        bzlv2.text = "lv." + targetlv + "成长宝藏";
        // A tier with no matching achievements shows 0/0 and takes the first label, because 0 >=
        // 0.
        if(overnum >= achieves.Count)
        {
            lingquorno.text = "已领取";
        }
        else
        {
            lingquorno.text = "未领取";
        }
        chengzhangbaozang.text = czbzs[ci - 1];
        yingxiongbaozang.text = yxbzs[ci - 1];

    }

    public void OpenYulan()
    {
        baozangyulan.SetActive(true);
    }

    public void CloseYulan()
    {
        baozangyulan.SetActive(false);
    }

    public void BuyYingxiongbaozang()
    {
        SGGameManager._instance.SetAction2000("buyyingxiongbaozang", string.Empty);
    }
}
