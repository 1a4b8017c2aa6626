/*
 * Shows one dispatch task. Init maps the task name to a cost, a reward label and a profession key
 * pro. It then lists four warriors from GetMax4Weipai with their GetWcd percentages and shows
 * their total. WeiPai sends the task name as a command.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeipaiPref : MonoBehaviour
{
    public Task task;
    public UILabel wpname;
    public UILabel bonus;
    public UILabel needlc;
    public UILabel wcd;
    public List<UILabel> wjs = new List<UILabel>();

    public string pro = string.Empty;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(Task t)
    {
        this.task = t;
        wpname.text = t.name;

        // A name matching none of these branches leaves the cost and reward labels and pro as they
        // were before.
        if (t.name == "骑职委派")
        {
            needlc.text = "200";
            bonus.text = "宝石x80";
            pro = "骑";
        }
        else if (t.name == "剑职委派")
        {
            needlc.text = "300";
            bonus.text = "四星精英校尉x1";
            pro = "剑";
        }
        else if (t.name == "枪职委派")
        {
            needlc.text = "100";
            bonus.text = "粮草x150";
            pro = "枪";
        }
        else if (t.name == "策职委派")
        {
            needlc.text = "300";
            bonus.text = "金币x280000";
            pro = "策";
        }
        else if (t.name == "弓职委派")
        {
            needlc.text = "300";
            bonus.text = "金魂x25";
            pro = "弓";
        }

        int allcdp = 0;
        List<Wujiang> wjss = SGManager._instance.GetMax4Weipai(pro);
        // Reads exactly four entries, so GetMax4Weipai must return at least four warriors and wjs
        // must hold four labels.
        for (int i = 0; i < 4; i++)
        {
            wjs[i].text = wjss[i].name + " " + wjss[i].GetWcd(pro) + "%";
            allcdp = allcdp + wjss[i].GetWcd(pro);
        }

        // The total is the sum of the four percentages; for example, 20, 15, 10 and 5 show "50%".
        wcd.text = allcdp + "%";
    }

    public void WeiPai()
    {
        SGGameManager._instance.SetAction2000("weipai", task.name);
    }
}
