/*
 * Drives the main-screen menus of SGGameManager: the shop tabs, the mailbox and mail composer, the
 * ranking boards, the team and arena entry, the dianjiang draw and the back navigation of the
 * expedition, campaign and recruit screens. The handlers read player state from
 * SGManager._instance, such as userziyuan, tasks, achieves and mails. Server requests go out as a
 * command name and a payload string through SetAction2000. Lists are rebuilt the same way each
 * time: destroy the grid's children, add one prefab per entry, then set repositionNow on its
 * UIGrid. Some fields carry state from one call to the next: shoptype is set by the tab handlers
 * and read by UpdateShowShop, currenMail is set by OpenMail and used by MailGet, and the ranking
 * requests share one rate-limit counter on FriendsManager.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SGGameManager : MonoBehaviour
{
    public void OverSGTask()
    {
    }
    /// <summary>
    /// Resumes a battle after the player picks an option: the choice panel is hidden and parsing is
    /// switched off before p1 is handed to GetActionList with true.
    /// </summary>
    public void Zhanyishijianzhandouchoose(string p1)
    {
        ZhandouManager._instance.zhandouchoosebg.SetActive(false);
        ZhandouManager._instance.isParsing = false;
        Debug.Log("d4");
        ZhandouManager._instance.GetActionList(p1, true);
        // Set only after GetActionList has taken the choice, so execution is re-enabled with the
        // new action list in place.
        ZhandouManager._instance.isCanExcute = true;
    }

    public void Dianjiang()
    {
        // Every entry point in this file that checks IsFriendInterActive does nothing while a
        // friend interaction is under way.
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        // Checked on the client before any request is sent; a count of zero or below only shows
        // the not-enough-tickets tip.
        if (SGManager._instance.userziyuan.dianjiang > 0)
        {
            SetAction2000("dianjiang", string.Empty);
        }
        else
        {
            AllSTipManager._intance.Add("点将券不足");
        }
    }

    public void DianjiangStart()
    {
        // Restarts the dianjiang cycle from the first entry with a fresh timer; DianjiangSure
        // later reads whatever index this cycle has reached.
        dianjiangindex = 0;
        djTimer = 0;
        isdianjianging = true;
    }

    public void DianjiangSure()
    {
        // The status changes and the cycle flag clears before the chosen entry is stopped, so the
        // selection cannot move again while the request is sent.
        dianjiangstatus = "dianjiangover";
        isdianjianging = false;
        dianjianglist[dianjiangindex].Stop();
        // The payload is the index as text, e.g. index 3 sends "3"; concatenating with the empty
        // string turns the int into a string.
        SetAction2000("dianjiangsure", string.Empty + dianjiangindex);
    }

    public void DianjiangMore(int i)
    {
        // Restarts the timer and records the bonus count i; neither value is checked here.
        djTimer = 0;
        bunosNum = i;
    }

    public void ShowDianjiangSuipian(List<string> list)
    {
        // Appends one prefab per fragment name without clearing the grid first, so calling this
        // twice shows both lists.
        foreach(string ss in list)
        {
            GameObject gg = NGUITools.AddChild(dianjiangGrid, dianjiangPref);
            gg.GetComponent<DianjiangSuipianPref>().Updateshow(ss);
        }
        // NGUI lays the new children out on the grid's next update, not on this line.
        dianjiangGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void Shop()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        // Hides the main screen before the shop opens, and InitShop then picks the default tab.
        main.SetActive(false);
        shop.SetActive(true);
        InitShop();
    }

    public void ShopBack()
    {
        // The shop cannot be left while the purchase window is open; the window must be closed
        // first.
        if (shopWindow.activeInHierarchy)
            return;
        shopWindow.SetActive(false);
        shop.SetActive(false);
        main.SetActive(true);
        // Shoucheng runs after main is active again, in the same way as MailBack and the tail of
        // Fanhui.
        Shoucheng();
    }

    public void InitShop()
    {
        // Returns to the top row of shop category buttons, then opens the 杂货 tab as the default.
        ShopZhBackMain();
        shoptype = "杂货";
        UpdateShowShop();
    }

    public void UpdateShowShop()
    {

        // Unity's Destroy takes effect at the end of the frame, so the old children still count
        // here; walking backwards from the last child clears them all.
        for (int i = shopGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(shopGrid.transform.GetChild(i).gameObject);
        }

        Userziyuan uz = SGManager._instance.userziyuan;
        // The title shows the shop type string as it stands.
        shopname.text = shoptype;
        // Four name/number label pairs show the currencies for the current tab; slots a tab does
        // not use are blanked. A shoptype with no branch below, such as 普通, leaves the labels as
        // the previous tab set them.
        if (shoptype == "杂货" || shoptype == "荣誉" || shoptype == "勋章")
        {
            zyname1.text = "宝石";
            zynum1.text = uz.baoshi + "";
            zyname2.text = "金币";
            zynum2.text = uz.gold + "";
            zyname3.text = "荣誉";
            zynum3.text = uz.rongyu + "";
            zyname4.text = "勋章";
            // Unlike the three fields read from userziyuan, this count comes from the item
            // inventory by name.
            zynum4.text = SGManager._instance.GetDaojuNumByName("勋章") + "";
        }
        else if (shoptype == "功勋")
        {
            zyname1.text = "功勋";
            zynum1.text = SGManager._instance.GetDaojuNumByName("功勋") + "";
            zyname2.text = "";
            zynum2.text = "";
            zyname3.text = "";
            zynum3.text = "";
            zyname4.text = "";
            zynum4.text = "";
        }
        else if (shoptype == "虎符")
        {
            zyname1.text = "虎符";
            zynum1.text = SGManager._instance.GetDaojuNumByName("虎符") + "";
            zyname2.text = "";
            zynum2.text = "";
            zyname3.text = "";
            zynum3.text = "";
            zyname4.text = "";
            zynum4.text = "";
        }
        else if (shoptype == "军功")
        {
            zyname1.text = "军功";
            zynum1.text = SGManager._instance.GetDaojuNumByName("军功") + "";
            zyname2.text = "战功";
            zynum2.text = SGManager._instance.GetDaojuNumByName("战功") + "";
            zyname3.text = "";
            zynum3.text = "";
            zyname4.text = "";
            zynum4.text = "";
        }
        else if (shoptype == "记忆")
        {
            zyname1.text = "记忆";
            zynum1.text = SGManager._instance.GetDaojuNumByName("记忆") + "";
            zyname2.text = "金记忆";
            zynum2.text = SGManager._instance.GetDaojuNumByName("金记忆") + "";
            zyname3.text = "";
            zynum3.text = "";
            zyname4.text = "";
            zynum4.text = "";
        }
        else if (shoptype == "神秘")
        {
            zyname1.text = "宝石";
            zynum1.text = uz.baoshi + "";
            zyname2.text = "金币";
            zynum2.text = uz.gold + "";
            zyname3.text = "魂石";
            zynum3.text = uz.hunshi + "";
            zyname4.text = "";
            zynum4.text = "";
        }
        else if (shoptype == "金碎")
        {
            zyname1.text = "金碎片";
            zynum1.text = SGManager._instance.GetDaojuNumByName("金碎片") + "";
            zyname2.text = "";
            zynum2.text = "";
            zyname3.text = "";
            zynum3.text = "";
            zyname4.text = "";
            zynum4.text = "";
        }
        else if (shoptype == "银碎")
        {
            zyname1.text = "银碎片";
            zynum1.text = SGManager._instance.GetDaojuNumByName("银碎片") + "";
            zyname2.text = "";
            zynum2.text = "";
            zyname3.text = "";
            zynum3.text = "";
            zyname4.text = "";
            zynum4.text = "";
        }
        else if (shoptype == "将魂")
        {
            zyname1.text = "金魂";
            zynum1.text = SGManager._instance.GetDaojuNumByName("金魂") + "";
            zyname2.text = "残魂";
            zynum2.text = SGManager._instance.GetDaojuNumByName("残魂") + "";
            zyname3.text = "原魂";
            zynum3.text = SGManager._instance.GetDaojuNumByName("原魂") + "";
            zyname4.text = "王魂";
            zynum4.text = SGManager._instance.GetDaojuNumByName("王魂") + "";
        }
        else if (shoptype == "礼包" || shoptype == "每日" || shoptype == "每月" || shoptype == "每周" || shoptype == "限购" || shoptype == "宝石")
        {
            // This group of tabs shares one currency header: 魂石 and 宝石.
            zyname1.text = "魂石";
            zynum1.text = uz.hunshi + "";
            zyname2.text = "宝石";
            zynum2.text = uz.baoshi + "";
            zyname3.text = "";
            zynum3.text = "";
            zyname4.text = "";
            zynum4.text = "";
        }
        else if (shoptype == "充值")
        {
            zyname1.text = "魂石";
            zynum1.text = uz.hunshi + "";
            zyname2.text = "";
            zynum2.text = "";
            zyname3.text = "";
            zynum3.text = "";
            zyname4.text = "";
            zynum4.text = "";
        }
        // Picks which tasks become shop items on the current tab. Tasks with bonus 礼包 are sorted
        // by their status, while all other tasks go to the tab that matches their bonus.
        foreach (Task t in SGManager._instance.tasks)
        {
            if (t.bonus == "礼包")
            {
                // For a 礼包 task, a status with exactly three dot-separated parts names its period
                // in the third part, e.g. "a.b.日" shows on the 每日 tab. 年, 日, 月 and 周 map to 限购,
                // 每日, 每月 and 每周.
                string[] s = t.status.Split('.');
                if (s.Length == 3)
                {
                    if (s[2] == "年" && shoptype == "限购")
                    {
                        // A tasknummax above zero is a purchase limit, and an item already bought
                        // that many times is hidden. For example, max 3 with tasknum 3 is skipped,
                        // while max 0 means no limit.
                        if (t.tasknummax > 0)
                        {
                            if (t.tasknum >= t.tasknummax)
                                continue;
                        }
                        GameObject g = NGUITools.AddChild(shopGrid, shopItemPref);
                        g.GetComponent<SGShopItem>().UpdateShow(t);
                    }
                    else if (s[2] == "日" && shoptype == "每日")
                    {
                        if (t.tasknummax > 0)
                        {
                            if (t.tasknum >= t.tasknummax)
                                continue;
                        }
                        GameObject g = NGUITools.AddChild(shopGrid, shopItemPref);
                        g.GetComponent<SGShopItem>().UpdateShow(t);
                    }
                    else if (s[2] == "月" && shoptype == "每月")
                    {
                        if (t.tasknummax > 0)
                        {
                            if (t.tasknum >= t.tasknummax)
                                continue;
                        }
                        GameObject g = NGUITools.AddChild(shopGrid, shopItemPref);
                        g.GetComponent<SGShopItem>().UpdateShow(t);
                    }
                    else if (s[2] == "周" && shoptype == "每周")
                    {
                        if (t.tasknummax > 0)
                        {
                            if (t.tasknum >= t.tasknummax)
                                continue;
                        }
                        GameObject g = NGUITools.AddChild(shopGrid, shopItemPref);
                        g.GetComponent<SGShopItem>().UpdateShow(t);
                    }
                }
                else if (shoptype == "普通")
                {
                    // A 礼包 task whose status does not have three parts appears only on the 普通 tab.
                    if (t.tasknummax > 0)
                    {
                        if (t.tasknum >= t.tasknummax)
                            continue;
                    }
                    GameObject g = NGUITools.AddChild(shopGrid, shopItemPref);
                    g.GetComponent<SGShopItem>().UpdateShow(t);
                }
            }
            else
            {
                string[] s = t.status.Split('.');
                // A status whose first part is 虎符 takes priority over bonus: such a task shows
                // only on the 虎符 tab, whatever its bonus names.
                if (s[0] == "虎符")
                {
                    if (shoptype == "虎符")
                    {
                        if (t.tasknummax > 0)
                        {
                            if (t.tasknum >= t.tasknummax)
                                continue;
                        }
                        GameObject g = NGUITools.AddChild(shopGrid, shopItemPref);
                        g.GetComponent<SGShopItem>().UpdateShow(t);
                    }
                }
                else if (t.bonus == shoptype)
                {
                    // Fragment items are shown only for what the player already has. A 银碎 item
                    // needs a hero named t.name, and a 金碎 item needs a fragment of that name.
                    if (t.bonus == "银碎")
                    {
                        if (!SGManager._instance.IsHasThisWujiang(t.name))
                            continue;
                    }
                    else if (t.bonus == "金碎")
                    {
                        if (!SGManager._instance.userziyuan.IsHasThisSuipian(t.name))
                            continue;
                    }

                    // The same purchase limit as above, applied after the ownership filter.
                    if (t.tasknummax > 0)
                    {
                        if (t.tasknum >= t.tasknummax)
                            continue;
                    }
                    GameObject g = NGUITools.AddChild(shopGrid, shopItemPref);
                    g.GetComponent<SGShopItem>().UpdateShow(t);
                }

            }
        }
        // One reposition covers every item added in the loop.
        shopGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void OnClickHufu()
    {
        // The tab handlers all share this pattern. While the purchase window is open a click is
        // ignored; otherwise shoptype is set and the grid and header are rebuilt for that tab.
        if (shopWindow.activeInHierarchy)
            return;
        shoptype = "虎符";
        UpdateShowShop();
    }

    public void OnClickJungong()
    {
        if (shopWindow.activeInHierarchy)
            return;
        shoptype = "军功";
        UpdateShowShop();
    }

    public void OnClickMeiri()
    {
        if (shopWindow.activeInHierarchy)
            return;
        // Shows the 礼包 tasks whose status period is 日 and which are still under their purchase
        // limit.
        shoptype = "每日";
        UpdateShowShop();
    }

    public void OnClickMeiZhou()
    {
        if (shopWindow.activeInHierarchy)
            return;
        shoptype = "每周";
        UpdateShowShop();
    }

    public void OnClickMeiYue()
    {
        if (shopWindow.activeInHierarchy)
            return;
        shoptype = "每月";
        UpdateShowShop();
    }

    public void OnClickXiangou()
    {
        if (shopWindow.activeInHierarchy)
            return;
        // Shows the 礼包 tasks whose status period is 年.
        shoptype = "限购";
        UpdateShowShop();
    }

    public void OnClickPutong()
    {
        if (shopWindow.activeInHierarchy)
            return;
        // Shows the 礼包 tasks whose status has other than three parts.
        shoptype = "普通";
        UpdateShowShop();
    }

    public void OnClickGongxun()
    {
        if (shopWindow.activeInHierarchy)
            return;
        shoptype = "功勋";
        UpdateShowShop();
    }

    public void OnClickxunzhang()
    {
        if (shopWindow.activeInHierarchy)
            return;
        shoptype = "勋章";
        UpdateShowShop();
    }

    public void OnClickrongyu()
    {
        if (shopWindow.activeInHierarchy)
            return;
        shoptype = "荣誉";
        UpdateShowShop();
    }

    public void OnClickJiyi()
    {
        if (shopWindow.activeInHierarchy)
            return;
        shoptype = "记忆";
        UpdateShowShop();
    }

    public void OnClickZahuo()
    {
        if (shopWindow.activeInHierarchy)
            return;
        shoptype = "杂货";
        UpdateShowShop();
    }

    public void OnClickShenmi()
    {
        if (shopWindow.activeInHierarchy)
            return;
        shoptype = "神秘";
        UpdateShowShop();
    }

    public void OnClickSuipian()
    {
        if (shopWindow.activeInHierarchy)
            return;
        // Lists only the 金碎 items for fragments the player already holds.
        shoptype = "金碎";
        UpdateShowShop();
    }

    public void OnClickYinSuipian()
    {
        if (shopWindow.activeInHierarchy)
            return;
        // Lists only the 银碎 items for heroes the player already owns.
        shoptype = "银碎";
        UpdateShowShop();
    }

    public void OnClickJianghun()
    {
        if (shopWindow.activeInHierarchy)
            return;
        shoptype = "将魂";
        UpdateShowShop();
    }

    public void OnClickLibao()
    {
        if (shopWindow.activeInHierarchy)
            return;
        shoptype = "礼包";
        UpdateShowShop();
    }

    public void OnClickChongzhi()
    {
        if (shopWindow.activeInHierarchy)
            return;
        // Shows the tasks whose bonus is 充值, with only 魂石 in the header.
        shoptype = "充值";
        UpdateShowShop();
    }

    public void Mail()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        main.SetActive(false);
        mail.SetActive(true);
        // Each time the mailbox opens, it is rebuilt from SGManager's current mail list.
        InitMail();
    }

    public void InitMail()
    {
        // The detail panel is hidden so it does not stay on a mail from an earlier visit.
        maildescShow.SetActive(false);
        for (int i = mailGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mailGrid.transform.GetChild(i).gameObject);
        }

        // One MailPref per mail, in list order; an empty list leaves the grid empty.
        foreach (MailInfo M in SGManager._instance.mails)
        {
            GameObject g = NGUITools.AddChild(mailGrid, mailpref);
            g.GetComponent<MailPref>().UpdateShow(M);
        }
        mailGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void OpenMail(MailInfo mi)
    {
        // Remembered so MailGet can claim this mail; MailGet relies on OpenMail having run first.
        currenMail = mi;
        maildescShow.SetActive(true);
        maildesc.text = mi.desc;

        for (int i = mailitemGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mailitemGrid.transform.GetChild(i).gameObject);
        }

        foreach (string s in mi.items)
        {
            Debug.Log(s);
            // Each attachment is a comma-separated record whose first field is the item type.
            string[] ss = s.Split(',');
            GameObject g = NGUITools.AddChild(mailitemGrid, mailitempref);
            // These five types are whole heroes, so the second field goes through unparsed as a
            // string.
            if (ss[0] == "武将" || ss[0] == "武将满" || ss[0] == "消除武将" || ss[0] == "6星" || ss[0] == "满技能满星")
            {
                g.GetComponent<ZhandouResultItem>().UpdateShow(ss[0], ss[1]);
            }
            else
            {
                // For other types the second field must parse as an int, or int.Parse throws. The
                // record needs at least three fields, and when the third is "jianghun" a fourth is
                // needed for the Jianghun. For example "x,5,jianghun,d" builds Jianghun("d"),
                // while "x,5,y" passes null.
                g.GetComponent<ZhandouResultItem>().UpdateShow(ss[0], int.Parse(ss[1]), ss[2] == "jianghun" ? new Jianghun(ss[3]) : null);
            }
        }
        mailitemGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void MailBack()
    {
        mail.SetActive(false);
        main.SetActive(true);
        Shoucheng();
    }

    public void MailGet()
    {
        // Sends the id of the mail last opened, not of every mail.
        SetAction2000("getmail", currenMail.id);
    }

    public void BuildMail()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        main.SetActive(false);
        // The composer opens with whatever its fields held; they are cleared only when
        // BackBuildMail closes it.
        buildmail.SetActive(true);
    }

    public void InitBuilMail()
    {
        // Name, text and items are reset, but the target id field keeps its value.
        bmailname.value = string.Empty;
        bmaildesc.value = string.Empty;
        bmailitem.value = string.Empty;
    }

    public void BackBuildMail()
    {
        buildmail.SetActive(false);
        main.SetActive(true);
        InitBuilMail();
    }

    public void SengBuildMail()
    {
        string a = string.Empty;
        string targetid = string.Empty;
        // With an empty target id the mail is addressed to the player's own id.
        if (bmailtargetid.value == string.Empty)
        {
            targetid = SGManager._instance.id;
        }
        else
        {
            targetid = bmailtargetid.value;
        }
        // The fields are joined with '+' in a fixed order of name, text, items, target. For
        // example "a", "b", "c" with no target gives "a+b+c+" followed by the player's own id.
        a = a + bmailname.value + "+" + bmaildesc.value + "+" + bmailitem.value + "+" + targetid;
        Debug.Log(a + "|||||||||||||||");
        SetAction2000("buildmail", a);
    }

    public void TeamBackMain()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        // While the match button reads 取消, back calls TeamManager's Match and the team screen
        // stays open.
        if (TeamManager._instance.matchorno.text == "取消")
        {
            TeamManager._instance.Match();
            return;
        }
        team.SetActive(false);
        sgmain.SetActive(true);
        // Clears the current team only when the screen really closes.
        SGManager._instance.currenTeam = null;
    }

    public void CheckFriendNewTip()
    {
        // The friend tip follows whether any message is unread; CheckNewTip does not call this
        // method.
        if (SGManager._instance.userfriends.HasNoReadMessage())
        {
            friendnewTip.SetActive(true);
        }
        else
        {
            friendnewTip.SetActive(false);
        }
    }

    public void CheckMailNewTip()
    {
        // The mail tip follows only whether the list is non-empty, not whether any mail has been
        // read.
        if (SGManager._instance.mails.Count > 0)
        {
            mailnewTip.SetActive(true);
        }
        else
        {
            mailnewTip.SetActive(false);
        }
    }

    public void CheckNewTip()
    {
        // Only the mail and task tips are refreshed here.
        CheckMailNewTip();
        CheckTaskNewtip();
    }

    public void CheckTaskNewtip()
    {
        // hast1 drives the main task tip, hast2 the task tab, hasa1 the achievement tab and hasa2
        // the 英雄启程 tip. hast2 and hasa1 are only ever set together with hast1.
        bool hast1 = false;
        bool hast2 = false;
        bool hasa1 = false;
        bool hasa2 = false;
        foreach (Task t in SGManager._instance.tasks)
        {
            // Tasks with id 200 or above are left out of the tips.
            if (t.id >= 200)
            {
                continue;
            }
            // A task with status "2" lights both the main tip and the task tab tip.
            if (t.status == "2")
            {
                hast1 = true;

                hast2 = true;
            }
        }
        foreach (Achieve ac in SGManager._instance.achieves)
        {
            // Achievements 10001 to 10009 are skipped; the bounds are strict, so 10000 and 10010
            // are still checked.
            if (ac.id > 10000 && ac.id < 10010)
            {
                continue;
            }
            // Achievements below 10000 set the main tip and the achievement tab tip.
            if (ac.id < 10000)
            {
                if (ac.status == "2")
                {
                    hast1 = true;
                    hasa1 = true;
                    Debug.Log(ac.name);
                }
            }
            else
            {
                if (ac.status == "2")
                {
                    // Achievements from 10000 up are grouped in tens, and each group needs a
                    // level. The rule is ss*5+5, except that group 1 needs only level 1. For
                    // example, 10000 gives group 0 and level 5, 10012 gives group 1 and level 1,
                    // and 10025 gives group 2 and level 15.
                    int ss = (ac.id - 10000) / 10;
                    int lv = ss * 5 + 5;
                    if (ss == 1)
                        lv = 1;
                    // Only a player at or above that level counts; such an achievement does not
                    // touch hast1.
                    if (SGManager._instance.userziyuan.lv >= lv)
                        hasa2 = true;

                }
            }
        }

        // The tip needs a qualifying achievement and exactly one 英雄启程 item; a count of 0 or 2
        // hides it.
        if (hasa2 && SGManager._instance.GetDaojuNumByName("英雄启程") == 1)
        {
            yingxiongqichengnewTip.SetActive(true);
        }
        else
        {
            yingxiongqichengnewTip.SetActive(false);
        }
        // The sub-tab tips are updated only while the main tip is on; otherwise all three are
        // turned off together.
        if (hast1)
        {
            tasknewTip.SetActive(true);
            if (hast2)
            {
                taskinternewtip.SetActive(true);
            }
            else
            {
                taskinternewtip.SetActive(false);
            }
            if (hasa1)
            {
                achiveinternewtip.SetActive(true);
            }
            else
            {
                achiveinternewtip.SetActive(false);
            }
        }
        else
        {
            tasknewTip.SetActive(false);
            achiveinternewtip.SetActive(false);
            taskinternewtip.SetActive(false);
        }
    }

    public void OnClickJingji()
    {
        // The visit is recorded with the current time before the checks, so rejected attempts are
        // recorded too.
        SGManager._instance.AddCaozuojilu("竞技场:" + System.DateTime.Now);
        // Entry needs level 30 and at least six heroes, both checked on the client; each failure
        // shows its own tip.
        if (SGManager._instance.userziyuan.lv >= 30)
        {
            if (SGManager._instance.wujiangs.Count >= 6)
            {
                SetAction2000("enterpvp", string.Empty);
            }
            else
            {
                AllSTipManager._intance.Add("至少需要6个武将才能进入竞技场");
            }
        }
        else
        {
            AllSTipManager._intance.Add("需要30级才能进入竞技场");
        }
    }

    public void OpenJingji()
    {
        // Swaps the main screen for the arena team screen and has PvpTeamManager refresh its
        // contents.
        sgmain.SetActive(false);
        pvpteam.SetActive(true);
        PvpTeamManager._instance.UpdateMain();
    }

    public void ShopClickZH()
    {
        // The four shop panels are exclusive, and each ShopClick handler shows exactly one of
        // them.
        shopbtnmain.SetActive(false);
        shopzhinter.SetActive(true);
        shopspinter.SetActive(false);
        shoplvinter.SetActive(false);
        // The 记忆 tab button appears only when SGManager allows it.
        if (SGManager._instance.CanEnterjiyi())
        {
            Debug.Log("---");
            jiyibtn.SetActive(true);
        }
        else
        {
            Debug.Log("---2");
            jiyibtn.SetActive(false);
        }

        // The 勋章 button needs level 30, the same level as the arena.
        if (SGManager._instance.userziyuan.lv >= 30)
        {
            xunzhangbtn.SetActive(true);
        }
        else
        {
            xunzhangbtn.SetActive(false);
        }
    }

    public void ShopClickLB()
    {
        shopbtnmain.SetActive(false);
        shopzhinter.SetActive(false);
        shopspinter.SetActive(false);
        shoplvinter.SetActive(true);

    }

    public void ShopClickSp()
    {
        shopbtnmain.SetActive(false);
        shopzhinter.SetActive(false);
        shoplvinter.SetActive(false);
        shopspinter.SetActive(true);
    }

    public void ShopZhBackMain()
    {
        // Both back handlers restore the top row of category buttons and hide the three
        // sub-panels.
        shopbtnmain.SetActive(true);
        shopzhinter.SetActive(false);
        shopspinter.SetActive(false);
        shoplvinter.SetActive(false);
    }

    public void ShopSpBackMain()
    {
        shopbtnmain.SetActive(true);
        shopzhinter.SetActive(false);
        shopspinter.SetActive(false);
        shoplvinter.SetActive(false);
    }

    public void Jiaocheng()
    {
        // Opens the screens in the same order a player would go: expedition, story, then the first
        // story part. The friend check in Chuzheng returns only from Chuzheng, so the calls after
        // it still run.
        Chuzheng();
        Zhuxian();
        Huangjin();
        // Chapter index 0 is set before ZhuxianChuzhan reads the story state.
        SGManager._instance.zhangjienow = 0;
        SGManager._instance.ZhuxianChuzhan();
        // isSending is cleared before ChuzhanzhunbeiManager starts the expedition.
        isSending = false;
        ChuzhanzhunbeiManager._instance.Chuzheng();
    }

    public void Paihang()
    {
        // The level check comes before the rate limit, so refusals below level 10 use no query.
        if (SGManager._instance.userziyuan.lv < 10)
        {
            AllSTipManager._intance.Add("10级以下不能查询排行榜");
            return;
        }
        // Every ranking request shares one window on FriendsManager. The first query after 60
        // seconds or more starts a new window with 10 spare queries and is sent without using one.
        // Each further query inside the 60 seconds uses one, so a window allows 11 requests and
        // the 12th shows the too-frequent tip.
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        // Here the friend check comes after the rate limit, so a call blocked by a friend
        // interaction still uses a query; the other ranking handlers check first.
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        SetAction2000("getpaihang", string.Empty);
    }

    public void OnClick5renpaihang()
    {
        // This handler and the ones after it differ from Paihang only in the command they send,
        // and they draw on the same shared window and counter.
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }

        SetAction2000("getpaihang", string.Empty);
    }

    public void OnClick1renpaihang()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        // Same limit as above, with the command getpaihang2.
        SetAction2000("getpaihang2", string.Empty);
    }

    public void OnClickjindupaihang()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        // Same limit, with the command getpaihang3.
        SetAction2000("getpaihang3", string.Empty);
    }
    public void OnClickZhurongrank()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        // Same limit, with the command getzhurongrank.
        SetAction2000("getzhurongrank", string.Empty);
    }

    public void OnClickNvwarank()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        SetAction2000("getnvwarank", string.Empty);
    }

    public void OnClickChiyourank()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        SetAction2000("getchiyourank", string.Empty);
    }

    public void OnClickPangurank()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        SetAction2000("getpangurank", string.Empty);
    }

    public void OnClickXielirankJian()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        // The four xieli boards each send their own command through the same limit.
        SetAction2000("getxielirankjian", string.Empty);
    }

    public void OnClickXielirankCe()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        SetAction2000("getxielirankce", string.Empty);
    }

    public void OnClickXielirankQi()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        SetAction2000("getxielirankqi", string.Empty);
    }

    public void OnClickXielirankQiang()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        SetAction2000("getxielirankqiang", string.Empty);
    }

    public void OnClickLianmengPower()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        // The three lianmeng boards also go through the shared limit.
        SetAction2000("getlianmengpowerrank", string.Empty);
    }

    public void OnClickLianmengbagua()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        SetAction2000("getlianmengbaguarank", string.Empty);
    }

    public void OnClickLianmengyuanzhneg()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60)
        {
            if (FriendsManager._instance.shengyupaihangtimes > 0)
            {
                FriendsManager._instance.shengyupaihangtimes--;
            }
            else
            {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        }
        else
        {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }
        SetAction2000("getlianmengyuanzhengrank", string.Empty);
    }



    public void OnclickZhanlibang()
    {
        // The ranking board panels are exclusive; each Onclick handler here shows one and hides
        // the other three.
        zhanlibang.SetActive(true);
        jindubang.SetActive(false);
        xielibang.SetActive(false);
        lianmengbang.SetActive(false);
    }
    public void Onclickjindubang()
    {
        zhanlibang.SetActive(false);
        jindubang.SetActive(true);
        xielibang.SetActive(false);
        lianmengbang.SetActive(false);
    }
    public void Onclickxielibang()
    {
        zhanlibang.SetActive(false);
        jindubang.SetActive(false);
        xielibang.SetActive(true);
        lianmengbang.SetActive(false);
    }
    
    /// <summary>
    /// Opens the expedition screen (出征) on its menu.
    /// </summary>
    public void Chuzheng()
    {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        main.SetActive(false);
        chuzheng.SetActive(true);
        chuzhengMain.SetActive(true);
    }

    /// <summary>
    /// Opens the story (主线) on its list of parts; a part shows once the story has reached it
    /// (pianIndex). The difficulty starts on normal.
    /// </summary>
    public void Zhuxian()
    {
        chuzhengMain.SetActive(false);
        zhuxian.SetActive(true);
        zhuxianMain.SetActive(true);
        zhuxiannanduandjiangli.SetActive(false);
        // The default is set only when the label is empty, so a difficulty chosen earlier stays on
        // later visits.
        if (nandu.text == string.Empty)
        {
            nandu.text = "普通";
            SGManager.ChangeColor(nandu, "N", false);
        }
        // A part is shown only when its index is below pianIndex; for example, pianIndex 2 shows
        // pians[0] and pians[1].
        for (int i = 0; i < pians.Count; i++)
        {
            pians[i].SetActive(i < SGManager._instance.pianIndex);
        }
    }

    /// <summary>
    /// Opens part one of the story (黄巾篇) with its chapters and the next star reward.
    /// </summary>
    public void Huangjin()
    {
        zhuxianMain.SetActive(false);
        huangjinInter.SetActive(true);
        zhuxiannanduandjiangli.SetActive(true);
        // Chapter list 1 is loaded for this part, but the star reward below is looked up for
        // piannow and the current difficulty.
        UpdateZhangjie(1);
        ZhuxianPian zp = SGManager._instance.GetZhuxianPian(SGManager._instance.piannow, nandu.text);
        // With no matching part the star and reward labels keep their last text.
        if (zp != null)
        {
            // Shown as stars earned over the stars needed for the next reward.
            starnum.text = zp.starnum + "/" + zp.GetNextJiangliNeedStar();
            zhuxianjiangli.text = zp.GetNextJiangli();
        }
    }

    /// <summary>
    /// The back button: closes the screen on top and shows the one under it. A story part goes
    /// back to the list of parts, the story and the other expedition screens to the expedition
    /// menu, a campaign chapter to the chapter list, a recruit pool to the pool menu, and the
    /// expedition, campaign and recruit screens to the main screen, which is then refreshed. The
    /// cards of a draw stay until the click that Update waits for.
    /// </summary>
    public void Fanhui()
    {
        // These arrays fix the order in which open sub-screens are checked; the first active one
        // found is the one that closes.
        GameObject[] pianinters = { huangjinInter, dongzhuoInter, qunxiongInter, jingzhouInter, jingnanInter };
        GameObject[] chuzhengInters = { guoguanzhanjiang, xianshihuodong, juexing, jianghun, gongdazhudi };
        // The story screen is checked first, and a back press there never reaches the main screen.
        if (zhuxian.activeInHierarchy)
        {
            foreach (GameObject inter in pianinters)
            {
                if (inter.activeInHierarchy)
                {
                    inter.SetActive(false);
                    zhuxiannanduandjiangli.SetActive(false);
                    zhuxianMain.SetActive(true);
                    return;
                }
            }
            zhuxian.SetActive(false);
            chuzhengMain.SetActive(true);
            return;
        }
        // A 竞猜 panel inside the limited-time event closes to the event's own main panel rather
        // than to the expedition menu.
        if (xianshihuodong.activeInHierarchy && jingcai.activeInHierarchy)
        {
            jingcai.SetActive(false);
            xianshihuodongmain.SetActive(true);
            return;
        }
        foreach (GameObject inter in chuzhengInters)
        {
            if (inter.activeInHierarchy)
            {
                inter.SetActive(false);
                chuzhengMain.SetActive(true);
                return;
            }
        }
        // Only the top-level screens get past this point, and each of them closes into the shared
        // tail below.
        if (chuzheng.activeInHierarchy)
        {
            chuzheng.SetActive(false);
        }
        else if (zhanyi.activeInHierarchy)
        {
            if (zhanyiinter.activeInHierarchy)
            {
                zhanyiinter.SetActive(false);
                zhanyimain.SetActive(true);
                return;
            }
            zhanyi.SetActive(false);
        }
        else if (zhaomu.activeInHierarchy)
        {
            // While a draw is showing, back is ignored.
            if (zhaomuInter.activeInHierarchy)
                return;
            if (!ZhaomuManager._instance.main.activeInHierarchy)
            {
                Zhaomu();
                return;
            }
            zhaomu.SetActive(false);
        }
        else
        {
            // With none of these screens open, back does nothing and Shoucheng is not called.
            return;
        }
        // The shared tail: the main screen comes back and Shoucheng refreshes it.
        main.SetActive(true);
        Shoucheng();
    }
}
