/*
 * Turns each server reply into client state and screen changes, and holds a few task and menu
 * handlers. TestCallBack reads the action name from the "testpa" field and the status code, and
 * leaves at once on status 404. Otherwise it passes the reply's user fields to
 * SGManager.GetMyWujiangs, checks the bag counts, and then runs the one branch whose name matches,
 * reading the generic slots pstr to pstr6 and pstrmsg, whose contents differ per action. The
 * branches write into shared singletons such as SGManager, MyWujiangsManager, ZhandouManager,
 * TeamManager, PvpTeamManager, LianmengManager and TaofaManager, and after a data change they
 * often re-read the selected wujiang or jianghun by id before redrawing. At the end isSending is
 * cleared for every action name except a fixed list of polling and self-managed names. The methods
 * after TestCallBack rebuild the task grid or call SetAction2000 with action names that
 * TestCallBack has branches for.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SGGameManager : MonoBehaviour
{
    /// <summary>
    /// Single handler for every reply. A null result is ignored as a whole, so no state changes and
    /// isSending is not reset. All branches below share the locals read at the top, so a branch can
    /// only use the slots it reads from that reply.
    /// </summary>
    public void TestCallBack(ActionResult result)
    {
        if (result != null)
        {
            // The action name picks the branch below. It also decides whether the bag warnings run
            // and whether isSending is cleared at the end, so a renamed action changes all three.
            var actionname = result.Get<string>("testpa");
            // The three names left out here come in repeatedly as polling replies, so only the
            // other replies write the "callback" log line.
            if (actionname != "teamchoosing" && actionname != "listeningmsg" && actionname != "teamwaitexcuting")
            {
                Debug.Log("callback");
            }
            // Status 404 is checked before any user field is read. Diaoxian runs and the method
            // returns, so no collection is refreshed, no branch runs and isSending keeps whatever
            // value it had.
            var actionstatus = result.Get<int>("actionstatus");
            if (actionstatus == 404)
            {
                SGManager._instance.Diaoxian();
                return;
            }

            // The slots are positional and differ by action. For example, jianghun changes sit in
            // pstr for equipjianghun but in pstr2 for qianghuajianghun, and pstr4 holds wujiang
            // changes in clicknode but the damage table for pveboss replies of teamwaitexcuting.
            var pstr = result.Get<string>("pstr");
            var pstr2 = result.Get<string>("pstr2");
            var pstr3 = result.Get<string>("pstr3");
            var pstr4 = result.Get<string>("pstr4");
            var pstr5 = result.Get<string>("pstr5");
            var pstr6 = result.Get<string>("pstr6");
            var pstrmsg = result.Get<string>("pstrmsg");

            // All thirteen user fields of this reply go to GetMyWujiangs before the action branch.
            // The counts checked next and every branch below therefore work on what GetMyWujiangs
            // builds from this reply, not on the state from the previous reply.
            SGManager._instance.GetMyWujiangs(result.Get<string>("userjianghun"), result.Get<string>("userwujiang"),
                result.Get<string>("userziyuan"),
                result.Get<string>("usermap"), result.Get<string>("userdaoju"), result.Get<string>("userzhudi"),
                result.Get<string>("usertask"), result.Get<string>("userachieve"), result.Get<string>("usermail"),
                result.Get<string>("userfriends"), result.Get<string>("jianghunyes"), result.Get<string>("zhuxianpians"),
                result.Get<string>("userzhujiemian"));


            // The warnings are skipped for "listeningmsg" and for any name whose last character is
            // 'g'. That covers polling names such as teamwaiting, teammatching and pvpmatching,
            // and also names such as lianmeng, getpaihang and getzhudipaihang. The index reads the
            // last character, so this test needs a non-empty action name.
            if (actionname != "listeningmsg" &&
                actionname[actionname.Length - 1] != 'g')
            {
                // At 1900 jianghun entries or more the advice tip is queued, and its text names
                // 2000 as the cap. From 2000 the next check also sets the blocking tip, so at 2000
                // and above both messages appear on each such reply.
                if (SGManager._instance.jianghuns.Count >= 1900)
                {
                    AllSTipManager._intance.Add("建议清理将魂背包，超过2000个将魂将无法再获得将魂！");
                }

                // Uses FriendsManager.SetTip rather than the queued AllSTipManager tip. The same
                // split between advice and blocking message is used for wujiang and for map items
                // below.
                if (SGManager._instance.jianghuns.Count >= 2000)
                {
                    FriendsManager._instance.SetTip("已经无法获得将魂，请清理背包!");
                }

                // Same two-step rule for wujiang entries, with thresholds 380 and 400. For
                // example, 395 entries give only the advice tip and 400 entries give both.
                if (SGManager._instance.wujiangs.Count >= 380)
                {
                    AllSTipManager._intance.Add("建议清理武将，超过400个武将将无法再获得武将！");
                }

                if (SGManager._instance.wujiangs.Count >= 400)
                {
                    FriendsManager._instance.SetTip("已经无法获得武将，请清理!");
                }
            }

            // kk counts the map items, meaning each entry of daojus whose id is not "nomap". This
            // count runs for every action, because it sits outside the 'g' filter above.
            var kk = 0;
            foreach (var md in SGManager._instance.daojus)
            {
                if (md.id != "nomap")
                {
                    kk++;
                }
            }

            // The advice starts at 79 and the blocking tip at 80, one below the figure in the
            // message text. For example, 80 entries with other ids plus 5 "nomap" entries give kk
            // = 80, so both messages show.
            if (kk >= 79)
            {
                AllSTipManager._intance.Add("建议清理地图道具，超过80个无法获得地图道具");
            }

            if (kk >= 80)
            {
                FriendsManager._instance.SetTip("已经无法获得地图道具");
            }


            // Only the first matching branch in this else-if chain runs. A name with no branch
            // goes straight to the isSending rule at the end of the method.
            if (actionname == "getmoney")
            {
                // The gold label shows userziyuan.gold as already refreshed by GetMyWujiangs
                // above, so no payload slot is read here.
                gold.text = SGManager._instance.userziyuan.gold + "";
            }
            else if (actionname == "getmywujiangs")
            {
                Debug.Log("a");
                // Swaps the sggame screen for the mywujiangs screen and then rebuilds that list
                // from the refreshed wujiangs.
                SGManager._instance.sggame.SetActive(false);
                SGManager._instance.mywujiangs.SetActive(true);
                MyWujiangsManager._instance.UpdateMywujiang();
            }
            else if (actionname == "getjianghun")
            {
            }
            else if (actionname == "getwujiang")
            {
            }
            else if (actionname == "equipjianghun"
                     || actionname == "xiexiajianghun" || actionname == "xiexiaalljianghun")
            {
                // pstr holds the jianghun changes and pstr2 the wujiang changes. Both are applied
                // first, so the re-read and redraw after them see the new equipment, and
                // JianghunZhengli runs last on the updated lists.
                SGManager._instance.JianghunChanges(pstr);
                SGManager._instance.WujiangChanges(pstr2);
                // Replaces the held selectedWJ with the list entry that has the same id. The panel
                // then draws from the wujiang as WujiangChanges left it, not from the reference
                // taken before the reply.
                MyWujiangsManager._instance.selectedWJ =
                    SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                MyWujiangsManager._instance.UpdateShowWujiangJianghun(MyWujiangsManager._instance.selectedWJ, false);
                SGManager._instance.JianghunZhengli();
            }
            else if (actionname == "qianghuajianghun")
            {
                // This action uses pstr2 and pstr3 for the changes, one slot later than
                // equipjianghun. The selected jianghun is re-read with the false flag before the
                // qianghua panel is redrawn from it.
                SGManager._instance.JianghunChanges(pstr2);
                SGManager._instance.WujiangChanges(pstr3);
                MyWujiangsManager._instance.selectedWJ =
                    SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                MyWujiangsManager._instance.selectedJH =
                    SGManager._instance.GetJianghunById(MyWujiangsManager._instance.selectedJH.id, false);
                MyWujiangsManager._instance.UpdateShowQianghuaJianghun(MyWujiangsManager._instance.selectedJH, false);
                // yuhungold shows the gold left after the qianghua, read from the refreshed
                // userziyuan.
                MyWujiangsManager._instance.yuhungold.text = SGManager._instance.userziyuan.gold + "";
            }
            else if (actionname == "jianghunqizhi")
            {
                // Only status 1 applies the qizhi change. Any other status leaves data and screens
                // untouched, apart from the shared steps at the top and bottom of the method.
                if (actionstatus == 1)
                {
                    Debug.Log(pstr);
                    SGManager._instance.JianghunChanges(pstr);
                    // If the zhandouresult screen is in the hierarchy, only the data is updated
                    // and the jianghun detail panel is not opened on top of it.
                    if (!SGManager._instance.zhandouresult.activeInHierarchy)
                    {
                        MyWujiangsManager._instance.selectedJH =
                            SGManager._instance.GetJianghunById(MyWujiangsManager._instance.selectedJH.id, false);
                        Debug.Log(MyWujiangsManager._instance.selectedJH.isqizhi);
                        SGManager._instance.jianghuninfodesc.SetActive(true);
                        // noqizhi is switched on after a qizhi and switched off by the
                        // jianghunjiechuqizhi branch below, so the two replies toggle the same
                        // object.
                        JianghunInfoManager._instance.noqizhi.gameObject.SetActive(true);
                    }
                }
            }
            else if (actionname == "jianghunjiechuqizhi")
            {
                if (actionstatus == 1)
                {
                    SGManager._instance.JianghunChanges(pstr);
                    if (!SGManager._instance.zhandouresult.activeInHierarchy)
                    {
                        MyWujiangsManager._instance.selectedJH =
                            SGManager._instance.GetJianghunById(MyWujiangsManager._instance.selectedJH.id, false);
                        SGManager._instance.jianghuninfodesc.SetActive(true);
                        JianghunInfoManager._instance.noqizhi.gameObject.SetActive(false);
                    }
                }
            }
            else if (actionname == "chongzhusure")
            {
                if (actionstatus == 1)
                {
                    // Confirms a chongzhu. It applies jianghun changes from pstr2 and wujiang
                    // changes from pstr3, re-reads both selections by id, redraws the selected
                    // wujiang's jianghun and closes chongzhuineter.
                    SGManager._instance.JianghunChanges(pstr2);
                    SGManager._instance.WujiangChanges(pstr3);
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    MyWujiangsManager._instance.selectedJH =
                        SGManager._instance.GetJianghunById(MyWujiangsManager._instance.selectedJH.id, false);
                    MyWujiangsManager._instance.UpdateShowWujiangJianghun(MyWujiangsManager._instance.selectedWJ, false);
                    FriendsManager._instance.chongzhuineter.SetActive(false);
                }
            }
            else if (actionname == "chongzhu" || actionname == "yuanshichongzhu")
            {
                if (actionstatus == 1)
                {
                    // A chongzhu preview. The candidate jianghun is built from pstr and shown with
                    // the confirm button, and the cost labels are filled as "needed/owned" from
                    // current item counts.
                    FriendsManager._instance.chongzhusurebtn.SetActive(true);
                    var jh = new Jianghun(pstr);
                    FriendsManager._instance.InitNewChongzhu(jh);
                    // An IsSp jianghun needs 50 劫魂 and any other needs 10. For example, with 30 劫魂
                    // owned a normal jianghun shows "10/30" and an IsSp one shows "50/30".
                    bool islaojiejh = MyWujiangsManager._instance.selectedJH.IsSp();
                    if (islaojiejh)
                    {
                        FriendsManager._instance.needjiehun.text = "50/" + SGManager._instance.GetDaojuNumByName("劫魂");
                    }
                    else
                    {
                        FriendsManager._instance.needjiehun.text = "10/" + SGManager._instance.GetDaojuNumByName("劫魂");
                    }

                    // The specific material name is built from the selected jianghun, as "原石*"
                    // plus its type, "*" and GetPosStr(). The same string labels the requirement
                    // and is the item name counted by GetDaojuNumByName.
                    var needstr = "原石*" + MyWujiangsManager._instance.selectedJH.type + "*" +
                                  MyWujiangsManager._instance.selectedJH.GetPosStr();
                    FriendsManager._instance.yuanshitype.text = "需要" + needstr;
                    FriendsManager._instance.needyuanshinum.text = "10/" + SGManager._instance.GetDaojuNumByName(needstr);
                    // Besides the specific 原石 item, 10 of the plain 原石 item are also shown against
                    // the owned count.
                    FriendsManager._instance.needyuanshinum2.text = "10/" + SGManager._instance.GetDaojuNumByName("原石");
                }
            }
            else if (actionname == "jingliansure")
            {
                if (actionstatus == 1)
                {
                    // Confirms jinglian with the same slots as chongzhusure (pstr2 jianghun, pstr3
                    // wujiang). It then closes both jinglianInter and biangengqueren.
                    SGManager._instance.JianghunChanges(pstr2);
                    SGManager._instance.WujiangChanges(pstr3);
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    MyWujiangsManager._instance.selectedJH =
                        SGManager._instance.GetJianghunById(MyWujiangsManager._instance.selectedJH.id, false);
                    MyWujiangsManager._instance.UpdateShowWujiangJianghun(MyWujiangsManager._instance.selectedWJ, false);
                    FriendsManager._instance.jinglianInter.SetActive(false);
                    FriendsManager._instance.biangengqueren.SetActive(false);
                }
            }
            else if (actionname == "jinglian")
            {
                if (actionstatus == 1)
                {
                    // A jinglian preview. The new candidate is built from pstr, and currentjlpref
                    // is cleared so no earlier choice stays marked.
                    FriendsManager._instance.jingliansurebtn.SetActive(true);
                    var jh = new Jianghun(pstr);
                    FriendsManager._instance.InitNewJinglian(jh);
                    FriendsManager._instance.currentjlpref = null;
                }
            }
            else if (actionname == "zengfu")
            {
                // Status 1 accepts the zengfu: changes are applied and the updated jianghun from
                // pstr2 is shown as the old, current state. Status 2 only shows pstr2 as a new
                // candidate and applies nothing.
                if (actionstatus == 1)
                {
                    SGManager._instance.JianghunChanges(pstr2);
                    SGManager._instance.WujiangChanges(pstr3);
                    // The same pstr2 string is applied through JianghunChanges and also parsed
                    // into a fresh Jianghun for the display, so both show the same values.
                    var jh = new Jianghun(pstr2);
                    FriendsManager._instance.InitOldJinglian(jh);
                    FriendsManager._instance.currentjlpref = null;
                    // Every zengfu and biangeng outcome resets the displayed gold cost to "0" and
                    // clears currentjlpref and the selection through CancelXuanzhong.
                    FriendsManager._instance.jinglianneedGold.text = "0";
                    FriendsManager._instance.CancelXuanzhong();
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    MyWujiangsManager._instance.selectedJH =
                        SGManager._instance.GetJianghunById(MyWujiangsManager._instance.selectedJH.id, false);
                    MyWujiangsManager._instance.UpdateShowWujiangJianghun(MyWujiangsManager._instance.selectedWJ, false);
                }
                else if (actionstatus == 2)
                {
                    // Status 2 does not call JianghunChanges, so the stored jianghun list keeps
                    // its previous values while the candidate is shown.
                    var jh1 = new Jianghun(pstr2);
                    FriendsManager._instance.InitNewJinglian(jh1);
                    FriendsManager._instance.currentjlpref = null;
                    FriendsManager._instance.jinglianneedGold.text = "0";
                    FriendsManager._instance.CancelXuanzhong();
                }
            }
            else if (actionname == "biangeng")
            {
                // biangeng follows the zengfu rules exactly. Status 1 applies pstr2 and pstr3 and
                // shows the result as current, and status 2 only shows pstr2 as a candidate.
                if (actionstatus == 1)
                {
                    Debug.Log(pstr2);
                    Debug.Log(pstr3);
                    SGManager._instance.JianghunChanges(pstr2);
                    SGManager._instance.WujiangChanges(pstr3);
                    var jh = new Jianghun(pstr2);
                    FriendsManager._instance.InitOldJinglian(jh);
                    FriendsManager._instance.currentjlpref = null;
                    FriendsManager._instance.jinglianneedGold.text = "0";
                    FriendsManager._instance.CancelXuanzhong();
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    MyWujiangsManager._instance.selectedJH =
                        SGManager._instance.GetJianghunById(MyWujiangsManager._instance.selectedJH.id, false);
                    MyWujiangsManager._instance.UpdateShowWujiangJianghun(MyWujiangsManager._instance.selectedWJ,
                        false);
                }
                else if (actionstatus == 2)
                {
                    var jh1 = new Jianghun(pstr2);
                    FriendsManager._instance.InitNewJinglian(jh1);
                    FriendsManager._instance.currentjlpref = null;
                    FriendsManager._instance.jinglianneedGold.text = "0";
                    FriendsManager._instance.CancelXuanzhong();
                }
            }
            else if (actionname == "huishoujianghun")
            {
                // Removes the jianghun listed in pstr and clears the huishou selection. It then
                // sorts the list in place before redrawing it, so the grid follows the sort order,
                // and shows the new gold.
                SGManager._instance.JianghunRemoves(pstr);
                MyWujiangsManager._instance.HuishouAllCancel();
                SGManager._instance.JianghunListSort(SGManager._instance.jianghuns);
                MyWujiangsManager._instance.UpdateJianghuns(SGManager._instance.jianghuns);
                MyWujiangsManager._instance.yuhungold.text = SGManager._instance.userziyuan.gold + "";
            }
            else if (actionname == "huishoualljianghun" || actionname == "huishou3jianghun" ||
                     actionname == "huishou4jianghun" || actionname == "huishou5jianghun" ||
                     actionname == "huishouqizhijianghun")
            {
                // The batch variants (all, 3, 4, 5 and qizhi) run exactly the same steps as a
                // single huishoujianghun. The server decides what pstr removes.
                SGManager._instance.JianghunRemoves(pstr);
                MyWujiangsManager._instance.HuishouAllCancel();
                SGManager._instance.JianghunListSort(SGManager._instance.jianghuns);
                MyWujiangsManager._instance.UpdateJianghuns(SGManager._instance.jianghuns);
                MyWujiangsManager._instance.yuhungold.text = SGManager._instance.userziyuan.gold + "";
            }
            else if (actionname == "peiyangshengji")
            {
                // Slots here are pstr for jianghun changes, pstr2 for wujiang removals and pstr3
                // for wujiang changes. Removals run before changes, so the change list applies to
                // the remaining entries.
                SGManager._instance.JianghunChanges(pstr);
                SGManager._instance.WujiangRemoves(pstr2);
                SGManager._instance.WujiangChanges(pstr3);
                MyWujiangsManager._instance.selectedWJ =
                    SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                // The peiyangshengji panel is redrawn for the re-read wujiang with the current
                // nowur value and the true flag.
                MyWujiangsManager._instance.UpdateShowPeiyangshengji(MyWujiangsManager._instance.selectedWJ,
                    MyWujiangsManager._instance.nowur, true);
                MyWujiangsManager._instance.peiyanggold.text = SGManager._instance.userziyuan.gold + "";
                // Status 10 still goes through the data update and redraw above, and only then
                // adds the 金币不足 tip.
                if (actionstatus == 10)
                {
                    GameSTipManager._intance.Add("金币不足");
                }
            }
            else if (actionname == "peiyangshengxing")
            {
                // pstr is kept for the tip, and the data slots shift one place later: pstr2
                // jianghun changes, pstr3 wujiang removals, pstr4 wujiang changes.
                SGManager._instance.JianghunChanges(pstr2);
                SGManager._instance.WujiangRemoves(pstr3);
                SGManager._instance.WujiangChanges(pstr4);
                Debug.Log(actionstatus + "|" + pstr);
                if (actionstatus == 1)
                {
                    AllSTipManager._intance.Add(pstr);
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    // The level cap for the current star is (star - 2) * 5 + 20. For example, star
                    // 4 gives 30: level 30 opens Shengxing and level 29 stays on Shengji. Star 2
                    // gives 20.
                    if (MyWujiangsManager._instance.selectedWJ.level >=
                        (MyWujiangsManager._instance.selectedWJ.star - 2) * 5 + 20)
                    {
                        MyWujiangsManager._instance.Shengxing();
                    }
                    else
                    {
                        MyWujiangsManager._instance.Shengji();
                    }

                    MyWujiangsManager._instance.peiyanggold.text = SGManager._instance.userziyuan.gold + "";
                }
                else if (actionstatus == 2)
                {
                    // Status 2 only shows the tip and re-reads the wujiang. No view is switched
                    // and the gold label is updated.
                    AllSTipManager._intance.Add(pstr);
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    MyWujiangsManager._instance.peiyanggold.text = SGManager._instance.userziyuan.gold + "";
                }
                else
                {
                    // Any other status runs the status 1 path without the tip.
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    if (MyWujiangsManager._instance.selectedWJ.level >=
                        (MyWujiangsManager._instance.selectedWJ.star - 2) * 5 + 20)
                    {
                        MyWujiangsManager._instance.Shengxing();
                    }
                    else
                    {
                        MyWujiangsManager._instance.Shengji();
                    }

                    MyWujiangsManager._instance.peiyanggold.text = SGManager._instance.userziyuan.gold + "";
                }
            }
            else if (actionname == "juexingcailiaohecheng")
            {
                // juexingcailiaohecheng redraws from the held selectedWJ without re-reading it by
                // id. juexing below re-reads it first.
                MyWujiangsManager._instance.UpdateShowWujiangjuexing(MyWujiangsManager._instance.selectedWJ);
            }
            else if (actionname == "juexing")
            {
                MyWujiangsManager._instance.selectedWJ =
                    SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                MyWujiangsManager._instance.UpdateShowWujiangjuexing(MyWujiangsManager._instance.selectedWJ);
            }
            else if (actionname == "suipianzhaomu")
            {
                // The wujiang in pstr are added before Suipian redraws its view.
                SGManager._instance.WujiangAdds(pstr);
                MyWujiangsManager._instance.Suipian();
            }
            else if (actionname == "wujiangjinsheng")
            {
                // pstr2 holds the wujiang changes. The full list is redrawn before the selected
                // wujiang is re-read, so both show the new values.
                SGManager._instance.WujiangChanges(pstr2);
                MyWujiangsManager._instance.UpdateMywujiang();
                MyWujiangsManager._instance.selectedWJ =
                    SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);


                // skillsp is read as text with the level after the first '='. For example, a value
                // whose part after '=' is "3" gives curskillsp = 3, and that number also goes into
                // the tip below.
                var curskillsp = int.Parse(MyWujiangsManager._instance.selectedWJ.skillsp.Split('=')[1]);

                // At level 7 the shard requirement shows 0, otherwise 50. For example, with 12
                // shards held, level 5 shows "碎片 12/50".
                var spnum = curskillsp == 7 ? 0 : 50;
                MyWujiangsManager._instance.jinshengspnum.text =
                    "碎片 " + SGManager._instance.GetSuipianById(MyWujiangsManager._instance.selectedWJ.wujiangid.ToString())
                        .num + "/" + spnum;
                AllSTipManager._intance.Add(MyWujiangsManager._instance.selectedWJ.name + "天赋等级提升为" + curskillsp + "！");
                // sg starts at 1 for an empty skillsp. Otherwise it is the same '=' field as
                // curskillsp, and it is shown as the 阶 label.
                var sg = 1;
                if (MyWujiangsManager._instance.selectedWJ.skillsp == String.Empty)
                {
                    MyWujiangsManager._instance.selectWjjie.text = sg + "阶";
                }
                else
                {
                    sg = int.Parse(MyWujiangsManager._instance.selectedWJ.skillsp.Split('=')[1]);
                    MyWujiangsManager._instance.selectWjjie.text = sg + "阶";
                }

                // A non-empty pstr is an extra message from the server, queued after the level
                // tip.
                if (pstr != string.Empty)
                {
                    AllSTipManager._intance.Add(pstr);
                }

                // The qingbao detail is redrawn and SkillClick(4) runs only while xiangxi is in
                // the hierarchy. Otherwise the rest of the screen waits for its next redraw.
                if (MyWujiangsManager._instance.xiangxi.activeInHierarchy)
                {
                    MyWujiangsManager._instance.UpdateShowWujiangQingbao(MyWujiangsManager._instance.selectedWJ);
                    MyWujiangsManager._instance.SkillClick(4);
                }
                else
                {
                }
            }
            else if (actionname == "chuzheng")
            {
                Debug.Log(actionname);
                // Status 1 opens the map and marks the fight as over. Status 2 only shows pstr.
                // Statuses 3, 4 and 10 show pstr and cancel the preparation. Any other value, 0
                // included, cancels and shows the fixed 粮草不足 tip.
                if (actionstatus == 1)
                {
                    SGManager._instance.OpenMap();
                    ZhandouMapManager._instance.isfightover = true;
                }
                else if (actionstatus == 2)
                {
                    GameSTipManager._intance.Add(pstr);
                }
                else if (actionstatus == 3)
                {
                    GameSTipManager._intance.Add(pstr);
                    ChuzhanzhunbeiManager._instance.Cancel();
                }
                else if (actionstatus == 4)
                {
                    GameSTipManager._intance.Add(pstr);
                    ChuzhanzhunbeiManager._instance.Cancel();
                }
                else if (actionstatus == 10)
                {
                    GameSTipManager._intance.Add(pstr);
                    ChuzhanzhunbeiManager._instance.Cancel();
                }
                else
                {
                    ChuzhanzhunbeiManager._instance.Cancel();
                    GameSTipManager._intance.Add("粮草不足");
                }
            }
            else if (actionname == "clicknode" || actionname == "checknode")
            {
                // clicknode and checknode share this handling. Wujiang changes (pstr4) and new
                // jianghun (pstr5) are applied and the map redrawn before the status is read, so
                // every outcome draws the updated map.
                SGManager._instance.WujiangChanges(pstr4);
                SGManager._instance.JianghunAdds(pstr5);
                ZhandouMapManager._instance.UpdateMap();
                Debug.Log(actionstatus);
                if (actionstatus == 1)
                {
                    // Statuses 1 and 2 start a fight from pstr, pstr2 and pstr3.
                    ZhandouMapManager._instance.Fight(pstr, pstr2, pstr3);
                }
                else if (actionstatus == 2)
                {
                    // Status 2 also sets isdelayfightover and stores ":胜利" as zhandouoverpa, so
                    // the fight is followed by that ending once it is over.
                    ZhandouMapManager._instance.Fight(pstr, pstr2, pstr3);
                    ZhandouMapManager._instance.isdelayfightover = true;
                    ZhandouMapManager._instance.zhandouoverpa = ":胜利";
                }
                else if (actionstatus == 9)
                {
                    // Statuses 9, 10 and 11 add pstr as a message with the "r" tag, numbered 1 of
                    // 1.
                    ZhandouMapManager._instance.AddMsg(pstr, "r", 1, 1);
                }
                else if (actionstatus == 10)
                {
                    ZhandouMapManager._instance.AddMsg(pstr, "r", 1, 1);
                    // Status 10 sends checknode again right away, with isSending cleared just
                    // before. clicknode and checknode are not on the exclusion list at the end, so
                    // the final reset also runs after this new request.
                    isSending = false;
                    _instance.SetAction2000("checknode", string.Empty);
                }
                else if (actionstatus == 11)
                {
                    ZhandouMapManager._instance.AddMsg(pstr, "r", 1, 1);
                }
                else if (actionstatus == 6)
                {
                    // Status 6 loads pstr as dialogue, starts parsing it and marks the fight as
                    // over. Status 5 and status 90 show pstr as a tip and parse the dialogue
                    // already loaded.
                    ZhandouMapManager._instance.SetDialogue(pstr);
                    ZhandouMapManager._instance.ParseDialogue();
                    ZhandouMapManager._instance.isfightover = true;
                }
                else if (actionstatus == 5)
                {
                    GameSTipManager._intance.Add(pstr);
                    ZhandouMapManager._instance.ParseDialogue();
                }
                else if (actionstatus == 100)
                {
                    // Status 100 forces a D rating, sets mapoverstr to "def" and plays the fixed
                    // ":粮草耗尽" dialogue.
                    SGManager._instance.zhandoupingjia = "D";
                    ZhandouMapManager._instance.mapoverstr = "def";
                    ZhandouMapManager._instance.SetDialogue(":粮草耗尽");
                    ZhandouMapManager._instance.ParseDialogue();
                }
                else if (actionstatus == 90)
                {
                    GameSTipManager._intance.Add(pstr);
                    ZhandouMapManager._instance.ParseDialogue();
                }
                else
                {
                }


                // Clicks on the map are enabled again after every reply of these two actions,
                // whatever the status, including values with no branch.
                ZhandouMapManager._instance.iscanclick = true;
            }
            else if (actionname == "sendexcute")
            {
                // As in clicknode, wujiang changes come from pstr4 and new jianghun from pstr5,
                // and they are applied before anything else.
                SGManager._instance.WujiangChanges(pstr4);
                SGManager._instance.JianghunAdds(pstr5);
                // The action list is handled only with no current team and a zhandoutype outside
                // the five listed. In every other case this reply only applies the data changes
                // above.
                if (SGManager._instance.currenTeam == null)
                {
                    if (ZhandouManager._instance.zhandoutype != "pveboss" &&
                        ZhandouManager._instance.zhandoutype != "pvpjd" &&
                        ZhandouManager._instance.zhandoutype != "pvpjjc" &&
                        ZhandouManager._instance.zhandoutype != "pvebagua" &&
                        ZhandouManager._instance.zhandoutype != "pveyuanzheng"
                    )
                    {
                        // pstr carries the action list, loaded with the true flag, and isCanExcute
                        // allows it to be played.
                        ZhandouManager._instance.GetActionList(pstr, true);
                        ZhandouManager._instance.isCanExcute = true;
                        // Status 1 stores pstr3 as the ending and marks the fight over only when
                        // pstr3 is non-empty. Status 3 does the same, also takes the rating from
                        // pstr2 and copies the progress indices. Status 4 sets only the rating.
                        if (actionstatus == 1)
                        {
                            ZhandouMapManager._instance.zhandouoverpa = pstr3;
                            if (pstr3 != String.Empty)
                            {
                                ZhandouMapManager._instance.isfightover = true;
                            }
                        }
                        else if (actionstatus == 3)
                        {
                            SGManager._instance.zhandoupingjia = pstr2;
                            ZhandouMapManager._instance.zhandouoverpa = pstr3;
                            if (pstr3 != String.Empty)
                            {
                                ZhandouMapManager._instance.isfightover = true;
                            }

                            // pianIndex and zhangjieIndex are copied from userziyuan, which
                            // GetMyWujiangs refreshed for this reply, so the local progress
                            // matches the server after a status 3 ending.
                            SGManager._instance.pianIndex = SGManager._instance.userziyuan.pianIndex;
                            SGManager._instance.zhangjieIndex = SGManager._instance.userziyuan.zhangjieIndex;
                        }
                        else if (actionstatus == 4)
                        {
                            SGManager._instance.zhandoupingjia = pstr2;
                        }
                    }
                }
            }
            else if (actionname == "init")
            {
                // The first full reply. Besides the labels and the progress indices, it fills the
                // lookup tables, the user id, the timer, the activity lists and a few buttons.
                UpdateGLD();

                SGManager._instance.pianIndex = SGManager._instance.userziyuan.pianIndex;
                SGManager._instance.zhangjieIndex = SGManager._instance.userziyuan.zhangjieIndex;
                Debug.Log(pstr);
                // Each '|' entry has at least four comma fields. The first three, joined with ',',
                // form the key and the rest, rejoined, form the value. For example, "1,2,3,x,y"
                // adds key "1,2,3" with value "x,y". The table is cleared first, so only this
                // reply's entries remain.
                var allnum = pstr.Split('|');
                SGManager._instance.guanqialvchanchuinfo.Clear();
                foreach (var str in allnum)
                {
                    var a = str.Split(',');
                    var ambs = a[0] + "," + a[1] + "," + a[2];
                    var laststr = a[3];
                    for (int i = 4; i < a.Length; i++)
                    {
                        laststr = laststr + "," + a[i];
                    }

                    SGManager._instance.guanqialvchanchuinfo.Add(ambs, laststr);
                }


                // pstr6 uses the same entry format and fills newzhuxianinfo in the same way.
                var allnum2 = pstr6.Split('|');
                SGManager._instance.newzhuxianinfo.Clear();
                foreach (var str in allnum2)
                {
                    var a = str.Split(',');
                    var ambs = a[0] + "," + a[1] + "," + a[2];
                    var laststr = a[3];
                    for (int i = 4; i < a.Length; i++)
                    {
                        laststr = laststr + "," + a[i];
                    }

                    SGManager._instance.newzhuxianinfo.Add(ambs, laststr);
                }

                // pstr3 is '|'-separated: part 0 is the player id, which later team checks compare
                // with teamleaderUid. Part 1 is a timestamp and part 2 holds three '_'-separated
                // amounts.
                var three = pstr3.Split('|');
                SGManager._instance.id = three[0];
                UpdateShowsgmain();
                // timesp is the timestamp minus GetNowTimechuo(). For example, a timestamp 600
                // above now gives 600. An amounts part "5_0_2" then queues the 粮草 tip with 5 and
                // the 宝石 tip with 2, and skips gold because its amount is "0".
                if (three.Length > 1 && three[1] != String.Empty)
                {
                    SGManager._instance.timesp = long.Parse(three[1]) - SGManager.GetNowTimechuo();
                    var tip = three[2].Split('_');
                    if (tip[0] != "0")
                    {
                        AllSTipManager._intance.Add("获得粮草x" + tip[0]);
                    }

                    if (tip[1] != "0")
                    {
                        AllSTipManager._intance.Add("获得金币x" + tip[1]);
                    }

                    if (tip[2] != "0")
                    {
                        AllSTipManager._intance.Add("获得宝石x" + tip[2]);
                    }
                }

                // islistening is switched on here, in the init reply, and CheckNewTip runs after
                // the user data is set.
                FriendsManager._instance.islistening = true;
                CheckNewTip();
                // huodonginfo is cleared and rebuilt only when pstr4 has content. An empty pstr4
                // keeps the list from before.
                if (pstr4 != String.Empty)
                {
                    var strs = pstr4.Split('|');
                    SGManager._instance.huodonginfo.Clear();
                    foreach (var str in strs)
                    {
                        SGManager._instance.huodonginfo.Add(new Huodonginfo(str));
                    }
                }

                // kachiinfo follows the same rule with pstr5. An empty pstr5 leaves the old
                // entries in place.
                if (pstr5 != String.Empty)
                {
                    var strs = pstr5.Split('|');
                    SGManager._instance.kachiinfo.Clear();
                    if (pstr5 != String.Empty)
                    {
                        foreach (var str in strs)
                        {
                            SGManager._instance.kachiinfo.Add(new KachiInfo(str));
                        }
                    }
                }

                FriendsManager._instance.zhedangInter.SetActive(false);


                SGManager._instance.InitTransactionList();

                // The guanli button is shown only when the count is exactly 1, and this branch
                // never hides it.
                if (SGManager._instance.GetDaojuNumByName("管理员") == 1)
                {
                    guanlibtn.SetActive(true);
                }


                // Unlike the guanli button, yingxiongqichengbtn is set on or off on each init,
                // following whether the count is exactly 1.
                if (SGManager._instance.GetDaojuNumByName("英雄启程") == 1)
                {
                    yingxiongqichengbtn.SetActive(true);
                }
                else
                {
                    yingxiongqichengbtn.SetActive(false);
                }
            }
            else if (actionname == "rest")
            {
                // The rest messages come from currentMap.Rest(), not from the reply. Each one is
                // added with the "w" tag and numbered i + 1 of the total, for example 1/3, 2/3 and
                // 3/3.
                var strs = SGManager._instance.currentMap.Rest();
                Debug.Log(strs.Count);
                for (int i = 0; i < strs.Count; i++)
                {
                    ZhandouMapManager._instance.AddMsg(strs[i], "w", i + 1, strs.Count);
                }
            }
            else if (actionname == "chetui")
            {
                // Status 99 leaves the battle screens without a result. isover is cleared only if
                // the zhandou screen was active, and then zhandou and zhandoumap are closed and
                // sggame is shown.
                if (actionstatus == 99)
                {
                    if (SGManager._instance.zhandou.activeInHierarchy)
                    {
                        ZhandouManager._instance.isover = false;
                    }

                    SGManager._instance.zhandou.SetActive(false);
                    SGManager._instance.sggame.SetActive(true);
                    if (SGManager._instance.zhandoumap.activeInHierarchy)
                    {
                        SGManager._instance.zhandoumap.SetActive(false);
                    }
                }
                else
                {
                    // Any other status is a full retreat. Wujiang changes and jianghun additions
                    // are applied, the rating is set to D, and the ending depends on which screen
                    // is open.
                    Debug.Log(pstr4);
                    Debug.Log(pstr5);
                    SGManager._instance.WujiangChanges(pstr4);
                    SGManager._instance.JianghunAdds(pstr5);
                    SGManager._instance.zhandoupingjia = "D";

                    // During a battle, ZhandouOver runs and the fixed ":全军撤退" dialogue plays with
                    // both vicordef and mapoverstr set to "def". On the map, only mapoverstr is
                    // set before CheckMapOver.
                    if (SGManager._instance.zhandou.activeInHierarchy)
                    {
                        ZhandouManager._instance.isover = false;
                        SGManager._instance.ZhandouOver();
                        ZhandouMapManager._instance.vicordef = "def";
                        ZhandouMapManager._instance.mapoverstr = "def";
                        ZhandouMapManager._instance.SetDialogue(":全军撤退");
                        ZhandouMapManager._instance.ParseDialogue();
                    }
                    else if (SGManager._instance.zhandoumap.activeInHierarchy)
                    {
                        ZhandouMapManager._instance.mapoverstr = "def";
                        ZhandouMapManager._instance.CheckMapOver();
                    }
                }
            }
            else if (actionname == "salenomapdaoju")
            {
                // Status 1 refreshes the item view and shows pstr. Any other status shows the
                // fixed 无效 tip.
                if (actionstatus == 1)
                {
                    UpdateDaoju();
                    Debug.Log(1111);
                    GameSTipManager._intance.Add(pstr);
                }
                else
                {
                    GameSTipManager._intance.Add("无效");
                }
            }
            else if (actionname == "usedaoju")
            {
                // The data changes are applied before the status check, so even a failed item use
                // still applies pstr4 and pstr5.
                SGManager._instance.WujiangChanges(pstr4);
                SGManager._instance.JianghunAdds(pstr5);
                if (actionstatus == 1)
                {
                    // Status 1 shows pstr twice: as a tip and as a "w" message in the map log.
                    ZhandouMapManager._instance.UpdateDaoju();
                    GameSTipManager._intance.Add(pstr);
                    ZhandouMapManager._instance.AddMsg(pstr, "w", 1, 1);
                }
                else
                {
                    GameSTipManager._intance.Add("使用无效");
                }
            }
            else if (actionname == "dropdaoju")
            {
                ZhandouMapManager._instance.UpdateDaoju();
            }
            else if (actionname == "usejiangyin" || actionname == "usejiangyin10"
                                                 || actionname == "usebingfu" || actionname == "usebingfu10")
            {
                // The wujiang in pstr4 are added and both buy panels are closed, whatever the
                // status.
                SGManager._instance.WujiangAdds(pstr4);
                Debug.Log("2");
                ZhaomuManager._instance.buyjiangyinInter.SetActive(false);
                ZhaomuManager._instance.buyjiangyinInter2.SetActive(false);
                // Status 1 updates the zhaomu list with false and also refreshes the baodi
                // display. Status 2 passes true and skips that refresh.
                if (actionstatus == 1)
                {
                    Debug.Log("3");
                    SGManager._instance.UpdateZhaomulist(pstr, false);
                    Zhaomuing();
                    ZhaomuManager._instance.UpdateZhenyingJangyinBaodi();
                }
                else if (actionstatus == 2)
                {
                    Debug.Log("4");
                    SGManager._instance.UpdateZhaomulist(pstr, true);
                    Zhaomuing();
                }
            }
            else if (actionname == "dianjiang")
            {
                // Status 110 only shows the 点将券不足 tip. Any other status starts the dianjiang
                // screen.
                if (actionstatus == 110)
                {
                    AllSTipManager._intance.Add("点将券不足");
                }
                else
                {
                    dianjiangSlider.value = 1;
                    // Existing children are destroyed from the last index down, so the grid is
                    // empty of earlier entries before the new round shows.
                    for (int i = dianjiangGrid.transform.childCount - 1; i >= 0; i--)
                    {
                        Destroy(dianjiangGrid.transform.GetChild(i).gameObject);
                    }

                    // dianjiangstatus is set to "dianjianging" before the screens swap and before
                    // DianjiangStart runs.
                    dianjiangstatus = "dianjianging";
                    sgmain.SetActive(false);
                    dianjiangInter.SetActive(true);
                    // pstr is '_'-separated and part i goes to dianjianglist[i]. The reply
                    // therefore holds at most as many parts as dianjianglist has entries.
                    var strs = pstr.Split('_');
                    for (int i = 0; i < strs.Length; i++)
                    {
                        dianjianglist[i].UpdateShow(strs[i]);
                    }

                    DianjiangStart();
                }
            }
            else if (actionname == "dianjiangsure")
            {
                // Same 110 check as dianjiang.
                if (actionstatus == 110)
                {
                    AllSTipManager._intance.Add("点将券不足");
                }
                else
                {
                    // An empty pstr gives an empty list rather than a list with one empty string,
                    // which pstr.Split would return. djsuipians is replaced, not appended to.
                    List<string> li = new List<string>();
                    if (pstr != String.Empty)
                    {
                        var strs = pstr.Split('_');
                        for (int i = 0; i < strs.Length; i++)
                        {
                            li.Add(strs[i]);
                        }
                    }

                    djsuipians = li;
                }
            }
            else if (actionname == "shoubei")
            {
                // shoubei closes the chuzhan screen and returns to sggame. The pstr slots are not
                // read.
                SGManager._instance.chuzhan.SetActive(false);
                SGManager._instance.sggame.SetActive(true);
            }
            else if (actionname == "adzhongzhi" || actionname == "dezhongzhi" || actionname == "adjinkuang" ||
                     actionname == "dejinkuang" ||
                     actionname == "adzuanshi" || actionname == "dezuanshi")
            {
                // Every ad and de variant of zhongzhi, jinkuang and zuanshi only redraws the
                // population numbers.
                UpdateShowRenKounum();
            }
            else if (actionname == "shoucheng")
            {
                // The main screen is redrawn first. A non-empty pstr is the timestamp and pstr2
                // the three '_' amounts, read the same way as pstr3 in init.
                UpdateShowsgmain();
                if (pstr != String.Empty)
                {
                    SGManager._instance.timesp = long.Parse(pstr) - SGManager.GetNowTimechuo();
                    var tip = pstr2.Split('_');
                    if (tip[0] != "0")
                    {
                        AllSTipManager._intance.Add("获得粮草x" + tip[0]);
                    }

                    if (tip[1] != "0")
                    {
                        AllSTipManager._intance.Add("获得金币x" + tip[1]);
                    }

                    if (tip[2] != "0")
                    {
                        AllSTipManager._intance.Add("获得宝石x" + tip[2]);
                    }
                }

                // The task badge and the friend badge are both re-checked on every shoucheng
                // reply. shoucheng is on the exclusion list, so isSending is not cleared here.
                CheckNewTip();
                CheckFriendNewTip();
            }
            else if (actionname == "updategongdazhudi")
            {
                // Status 10 shows pstr. Any other status redraws the gongda zhudi screen.
                if (actionstatus == 10)
                {
                    AllSTipManager._intance.Add(pstr);
                }
                else
                {
                    UpdateShowGongdaZhudi();
                }
            }
            else if (actionname == "juexingshengji")
            {
                // pstr4 is applied before the status check. Status 110 shows 材料不足, 111 shows pstr
                // and 112 shows 已经达到最高等级. Only other statuses re-read and redraw the juexing
                // panel.
                SGManager._instance.WujiangChanges(pstr4);
                if (actionstatus == 110)
                {
                    AllSTipManager._intance.Add("材料不足");
                }
                else if (actionstatus == 111)
                {
                    AllSTipManager._intance.Add(pstr);
                }
                else if (actionstatus == 112)
                {
                    AllSTipManager._intance.Add("已经达到最高等级");
                }
                else
                {
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    MyWujiangsManager._instance.UpdateShowWujiangjuexing(MyWujiangsManager._instance.selectedWJ);
                }
            }
            else if (actionname == "taskget")
            {
                // Badge check and task redraw run before the reward text in pstr is queued.
                CheckNewTip();
                UpdateShowTask();
                AllSTipManager._intance.Add(pstr);
            }
            else if (actionname == "achieveget")
            {
                // Also redraws the yingxiongqicheng view, which only happens while that screen is
                // in the hierarchy.
                CheckNewTip();
                UpdateShowAchieve();
                UpdateShowYingxiongqicheng();
                AllSTipManager._intance.Add(pstr);
            }
            else if (actionname == "chongzhihuikuiget")
            {
                _instance.UpdateHuodong();
                AllSTipManager._intance.Add(pstr);
            }
            else if (actionname == "buy")
            {
                // New jianghun from pstr5 are added, and the shop window closes and redraws on
                // every buy reply. With status 1 the bought jianghun, built from pstr2, opens in
                // the detail panel.
                SGManager._instance.JianghunAdds(pstr5);
                shopWindow.SetActive(false);
                UpdateShowShop();
                if (actionstatus == 1)
                {
                    SGManager._instance.jianghuninfodesc.SetActive(true);
                    JianghunInfoManager._instance.UpdateShow(new Jianghun(pstr2), true, true);
                }

                AllSTipManager._intance.Add(pstr);
            }
            else if (actionname == "getmail")
            {
                // getmail rebuilds the mail list and then queues pstr as a tip.
                InitMail();
                AllSTipManager._intance.Add(pstr);
            }
            else if (actionname == "buildmail")
            {
                InitBuilMail();
            }
            else if (actionname == "zhuanjingshengji")
            {
                // The zhiye screen is redrawn from the re-read wujiang. A non-empty pstr is queued
                // as a tip.
                SGManager._instance.WujiangChanges(pstr4);
                MyWujiangsManager._instance.selectedWJ =
                    SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                MyWujiangsManager._instance.UpdateShowZhiyeInter();
                if (pstr != String.Empty)
                {
                    AllSTipManager._intance.Add(pstr);
                }
            }
            else if (actionname == "teamwaitexcuting")
            {
                // For pveboss, pvebagua and pveyuanzheng, pstr4 and pstr5 are not applied as data.
                // For pveboss and pveyuanzheng pstr4 is read as the damage table further down.
                if (ZhandouManager._instance.zhandoutype != "pveboss" &&
                    ZhandouManager._instance.zhandoutype != "pvebagua" &&
                    ZhandouManager._instance.zhandoutype != "pveyuanzheng")
                {
                    SGManager._instance.WujiangChanges(pstr4);
                    SGManager._instance.JianghunAdds(pstr5);
                }

                // Statuses 10 and 11 mean still waiting, and no actions are played. Status 10
                // starts the countdown from pstr2 and pstr, status 11 stops it, and both set
                // isWaitExcuting.
                if (actionstatus == 10 || actionstatus == 11)
                {
                    if (actionstatus == 10)
                    {
                        ZhandouManager._instance.CalChazhi(pstr2);
                        ZhandouManager._instance.SetJishiTime(pstr);
                        ZhandouManager._instance.isjishiing = true;
                    }
                    else
                    {
                        ZhandouManager._instance.isjishiing = false;
                    }

                    ZhandouManager._instance.isWaitExcuting = true;
                }
                else
                {
                    // onlybossdmg stays true unless an entry turns out to be a real action. For
                    // types other than pveboss and pveyuanzheng it is never changed and never
                    // read.
                    bool onlybossdmg = true;

                    // The action list in pstr is '$'-separated. Empty parts, for example from a
                    // trailing '$', are skipped in the checks below.
                    var excutelist = pstr.Split('$');

                    // For pveboss, any entry whose parsed type is not "shuaxinbosshp" marks the
                    // turn as more than a boss hp refresh.
                    if (ZhandouManager._instance.zhandoutype == "pveboss")
                    {
                        foreach (var s in excutelist)
                        {
                            if (s != String.Empty)
                            {
                                var za = new ZhandouAction(s);
                                if (za.type != "shuaxinbosshp")
                                {
                                    onlybossdmg = false;
                                }
                            }
                        }
                    }
                    else if (ZhandouManager._instance.zhandoutype == "pveyuanzheng")
                    {
                        // For pveyuanzheng, "shuaxinhp" is also counted as a refresh. A list with
                        // one "shuaxinhp" and one other type still sets onlybossdmg to false.
                        foreach (var s in excutelist)
                        {
                            if (s != String.Empty)
                            {
                                var za = new ZhandouAction(s);
                                if (za.type != "shuaxinbosshp" && za.type != "shuaxinhp")
                                {
                                    onlybossdmg = false;
                                }
                            }
                        }
                    }


                    Debug.Log(2);

                    if (ZhandouManager._instance.zhandoutype == "pveboss" ||
                        ZhandouManager._instance.zhandoutype == "pveyuanzheng")
                    {
                        // A turn with real actions resets the target, the info frame and the
                        // acting marker, shows the auto strategy when iszidong is set, and then
                        // loads and enables the actions. The status handling matches sendexcute.
                        if (onlybossdmg == false)
                        {
                            ZhandouManager._instance.ClearTarget();
                            ZhandouManager._instance.wujianginfoframe.alpha = 0;
                            ZhandouManager._instance.nwj.isActioning = false;
                            ZhandouManager._instance.nwj.sprite2.alpha = 0;
                            if (SGManager._instance.iszidong == true)
                            {
                                ZhandouManager._instance.ShowZidongcelue();
                            }


                            ZhandouManager._instance.GetActionList(pstr, true);
                            ZhandouManager._instance.isCanExcute = true;
                            Debug.Log(actionstatus);
                            if (actionstatus == 1)
                            {
                                ZhandouMapManager._instance.zhandouoverpa = pstr3;
                                if (pstr3 != String.Empty)
                                {
                                    ZhandouMapManager._instance.isfightover = true;
                                }
                            }
                            else if (actionstatus == 3)
                            {
                                SGManager._instance.zhandoupingjia = pstr2;
                                ZhandouMapManager._instance.zhandouoverpa = pstr3;
                                if (pstr3 != String.Empty)
                                {
                                    ZhandouMapManager._instance.isfightover = true;
                                }

                                SGManager._instance.pianIndex = SGManager._instance.userziyuan.pianIndex;
                                SGManager._instance.zhangjieIndex = SGManager._instance.userziyuan.zhangjieIndex;
                            }
                            else if (actionstatus == 4)
                            {
                                SGManager._instance.zhandoupingjia = pstr2;
                            }
                        }
                        else
                        {
                            // A refresh-only turn loads the list with the false flag and does not
                            // set isCanExcute.
                            ZhandouManager._instance.GetActionList(pstr, false);
                        }

                        Debug.Log(pstr4);
                        // pstr4 is '|'-separated, and each entry starts with a number before its
                        // first comma. The nested swaps sort the entries by that number in
                        // descending order. For example, "500,a|800,b|650,c" becomes "800,b",
                        // "650,c", "500,a".
                        if (pstr4 != String.Empty)
                        {
                            var damages = pstr4.Split('|');
                            for (var i = 0; i < damages.Length; i++)
                            {
                                for (int j = 0; j < i; j++)
                                {
                                    if (int.Parse(damages[i].Split(',')[0]) > int.Parse(damages[j].Split(',')[0]))
                                    {
                                        var temp = damages[i];
                                        damages[i] = damages[j];
                                        damages[j] = temp;
                                    }
                                }
                            }

                            // Each sorted entry gets its rank in front. The example becomes
                            // "1,800,b", "2,650,c", "3,500,a" before it is passed to
                            // UpdatePveBossDmg.
                            for (int i = 0; i < damages.Length; i++)
                            {
                                damages[i] = (i + 1) + "," + damages[i];
                            }

                            ZhandouManager._instance.UpdatePveBossDmg(damages);
                        }
                    }
                    else
                    {
                        // Other types always reset the turn display. The actions are loaded only
                        // when pstr has content, while the status handling below runs either way.
                        Debug.Log(3);
                        ZhandouManager._instance.ClearTarget();
                        ZhandouManager._instance.wujianginfoframe.alpha = 0;
                        ZhandouManager._instance.nwj.isActioning = false;
                        ZhandouManager._instance.nwj.sprite2.alpha = 0;
                        if (SGManager._instance.iszidong == true)
                        {
                            ZhandouManager._instance.ShowZidongcelue();
                        }

                        Debug.Log(pstr);
                        if (pstr != String.Empty)
                        {
                            ZhandouManager._instance.GetActionList(pstr, true);
                            ZhandouManager._instance.isCanExcute = true;
                            Debug.Log("zdac:" + ZhandouManager._instance.zdactionList.Count);
                        }

                        if (actionstatus == 1)
                        {
                            ZhandouMapManager._instance.zhandouoverpa = pstr3;
                            if (pstr3 != String.Empty)
                            {
                                ZhandouMapManager._instance.isfightover = true;
                            }
                        }
                        else if (actionstatus == 3)
                        {
                            SGManager._instance.zhandoupingjia = pstr2;
                            ZhandouMapManager._instance.zhandouoverpa = pstr3;
                            if (pstr3 != String.Empty)
                            {
                                ZhandouMapManager._instance.isfightover = true;
                            }

                            SGManager._instance.pianIndex = SGManager._instance.userziyuan.pianIndex;
                            SGManager._instance.zhangjieIndex = SGManager._instance.userziyuan.zhangjieIndex;
                        }
                        else if (actionstatus == 4)
                        {
                            SGManager._instance.zhandoupingjia = pstr2;
                        }
                    }
                }
            }
            else if (actionname == "teamwaitfighting")
            {
                // Data changes come first. Status 1 starts the fight from pstr, pstr2 and pstr3.
                // Any other status refreshes the team from a non-empty pstr, and then the leader
                // check decides the next step.
                SGManager._instance.WujiangChanges(pstr4);
                SGManager._instance.JianghunAdds(pstr5);
                if (actionstatus == 1)
                {
                    ZhandouMapManager._instance.Fight(pstr, pstr2, pstr3);
                }
                else
                {
                    if (pstr != String.Empty)
                    {
                        SGManager._instance.currenTeam = new Team(pstr, false);
                    }

                    // A member only waits, through isteamwaitfighting. The leader sends checknode
                    // with SetAction2000. This needs currenTeam to be set, either earlier or from
                    // this pstr.
                    if (SGManager._instance.currenTeam.teamleaderUid != SGManager._instance.id)
                    {
                        ZhandouMapManager._instance.isteamwaitfighting = true;
                    }
                    else
                    {
                        SetAction2000("checknode", String.Empty);
                    }
                }
            }
            else if (actionname == "xielizhandouover")
            {
                // Status 1 closes the wait panel and opens the battle from pstr and pstr2.
                if (actionstatus == 1)
                {
                    SGManager._instance.xieliwaitinter.SetActive(false);
                    SGManager._instance.OpenZhandou(pstr, pstr2);
                }
                else if (actionstatus == 2)
                {
                    // Status 2 sends the same request again, with isSending cleared first, and
                    // keeps the wait panel open. The final reset also runs for this action, after
                    // that request.
                    isSending = false;
                    SetAction2000("xielizhandouover", string.Empty);
                    SGManager._instance.xieliwaitinter.SetActive(true);
                }
                else if (actionstatus == 3)
                {
                    // Status 3 builds the team with the true flag and opens the hezhan chooser.
                    // Status 5 does the same but opens the dantiao chooser. Each hides the other
                    // chooser and both player panels.
                    SGManager._instance.xieliwaitinter.SetActive(false);
                    SGManager._instance.currenTeam = new Team(pstr, true);
                    SGManager._instance.sggame.SetActive(true);
                    TeamManager._instance.xieli2player.SetActive(false);
                    TeamManager._instance.xieli3player.SetActive(false);
                    TeamManager._instance.xielidantiaochoose.SetActive(false);
                    TeamManager._instance.xielihezhanchoose.SetActive(true);
                    TeamManager._instance.InitXieli2ChooseWj();
                    TeamManager._instance.ischoosing = true;
                }
                else if (actionstatus == 5)
                {
                    SGManager._instance.xieliwaitinter.SetActive(false);
                    SGManager._instance.currenTeam = new Team(pstr, true);
                    SGManager._instance.sggame.SetActive(true);
                    TeamManager._instance.xieli2player.SetActive(false);
                    TeamManager._instance.xieli3player.SetActive(false);
                    TeamManager._instance.xielihezhanchoose.SetActive(false);
                    TeamManager._instance.xielidantiaochoose.SetActive(true);
                    TeamManager._instance.InitXieli2ChooseWj();
                    TeamManager._instance.ischoosing = true;
                }
                else if (actionstatus == 4)
                {
                    // Statuses 4 and 0 both close the choosers and return to the main team view.
                    // Only status 0 also clears ischoosing.
                    SGManager._instance.xieliwaitinter.SetActive(false);
                    SGManager._instance.sggame.SetActive(true);
                    TeamManager._instance.xielihezhanchoose.SetActive(false);
                    TeamManager._instance.xielidantiaochoose.SetActive(false);
                    TeamManager._instance.xielichoosewj.SetActive(false);
                    TeamManager._instance.ChooseWjBackMain();
                }
                else if (actionstatus == 0)
                {
                    SGManager._instance.xieliwaitinter.SetActive(false);
                    SGManager._instance.sggame.SetActive(true);
                    TeamManager._instance.xielihezhanchoose.SetActive(false);
                    TeamManager._instance.xielidantiaochoose.SetActive(false);
                    TeamManager._instance.xielichoosewj.SetActive(false);
                    TeamManager._instance.ChooseWjBackMain();
                    TeamManager._instance.ischoosing = false;
                }
            }
            else if (actionname == "teambuild")
            {
                // A team is built only from a non-empty pstr: status 10 with the false flag and
                // status 11 with the true flag. Both open the team screen and set iswaiting. Any
                // other status does nothing.
                if (actionstatus == 10)
                {
                    Debug.Log(pstr);
                    if (pstr != String.Empty)
                    {
                        SGManager._instance.currenTeam = new Team(pstr, false);
                        TeamManager._instance.OpenTeamInter();

                        TeamManager._instance.iswaiting = true;
                    }
                }
                else if (actionstatus == 11)
                {
                    if (pstr != String.Empty)
                    {
                        SGManager._instance.currenTeam = new Team(pstr, true);
                        TeamManager._instance.OpenTeamInter();

                        TeamManager._instance.iswaiting = true;
                    }
                }
                else
                {
                }
            }
            else if (actionname == "teamquit")
            {
                // Only an empty pstr leads back to the main screen. A non-empty pstr leaves the
                // team screen as it is.
                if (pstr != String.Empty)
                {
                }
                else
                {
                    TeamManager._instance.TeamInterBackMain();
                }
            }
            else if (actionname == "teamleaderchange")
            {
                // Status 11 builds the team with the true flag and any other status with false.
                // This rule is shared by most team branches below. The waiting view is redrawn in
                // both cases.
                if (pstr != String.Empty)
                {
                    if (actionstatus == 11)
                    {
                        SGManager._instance.currenTeam = new Team(pstr, true);
                        TeamManager._instance.UpdateShowTeamWait();
                    }
                    else
                    {
                        SGManager._instance.currenTeam = new Team(pstr, false);
                        TeamManager._instance.UpdateShowTeamWait();
                    }
                }
                else
                {
                }
            }
            else if (actionname == "teamposchange")
            {
                // After a position change, the waiting view is redrawn only while the team status
                // is "wait".
                if (pstr != String.Empty)
                {
                    if (actionstatus == 11)
                    {
                        SGManager._instance.currenTeam = new Team(pstr, true);
                    }
                    else
                    {
                        SGManager._instance.currenTeam = new Team(pstr, false);
                    }

                    if (SGManager._instance.currenTeam.teamstatus == "wait")
                    {
                        TeamManager._instance.UpdateShowTeamWait();
                    }
                }
                else
                {
                }
            }
            else if (actionname == "teamstart")
            {
                // teamstart opens the chooser only for the leader, found by comparing
                // teamleaderUid with the id set in init. Members reach the chooser through
                // teamwaiting below.
                if (pstr != String.Empty)
                {
                    Debug.Log(actionstatus);
                    if (actionstatus == 11)
                    {
                        SGManager._instance.currenTeam = new Team(pstr, true);
                    }
                    else
                    {
                        SGManager._instance.currenTeam = new Team(pstr, false);
                    }

                    Debug.Log(SGManager._instance.currenTeam.teamstatus);
                    if (SGManager._instance.currenTeam.teamstatus == "choosewj")
                    {
                        if (SGManager._instance.currenTeam.teamleaderUid == SGManager._instance.id)
                        {
                            TeamManager._instance.OpenChooseWj();
                            TeamManager._instance.ischoosing = true;
                        }
                    }
                    else if (SGManager._instance.currenTeam.teamstatus == "xielichoosewj")
                    {
                        Debug.Log(SGManager._instance.currenTeam.teamstatus);
                        if (SGManager._instance.currenTeam.teamleaderUid == SGManager._instance.id)
                        {
                            Debug.Log(SGManager._instance.currenTeam.teamstatus);
                            TeamManager._instance.OpenXieliChooseWj();
                            TeamManager._instance.ischoosing = true;
                        }
                    }
                }
                else
                {
                    // An empty pstr with status 10 shows the 至少2人 tip. Other statuses with an
                    // empty pstr do nothing.
                    if (actionstatus == 10)
                    {
                        AllSTipManager._intance.Add("至少2人才能开始");
                    }
                }
            }
            else if (actionname == "teamzhunbei")
            {
                // teamzhunbei follows the status 11 rule and always redraws the waiting view.
                if (pstr != String.Empty)
                {
                    if (actionstatus == 11)
                    {
                        SGManager._instance.currenTeam = new Team(pstr, true);
                        TeamManager._instance.UpdateShowTeamWait();
                    }
                    else
                    {
                        SGManager._instance.currenTeam = new Team(pstr, false);
                        TeamManager._instance.UpdateShowTeamWait();
                    }
                }
                else
                {
                }
            }
            else if (actionname == "teamwaiting")
            {
                // teamwaiting is the polling reply for the team screen and is on the exclusion
                // list at the end, so it never clears isSending.
                if (pstr != String.Empty)
                {
                    if (actionstatus == 11)
                    {
                        SGManager._instance.currenTeam = new Team(pstr, true);
                    }
                    else
                    {
                        SGManager._instance.currenTeam = new Team(pstr, false);
                    }

                    // While the status is "wait", the countdown is read from pstr2, the view is
                    // redrawn and the poll keeps going through iswaiting.
                    if (SGManager._instance.currenTeam.teamstatus == "wait")
                    {
                        TeamManager._instance.CalChazhi(pstr2);
                        TeamManager._instance.UpdateShowTeamWait();
                        TeamManager._instance.iswaiting = true;
                    }
                    else
                    {
                        // Once the status moves on, polling stops. Members, not the leader, open
                        // the matching chooser, as the counterpart of the leader-only check in
                        // teamstart.
                        TeamManager._instance.iswaiting = false;
                        if (SGManager._instance.currenTeam.teamstatus == "choosewj")
                        {
                            if (SGManager._instance.currenTeam.teamleaderUid != SGManager._instance.id)
                            {
                                TeamManager._instance.OpenChooseWj();
                                TeamManager._instance.ischoosing = true;
                            }
                        }
                        else if (SGManager._instance.currenTeam.teamstatus == "xielichoosewj")
                        {
                            if (SGManager._instance.currenTeam.teamleaderUid != SGManager._instance.id)
                            {
                                TeamManager._instance.OpenXieliChooseWj();
                                TeamManager._instance.ischoosing = true;
                            }
                        }
                    }
                }
                else
                {
                    // An empty pstr means the player is no longer in a team. Waiting stops and the
                    // screen returns to the main view.
                    Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!");
                    TeamManager._instance.iswaiting = false;
                    TeamManager._instance.TeamInterBackMain();
                }
            }
            else if (actionname == "teammatch")
            {
                // A non-empty pstr means a team was found: its screen opens and waiting starts.
                // Otherwise matching starts.
                if (pstr != String.Empty)
                {
                    SGManager._instance.currenTeam = new Team(pstr, false);
                    TeamManager._instance.OpenMatachTeamInter();

                    TeamManager._instance.iswaiting = true;
                }
                else
                {
                    TeamManager._instance.StartMatching();
                }
            }
            else if (actionname == "teammatching")
            {
                Debug.Log(pstr2);
                // pstr2 is the queue position, and the label shows the number ahead as wait - 1.
                // For example, 3 shows 2 people ahead. Values of 0 or below leave the label as it
                // was.
                if (pstr2 != String.Empty)
                {
                    var wait = int.Parse(pstr2);
                    if (wait > 0)
                    {
                        Debug.Log(wait);
                        TeamManager._instance.matchl2.text = "前面还有" + (wait - 1) + "人排队";
                    }
                }

                // A non-empty pstr ends matching and opens the team it holds. An empty one keeps
                // matching.
                if (pstr != String.Empty)
                {
                    TeamManager._instance.OverMatching();
                    SGManager._instance.currenTeam = new Team(pstr, false);
                    TeamManager._instance.OpenMatachTeamInter();
                    TeamManager._instance.iswaiting = true;
                }
                else
                {
                    TeamManager._instance.StartMatching();
                }
            }
            else if (actionname == "teammatchcancel")
            {
                // teammatchcancel always ends matching. The team screen still opens when the reply
                // carries a team in pstr.
                if (pstr != String.Empty)
                {
                    TeamManager._instance.OverMatching();
                    SGManager._instance.currenTeam = new Team(pstr, false);
                    TeamManager._instance.OpenMatachTeamInter();
                }
                else
                {
                    TeamManager._instance.OverMatching();
                }
            }
            else if (actionname == "teamchoosing")
            {
                Debug.Log(actionstatus);
                // Status 3 moves everyone to the map, and members also set isteamwaitfighting.
                // Status 4 opens the battle from pstr and pstr2.
                if (actionstatus == 3)
                {
                    TeamManager._instance.ischoosing = false;
                    SGManager._instance.sggame.SetActive(false);
                    SGManager._instance.OpenMap();
                    ZhandouMapManager._instance.isfightover = true;
                    if (SGManager._instance.currenTeam.teamleaderUid != SGManager._instance.id)
                    {
                        ZhandouMapManager._instance.isteamwaitfighting = true;
                    }
                }
                else if (actionstatus == 4)
                {
                    TeamManager._instance.ischoosing = false;
                    SGManager._instance.sggame.SetActive(false);
                    SGManager._instance.OpenZhandou(pstr, pstr2);
                }
                else if (pstr != String.Empty)
                {
                    // Any other status with a non-empty pstr restarts the countdown from pstr2 and
                    // redraws the xieli or normal chooser, following the status 11 rule.
                    TeamManager._instance.CalChazhi(pstr2);
                    if (actionstatus == 11)
                    {
                        SGManager._instance.currenTeam = new Team(pstr, true);
                        TeamManager._instance.UpdateShowXieliChooseWj();
                        TeamManager._instance.ischoosing = true;
                    }
                    else
                    {
                        SGManager._instance.currenTeam = new Team(pstr, false);
                        TeamManager._instance.UpdateShowChooseWj();
                        TeamManager._instance.ischoosing = true;
                    }
                }
                else
                {
                    // An empty pstr ends choosing and goes back to the main team view.
                    TeamManager._instance.ischoosing = false;
                    TeamManager._instance.ChooseWjBackMain();
                }
            }
            else if (actionname == "teamchoose")
            {
                // After the team is refreshed, the tile held in currentmwjp is marked as picked.
                // teamchoosecancel below clears the same mark.
                if (pstr != String.Empty)
                {
                    if (actionstatus == 11)
                    {
                        SGManager._instance.currenTeam = new Team(pstr, true);
                        TeamManager._instance.UpdateShowXieliChooseWj();
                    }
                    else
                    {
                        SGManager._instance.currenTeam = new Team(pstr, false);
                        TeamManager._instance.UpdateShowChooseWj();
                    }

                    SGManager._instance.currentmwjp.wj.isSelect = true;
                    SGManager._instance.currentmwjp.selecticon.gameObject.SetActive(true);
                }
            }
            else if (actionname == "teamchoosecancel")
            {
                // Only a non-empty pstr refreshes the team and unmarks currentmwjp. An empty reply
                // leaves the mark as it was.
                if (pstr != String.Empty)
                {
                    if (actionstatus == 11)
                    {
                        SGManager._instance.currenTeam = new Team(pstr, true);
                        TeamManager._instance.UpdateShowXieliChooseWj();
                    }
                    else
                    {
                        SGManager._instance.currenTeam = new Team(pstr, false);
                        TeamManager._instance.UpdateShowChooseWj();
                    }

                    SGManager._instance.currentmwjp.wj.isSelect = false;
                    SGManager._instance.currentmwjp.selecticon.gameObject.SetActive(false);
                }
            }
            else if (actionname == "teamchoosesure")
            {
                // teamchoosesure only refreshes the team and chooser view. The currentmwjp mark
                // stays as it is.
                if (pstr != String.Empty)
                {
                    if (actionstatus == 11)
                    {
                        SGManager._instance.currenTeam = new Team(pstr, true);
                        TeamManager._instance.UpdateShowXieliChooseWj();
                    }
                    else
                    {
                        SGManager._instance.currenTeam = new Team(pstr, false);
                        TeamManager._instance.UpdateShowChooseWj();
                    }
                }
            }
            else if (actionname == "teamchoosequit")
            {
                // Closes both battle screens, shows sggame and returns the team UI to its main
                // view, whatever the status.
                SGManager._instance.zhandoumap.SetActive(false);
                SGManager._instance.zhandou.SetActive(false);
                SGManager._instance.sggame.SetActive(true);
                TeamManager._instance.ChooseWjBackMain();
            }
            else if (actionname == "searchfriend")
            {
                // A found player is passed as a one-entry list. When nothing is found,
                // SearchCallback gets null rather than an empty list.
                if (pstr != String.Empty)
                {
                    List<Friend> lab = new List<Friend>();
                    lab.Add(new Friend(pstr));
                    FriendsManager._instance.SearchCallback(lab);
                }
                else
                {
                    FriendsManager._instance.SearchCallback(null);
                }
            }
            else if (actionname == "shuaxintuijianfriend")
            {
                Debug.Log(pstr + "..");
                // Recommended friends are '_'-separated in pstr. An empty pstr leaves the list on
                // screen unchanged.
                if (pstr != String.Empty)
                {
                    var die = pstr.Split('_');
                    List<Friend> lff = new List<Friend>();
                    foreach (var str in die)
                    {
                        lff.Add(new Friend(str));
                    }

                    FriendsManager._instance.UpdateShowTuijianOrSearchList(lff);
                }
            }
            else if (actionname == "agreeaddfriend")
            {
                FriendsManager._instance.Updaterequestlist();
            }
            else if (actionname == "disagreeaddfriend")
            {
                FriendsManager._instance.Updaterequestlist();
            }
            else if (actionname == "addblacklist" || actionname == "removeblacklist" ||
                     actionname == "removefriend")
            {
                // Blacklist and friend removal redraw the friend screen only while chat is in the
                // hierarchy.
                if (FriendsManager._instance.chat.activeInHierarchy)
                {
                    FriendsManager._instance.Init();
                }
            }
            else if (actionname == "getcaninvitelist")
            {
                Debug.Log(pstr);
                // The invite list opens only when pstr holds at least one '_'-separated friend.
                if (pstr != String.Empty)
                {
                    List<Friend> lff = new List<Friend>();
                    var ffs = pstr.Split('_');
                    foreach (var ff in ffs)
                    {
                        lff.Add(new Friend(ff));
                    }

                    TeamManager._instance.invitelist.SetActive(true);
                    TeamManager._instance.UpdateShowInviteList(lff);
                }
            }
            else if (actionname == "listeningmsg")
            {
                // Each '_'-separated part of pstrmsg is queued as a Message on newmessage, and
                // islistening is set again afterwards whether or not anything came.
                if (pstrmsg != String.Empty)
                {
                    var laa = pstrmsg.Split('_');

                    foreach (var s in laa)
                    {
                        Message me = new Message(s);
                        FriendsManager._instance.newmessage.Enqueue(me);
                    }
                }

                FriendsManager._instance.islistening = true;
            }
            else if (actionname == "yaoqingqiecuo")
            {
                // yaoqingqiecuo only raises isyaoqingqiecuoing, and the yaoqingqiecuoing replies
                // that follow are handled next.
                isyaoqingqiecuoing = true;
            }
            else if (actionname == "yaoqingqiecuoing")
            {
                // A non-empty pstr closes the friend screen and opens the ban-pick view for the
                // pvp team it holds, with matching marked as running. An empty one keeps the flag
                // raised.
                if (pstr != String.Empty)
                {
                    FriendsManager._instance.friendInter.SetActive(false);
                    SGManager._instance.currentPvpteam = new Pvpteam(pstr);
                    sgmain.SetActive(false);
                    pvpteam.SetActive(true);
                    PvpTeamManager._instance.OpenBp();
                    PvpTeamManager._instance.ismatching = true;
                }
                else
                {
                    isyaoqingqiecuoing = true;
                }
            }
            else if (actionname == "agreezhandouinvite")
            {
                // Status 111 opens pvp ban-pick from pstr. Otherwise a non-empty pstr2 closes
                // every listed screen, leaving only sggame and team, and opens the team from
                // pstr2. Otherwise pstr is shown as a tip.
                if (actionstatus == 111)
                {
                    SGManager._instance.currentPvpteam = new Pvpteam(pstr);
                    sgmain.SetActive(false);
                    pvpteam.SetActive(true);
                    PvpTeamManager._instance.OpenBp();
                    PvpTeamManager._instance.ismatching = true;
                }
                else if (pstr2 != String.Empty)
                {
                    SGManager._instance.chuzhan.SetActive(false);
                    SGManager._instance.mywujiangs.SetActive(false);
                    SGManager._instance.zhandouresult.SetActive(false);
                    SGManager._instance.zhandoumap.SetActive(false);
                    SGManager._instance.sggame.SetActive(true);
                    dianjiangInter.SetActive(false);
                    daoju.SetActive(false);
                    zhaomuInter.SetActive(false);
                    sgmain.SetActive(false);
                    pvpteam.SetActive(false);
                    team.SetActive(true);
                    lianmeng.SetActive(false);

                    SGManager._instance.currenTeam = new Team(pstr2, false);
                    TeamManager._instance.OpenMatachTeamInter();
                    TeamManager._instance.iswaiting = true;
                }
                else
                {
                    AllSTipManager._intance.Add(pstr);
                }
            }
            else if (actionname == "pvpmatch")
            {
                // Status 0 means matching started, so the button shows 取消. Statuses 1 and 2 only
                // show pstr.
                if (actionstatus == 0)
                {
                    PvpTeamManager._instance.matchorcancel.text = "取消";
                    PvpTeamManager._instance.ismatching = true;
                }
                else if (actionstatus == 1)
                {
                    AllSTipManager._intance.Add(pstr);
                }
                else if (actionstatus == 2)
                {
                    AllSTipManager._intance.Add(pstr);
                }
            }
            else if (actionname == "pvpmatchcancel")
            {
                // Both outcomes reset the button to 匹配, but only a status other than 1 also stops
                // matching.
                if (actionstatus == 1)
                {
                    PvpTeamManager._instance.matchorcancel.text = "匹配";
                }
                else
                {
                    PvpTeamManager._instance.matchorcancel.text = "匹配";
                    PvpTeamManager._instance.ismatching = false;
                }
            }
            else if (actionname == "pvpmatching")
            {
                Debug.Log(pstr);

                // Status 111 means the match is complete: matching stops, the ban-pick view closes
                // and the battle opens from pstr2 and pstr3.
                if (actionstatus == 111)
                {
                    PvpTeamManager._instance.ismatching = false;
                    sgmain.SetActive(true);
                    pvpteam.SetActive(false);
                    PvpTeamManager._instance.CloseBp();
                    SGManager._instance.sggame.SetActive(false);
                    SGManager._instance.OpenZhandou(pstr2, pstr3);
                }
                else if (pstr != String.Empty)
                {
                    SGManager._instance.currentPvpteam = new Pvpteam(pstr);
                    // With the main pvp view open, a team found in pstr moves to ban-pick. With
                    // ban-pick already open, the view is refreshed and a non-empty pstr2 moves on
                    // to the battle report.
                    if (PvpTeamManager._instance.main.activeInHierarchy)
                    {
                        PvpTeamManager._instance.matchorcancel.text = "匹配";
                        PvpTeamManager._instance.OpenBp();
                        PvpTeamManager._instance.ismatching = true;
                    }
                    else if (PvpTeamManager._instance.banpickInter.activeInHierarchy)
                    {
                        PvpTeamManager._instance.UpdateShowBp();
                        if (pstr2 != String.Empty)
                        {
                            Debug.Log(pstr2);
                            Debug.Log(pstr3);
                            // pstr2 holds all actions and pstr3 all initial states. The report
                            // starts with the entries at currentPvpteam.index, and iswillfight is
                            // set.
                            SGManager._instance.currentPvpteam.GetAllActions(pstr2);
                            SGManager._instance.currentPvpteam.GetAllInits(pstr3);

                            PvpTeamManager._instance.OpenZhanbaoCloseBP();
                            PvpTeamManager._instance.InitZb();
                            PvpTeamManager._instance.AddZB(SGManager._instance.currentPvpteam.allinits[
                                SGManager._instance.currentPvpteam.index],
                                SGManager._instance.currentPvpteam.allactions[
                                    SGManager._instance.currentPvpteam.index]);

                            PvpTeamManager._instance.iswillfight = true;
                        }
                        else
                        {
                            PvpTeamManager._instance.ismatching = true;
                        }
                    }
                }
                else if (actionstatus == 1)
                {
                    PvpTeamManager._instance.ismatching = true;
                }
                else if (actionstatus == 2)
                {
                    PvpTeamManager._instance.ismatching = false;
                    SGManager._instance.currentPvpteam = null;
                }
            }
            else if (actionname == "pvppick")
            {
                // pvppick and pvppickcancel rebuild the pvp team and the ban-pick view. Status 1
                // also redraws the pick list without a full refresh.
                if (pstr != String.Empty)
                {
                    SGManager._instance.currentPvpteam = new Pvpteam(pstr);
                    PvpTeamManager._instance.UpdateShowBp();

                    if (actionstatus == 1)
                    {
                        PvpTeamManager._instance.UpdateShowWJPickNoFresh();
                    }
                }
            }
            else if (actionname == "pvppickcancel")
            {
                if (pstr != String.Empty)
                {
                    SGManager._instance.currentPvpteam = new Pvpteam(pstr);
                    PvpTeamManager._instance.UpdateShowBp();

                    if (actionstatus == 1)
                    {
                        PvpTeamManager._instance.UpdateShowWJPickNoFresh();
                    }
                }
            }
            else if (actionname == "pvppicksure")
            {
                if (pstr != String.Empty)
                {
                    // pvppicksure does a full redraw of the pick list, then of the ban-pick view.
                    SGManager._instance.currentPvpteam = new Pvpteam(pstr);
                    Debug.Log("-------------------------确认后选人列表");
                    PvpTeamManager._instance.UpdateShowWJPick();
                    PvpTeamManager._instance.UpdateShowBp();
                }
            }
            else if (actionname == "pvphelp")
            {
            }
            else if (actionname == "pvphelpsure")
            {
            }
            else if (actionname == "pvpban")
            {
            }
            else if (actionname == "pvpbansure")
            {
            }
            else if (actionname == "pvpquit")
            {
                // pvpquit leaves the pvp screen, stops matching and drops the current pvp team.
                PvpTeamManager._instance.Back();
                PvpTeamManager._instance.ismatching = false;
                SGManager._instance.currentPvpteam = null;
            }
            else if (actionname == "enterpvp")
            {
                // Both zhudi rank replies store the parsed rank in uzdrk. enterpvp then opens the
                // jingji screen, while getzhudirank goes back from the pvp view.
                SGManager._instance.uzdrk = new Userzhudirank(pstr);
                OpenJingji();
            }
            else if (actionname == "getzhudirank")
            {
                SGManager._instance.uzdrk = new Userzhudirank(pstr);
                PvpTeamManager._instance.Back();
            }
            else if (actionname == "huishoujiyi")
            {
                Debug.Log(pstr);
                // The huishoujiyi panel is closed whether or not a message came.
                if (pstr != string.Empty)
                {
                    AllSTipManager._intance.Add(pstr);
                }

                MyWujiangsManager._instance.huishoujiyi.SetActive(false);
            }
            else if (actionname == "getpaihang")
            {
                // The ranking replies that follow each pass a non-empty pstr to their own open
                // method. An empty pstr opens nothing.
                if (pstr != string.Empty)
                {
                    OpenPaihang(pstr);
                }
            }
            else if (actionname == "getpaihang2")
            {
                if (pstr != string.Empty)
                {
                    OpenPaihang2(pstr);
                }
            }
            else if (actionname == "getpaihang3")
            {
                if (pstr != string.Empty)
                {
                    OpenPaihang3(pstr);
                }
            }
            else if (actionname == "getzhurongrank")
            {
                if (pstr != string.Empty)
                {
                    OpenPaihangZhurong(pstr);
                }
            }
            else if (actionname == "getnvwarank")
            {
                if (pstr != string.Empty)
                {
                    OpenPaihangnvwa(pstr);
                }
            }
            else if (actionname == "getchiyourank")
            {
                if (pstr != string.Empty)
                {
                    OpenPaihangchiyou(pstr);
                }
            }
            else if (actionname == "getpangurank")
            {
                if (pstr != string.Empty)
                {
                    OpenPaihangpangu(pstr);
                }
            }
            else if (actionname == "getxielirank")
            {
                if (pstr != string.Empty)
                {
                    OpenPaihangxieli(pstr);
                }
            }
            else if (actionname == "getxielirankjian")
            {
                if (pstr != string.Empty)
                {
                    OpenPaihangxieliJjian(pstr);
                }
            }
            else if (actionname == "getxielirankce")
            {
                if (pstr != string.Empty)
                {
                    OpenPaihangxieliCe(pstr);
                }
            }
            else if (actionname == "getxielirankqi")
            {
                if (pstr != string.Empty)
                {
                    OpenPaihangxieliQi(pstr);
                }
            }
            else if (actionname == "getxielirankqiang")
            {
                if (pstr != string.Empty)
                {
                    OpenPaihangxieliQiang(pstr);
                }
            }
            else if (actionname == "getmingpian")
            {
                // The content check is on pstr, but the wujiang list comes from pstr2 split on
                // '|'. Each part becomes a Wujiang with an empty second argument, and then the
                // mingpian screen opens.
                if (pstr != string.Empty)
                {
                    var wujiangs = pstr2.Split('|');
                    List<Wujiang> lw = new List<Wujiang>();

                    foreach (var janghunid in wujiangs)
                    {
                        lw.Add(new Wujiang(janghunid, String.Empty));
                    }

                    FriendsManager._instance.mingpianInter.SetActive(true);
                    FriendsManager._instance.InitMingpian(pstr, lw);
                }
            }
            else if (actionname == "getzhudizhanbao")
            {
                // pstr is ';'-separated. An empty pstr passes an empty list to Zhudizhanbao,
                // because the split result is only used when pstr has content.
                var strs = pstr.Split(';');
                List<Zhanbao> zbs = new List<Zhanbao>();
                if (pstr != string.Empty)
                {
                    foreach (var str in strs)
                    {
                        zbs.Add(new Zhanbao(str));
                    }
                }

                Zhudizhanbao(zbs);
            }
            else if (actionname == "getzhudipaihang")
            {
                if (pstr != string.Empty)
                {
                    ZhudiPaihang(pstr);
                }
            }
            else if (actionname == "mapliuyan")
            {
                // Status 10 shows the one-comment-per-hour tip. Any other status reloads the
                // comments from a non-empty pstr and shows 评论成功 even if pstr was empty.
                if (actionstatus == 10)
                {
                    AllSTipManager._intance.Add("需要间隔1小时才能再次评论");
                }
                else
                {
                    if (pstr != string.Empty)
                    {
                        List<Message> lm = new List<Message>();
                        var das = pstr.Split('_');

                        foreach (var zhang in das)
                        {
                            lm.Add(new Message(zhang, true));
                        }

                        FriendsManager._instance.InitMapliuyan(lm);
                    }

                    AllSTipManager._intance.Add("评论成功");
                }
            }
            else if (actionname == "mapliuyanagree")
            {
                // The agree reply reloads the comments the same way and always shows the 点赞成功 tip.
                if (pstr != string.Empty)
                {
                    List<Message> lm = new List<Message>();
                    var das = pstr.Split('_');

                    foreach (var zhang in das)
                    {
                        lm.Add(new Message(zhang, true));
                    }

                    FriendsManager._instance.InitMapliuyan(lm);
                }

                AllSTipManager._intance.Add("点赞成功");
            }
            else if (actionname == "getmapliuyanzhanyi")
            {
                // The comment loads always call InitMapliuyan, with an empty list when pstr is
                // empty, so old comments are cleared from view.
                if (pstr != string.Empty)
                {
                    List<Message> lm = new List<Message>();
                    var das = pstr.Split('_');

                    foreach (var zhang in das)
                    {
                        lm.Add(new Message(zhang, true));
                    }

                    FriendsManager._instance.InitMapliuyan(lm);
                }
                else
                {
                    List<Message> lm = new List<Message>();

                    FriendsManager._instance.InitMapliuyan(lm);
                }
            }
            else if (actionname == "getmapliuyan")
            {
                if (pstr != string.Empty)
                {
                    List<Message> lm = new List<Message>();
                    var das = pstr.Split('_');

                    foreach (var zhang in das)
                    {
                        lm.Add(new Message(zhang, true));
                    }

                    FriendsManager._instance.InitMapliuyan(lm);
                }
                else
                {
                    List<Message> lm = new List<Message>();

                    FriendsManager._instance.InitMapliuyan(lm);
                }
            }
            //武将留言
            else if (actionname == "wujiangliuyan")
            {
                // The wujiang comment branches repeat the map comment rules and use the same
                // InitMapliuyan view.
                if (actionstatus == 10)
                {
                    AllSTipManager._intance.Add("需要间隔1小时才能再次评论");
                }
                else
                {
                    if (pstr != string.Empty)
                    {
                        List<Message> lm = new List<Message>();
                        var das = pstr.Split('_');

                        foreach (var zhang in das)
                        {
                            lm.Add(new Message(zhang, true));
                        }

                        FriendsManager._instance.InitMapliuyan(lm);
                    }

                    AllSTipManager._intance.Add("评论成功");
                }
            }
            else if (actionname == "wujiangliuyanagree")
            {
                if (pstr != string.Empty)
                {
                    List<Message> lm = new List<Message>();
                    var das = pstr.Split('_');

                    foreach (var zhang in das)
                    {
                        lm.Add(new Message(zhang, true));
                    }

                    FriendsManager._instance.InitMapliuyan(lm);
                }

                AllSTipManager._intance.Add("点赞成功");
            }

            else if (actionname == "getwujiangliuyan")
            {
                if (pstr != string.Empty)
                {
                    List<Message> lm = new List<Message>();
                    var das = pstr.Split('_');

                    foreach (var zhang in das)
                    {
                        lm.Add(new Message(zhang, true));
                    }

                    FriendsManager._instance.InitMapliuyan(lm);
                }
                else
                {
                    List<Message> lm = new List<Message>();

                    FriendsManager._instance.InitMapliuyan(lm);
                }
            }
            else if (actionname == "getwujiangrank")
            {
                // getwujiangrank passes a non-empty pstr to InitWujiangrank, and getpvprank below
                // does the same with PvpTeamManager.Rank.
                if (pstr != string.Empty)
                {
                    FriendsManager._instance.InitWujiangrank(pstr);
                }
            }
            else if (actionname == "getpvprank")
            {
                if (pstr != string.Empty)
                {
                    PvpTeamManager._instance.Rank(pstr);
                }
                
            }
            else if (actionname == "neigou")
            {
                // Statuses 1 and 2 both count as settled: the receipt list is cleared, pstr shown
                // and the shop redrawn. checkInter closes for every status.
                if (actionstatus == 1 || actionstatus == 2)
                {
                    SGManager._instance.RemoveReceiptList();
                    AllSTipManager._intance.Add(pstr);
                    UpdateShowShop();
                }

                FriendsManager._instance.checkInter.SetActive(false);
            }
            else if (actionname == "checktimeoutdingdan")
            {
                // Same settlement rule as neigou, without the shop redraw.
                if (actionstatus == 1 || actionstatus == 2)
                {
                    SGManager._instance.RemoveReceiptList();
                    AllSTipManager._intance.Add(pstr);
                }

                FriendsManager._instance.checkInter.SetActive(false);
            }
            else if (actionname == "getggzjinfo")
            {
                // Status 0 with content opens the guoguanzhanjiang screen. Other statuses show
                // pstr, or the fixed 暂时无法进入 tip when pstr is empty.
                if (actionstatus == 0)
                {
                    if (pstr != string.Empty)
                    {
                        OpenGuoguanzhanjiang(pstr);
                    }
                }
                else if (pstr != string.Empty)
                {
                    AllSTipManager._intance.Add(pstr);
                }
                else
                {
                    AllSTipManager._intance.Add("暂时无法进入");
                }
            }
            else if (actionname == "getjingcaiinfo")
            {
                if (actionstatus == 0)
                {
                    if (pstr != string.Empty)
                    {
                        // For status 0, whatever pstr2 the server sent is replaced with
                        // "0_pvpzd_gongdazhudi_0_" plus pstr before OpenJingcai runs.
                        pstr2 = "0_pvpzd_gongdazhudi_0_" + pstr;
                        OpenJingcai(pstr, pstr2, pstr3, pstr4, pstr5);
                    }
                }
                else if (actionstatus == 1)
                {
                    if (pstr != string.Empty)
                    {
                        // For status 1, pstr2 holds the two team gold totals, comma-separated. It
                        // is saved, and OpenJingcai gets an empty pstr2. The totals are written
                        // afterwards, for example "300,500" sets goldteam1 to 300 and goldteam2 to
                        // 500.
                        string ss = string.Empty;
                        if (pstr2 != string.Empty)
                        {
                            ss = pstr2;
                        }

                        pstr2 = string.Empty;

                        OpenJingcai(pstr, pstr2, pstr3, pstr4, pstr5);
                        if (ss != string.Empty)
                        {
                            var aa = ss.Split(',');
                            JingcaiManager._instance.goldteam1.text = aa[0];
                            JingcaiManager._instance.goldteam2.text = aa[1];
                        }
                    }
                }
                else if (pstr != string.Empty)
                {
                    AllSTipManager._intance.Add(pstr);
                }
                else
                {
                    AllSTipManager._intance.Add("暂时无法进入");
                }
            }
            else if (actionname == "jingcaisure")
            {
                // Status 0 refreshes the gold labels before JingcaiSureOver gets pstr. Any other
                // status only shows pstr.
                if (actionstatus == 0)
                {
                    UpdateGLD();
                    JingcaiManager._instance.JingcaiSureOver(pstr);
                }
                else
                {
                    AllSTipManager._intance.Add(pstr);
                }
            }
            else if (actionname == "savejianghunye")
            {
                if (pstr != string.Empty)
                {
                    AllSTipManager._intance.Add(pstr);
                }
            }
            else if (actionname == "deletejianghunye")
            {
                JianghunyeManager._instance.Back();
            }
            else if (actionname == "equipjianghunye")
            {
                // The jianghunye screen closes first. Then the equip steps of equipjianghun run
                // with the same slots (pstr jianghun, pstr2 wujiang).
                JianghunyeManager._instance.Back();
                SGManager._instance.JianghunChanges(pstr);
                SGManager._instance.WujiangChanges(pstr2);
                MyWujiangsManager._instance.selectedWJ =
                    SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                MyWujiangsManager._instance.UpdateShowWujiangJianghun(MyWujiangsManager._instance.selectedWJ, false);
                SGManager._instance.JianghunZhengli();
            }
            else if (actionname == "weipai")
            {
                if (pstr != string.Empty)
                {
                    AllSTipManager._intance.Add(pstr);
                    InitWeipai();
                }
            }
            else if (actionname == "lianmeng")
            {
                // Status 1 opens the no-lianmeng view and status 2 the lianmeng view, both from
                // pstr.
                if (actionstatus == 1)
                {
                    OpenNoLianmeng(pstr);
                }
                else if (actionstatus == 2)
                {
                    OpenLianmeng(pstr);
                }
            }
            else if (actionname == "newlianmeng")
            {
                // The lianmeng management replies that follow all reopen the lianmeng view from
                // pstr on status 1. Other statuses do nothing.
                if (actionstatus == 1)
                {
                    OpenLianmeng(pstr);
                }
            }
            else if (actionname == "kaolaolianmeng")
            {
                if (actionstatus == 1)
                {
                    OpenLianmeng(pstr);
                }
            }
            else if (actionname == "lianmengzhuzi")
            {
                if (actionstatus == 1)
                {
                    OpenLianmeng(pstr);
                }
            }
            else if (actionname == "agreelianmengrequest")
            {
                if (actionstatus == 1)
                {
                    OpenLianmeng(pstr);
                }
            }
            else if (actionname == "noagreelianmengrequest")
            {
                if (actionstatus == 1)
                {
                    OpenLianmeng(pstr);
                }
            }
            else if (actionname == "zhuchulianmeng")
            {
                if (actionstatus == 1)
                {
                    OpenLianmeng(pstr);
                }
            }
            else if (actionname == "shengzhilianmeng")
            {
                if (actionstatus == 1)
                {
                    OpenLianmeng(pstr);
                }
            }
            else if (actionname == "jiangzhilianmeng")
            {
                if (actionstatus == 1)
                {
                    OpenLianmeng(pstr);
                }
            }
            else if (actionname == "quitlianmeng")
            {
                // quitlianmeng closes the lianmeng view without reading the status.
                CloseLianmeng();
            }
            else if (actionname == "lianmengshoubei")
            {
                if (actionstatus == 1)
                {
                    // Reopens the lianmeng view, switches to its judian part and closes the judian
                    // settings.
                    OpenLianmeng(pstr);
                    LianmengManager._instance.OnClickLianmengjudian();
                    LianmengManager._instance.CloseJudianShezhi();
                }
            }
            else if (actionname == "shuaxinjudianenemy")
            {
                if (actionstatus == 1)
                {
                    LianmengManager._instance.lianmeng = new Lianmeng(pstr);
                }
            }
            else if (actionname == "getlianmenginfo")
            {
                // isSending is cleared at the start of this branch. getlianmenginfo is on the
                // exclusion list, so the final reset does not run for it.
                isSending = false;
                if (actionstatus == 1)
                {
                    LianmengManager._instance.lianmeng = new Lianmeng(pstr);
                    LianmengManager._instance.OpenChooseEnemy();
                }
            }
            else if (actionname == "getlianmengxuanzhanlist")
            {
                // A non-empty pstr is passed to UpdateChooseEnemy to fill the xuanzhan list.
                if (pstr != string.Empty)
                {
                    LianmengManager._instance.UpdateChooseEnemy(pstr);
                }
            }
            else if (actionname == "gongdajudian")
            {
                // Status 1 opens the gongdajudian view and sets issenggdzding. Other statuses show
                // pstr.
                if (actionstatus == 1)
                {
                    LianmengManager._instance.OpenGongdajudian(pstr);
                    LianmengManager._instance.issenggdzding = true;
                }
                else
                {
                    AllSTipManager._intance.Add(pstr);
                }
            }
            else if (actionname == "gongdajudianing")
            {
                // While status is 1 the view is updated and issenggdzding stays set. Any other
                // status closes the view.
                if (actionstatus == 1)
                {
                    LianmengManager._instance.UpdateGongdaJudian(new Gongdajudian(pstr));
                    LianmengManager._instance.issenggdzding = true;
                }
                else
                {
                    LianmengManager._instance.CloseGongdajudian();
                }
            }
            else if (actionname == "gongdajudiangongda")
            {
                if (actionstatus == 1)
                {
                    // The battle replies from here on share one pattern: on status 1, chuzhan and
                    // sggame close and OpenZhandou gets pstr and pstr2.
                    SGManager._instance.chuzhan.SetActive(false);
                    SGManager._instance.sggame.SetActive(false);
                    SGManager._instance.OpenZhandou(pstr, pstr2);
                }
            }
            else if (actionname == "gongdajudianzhushuai")
            {
                if (actionstatus == 1)
                {
                    SGManager._instance.chuzhan.SetActive(false);
                    SGManager._instance.sggame.SetActive(false);
                    SGManager._instance.OpenZhandou(pstr, pstr2);
                }
            }
            else if (actionname == "tiaozhanboss")
            {
                if (actionstatus == 1)
                {
                    SGManager._instance.chuzhan.SetActive(false);
                    SGManager._instance.sggame.SetActive(false);
                    SGManager._instance.OpenZhandou(pstr, pstr2);
                }
            }
            else if (actionname == "lianmengboss")
            {
                // lianmengboss and lianmengxuanzhan clear isSending themselves, since both are on
                // the exclusion list, and on status 1 move from enemy choice to Gongdajudian.
                isSending = false;
                if (actionstatus == 1)
                {
                    LianmengManager._instance.CloseChooseEnemy();
                    LianmengManager._instance.Gongdajudian();
                }
            }
            else if (actionname == "lianmengxuanzhan")
            {
                isSending = false;
                if (actionstatus == 1)
                {
                    LianmengManager._instance.CloseChooseEnemy();
                    LianmengManager._instance.Gongdajudian();
                }
            }
            else if (actionname == "updatejianghunyename")
            {
                if (actionstatus == 1)
                {
                    AllSTipManager._intance.Add("修改成功");
                }
            }
            else if (actionname == "usenomapdaoju")
            {
                // Status 1 closes the item screen and shows 使用成功.
                if (actionstatus == 1)
                {
                    CloseDaoju();
                    AllSTipManager._intance.Add("使用成功");
                }
            }
            else if (actionname == "baguazhen")
            {
                // baguazhen and updatebaguazhen read pstr only when status is 1 and pstr is not
                // empty.
                if (actionstatus == 1)
                {
                    if (pstr != string.Empty)
                    {
                        LianmengManager._instance.InitBaguazhen(pstr);
                    }
                }
            }
            else if (actionname == "updatebaguazhen")
            {
                if (actionstatus == 1)
                {
                    if (pstr != string.Empty)
                    {
                        LianmengManager._instance.UpdateBaguazhenInfo(pstr);
                    }
                }
            }
            else if (actionname == "baguazhenfight")
            {
                if (actionstatus == 1)
                {
                    SGManager._instance.chuzhan.SetActive(false);
                    SGManager._instance.sggame.SetActive(false);
                    SGManager._instance.OpenZhandou(pstr, pstr2);
                }
            }
            else if (actionname == "zhanyifight")
            {
                if (actionstatus == 1)
                {
                    SGManager._instance.chuzhan.SetActive(false);
                    SGManager._instance.sggame.SetActive(false);
                    SGManager._instance.OpenZhandou(pstr, pstr2);
                }
            }
            else if (actionname == "zhanyishijianfight")
            {
                if (actionstatus == 1)
                {
                    SGManager._instance.chuzhan.SetActive(false);
                    SGManager._instance.sggame.SetActive(false);
                    SGManager._instance.OpenZhandou(pstr, pstr2);
                }
            }
            else if (actionname == "openzhandoujilu")
            {
                // The record and gongxian views that follow open only with status 1 and a
                // non-empty pstr.
                Debug.Log(actionstatus + " " + pstr);
                if (actionstatus == 1)
                {
                    if (pstr != string.Empty)
                    {
                        LianmengManager._instance.OpenZhandoujilu(pstr);
                    }
                }
            }
            else if (actionname == "openbaguagongxian")
            {
                if (actionstatus == 1)
                {
                    if (pstr != string.Empty)
                    {
                        LianmengManager._instance.OpenBaguaGongxian(pstr);
                    }
                }
            }
            else if (actionname == "openyuanzhenggongxian")
            {
                if (actionstatus == 1)
                {
                    if (pstr != string.Empty)
                    {
                        LianmengManager._instance.OpenYuanzhengGongxian(pstr);
                    }
                }
            }
            else if (actionname == "openshangluozhangong")
            {
                if (actionstatus == 1)
                {
                    if (pstr != string.Empty)
                    {
                        LianmengManager._instance.OpenShangluoZhangong(pstr);
                    }
                }
            }
            else if (actionname == "getbaguabaozanginfo")
            {
                // The bagua baozang info is loaded from a non-empty pstr.
                if (pstr != string.Empty)
                {
                    LianmengManager._instance.InitBaguabaozang(pstr);
                }
            }
            else if (actionname == "openbaguabaozang")
            {
                // Opening a baozang shows the chest from pstr and reloads the baozang info from
                // pstr2 when present. The yuanzheng and shangluo baozang branches follow the same
                // two-slot pattern.
                if (pstr != string.Empty)
                {
                    LianmengManager._instance.OpenBaoxiang(pstr);
                    if (pstr2 != string.Empty)
                    {
                        LianmengManager._instance.InitBaguabaozang(pstr2);
                    }
                }
            }
            else if (actionname == "getjianghuncelue")
            {
                // Load, delete and rename of a jianghun celue all redraw from pstr. After a
                // delete, an empty pstr closes the celue screen instead.
                if (pstr != string.Empty)
                {
                    FriendsManager._instance.InitJianghunCelue(pstr);
                }
            }
            else if (actionname == "deletejianghuncelue")
            {
                if (pstr != string.Empty)
                {
                    FriendsManager._instance.InitJianghunCelue(pstr);
                }
                else
                {
                    FriendsManager._instance.jianghuncelueInter.SetActive(false);
                }
            }
            else if (actionname == "changejianghunceluename")
            {
                if (pstr != string.Empty)
                {
                    FriendsManager._instance.InitJianghunCelue(pstr);
                }
            }
            else if (actionname == "usejianghuncelue")
            {
                // Status 1 closes the celue screen, re-reads the selected wujiang and redraws its
                // jianghun.
                if (actionstatus == 1)
                {
                    FriendsManager._instance.jianghuncelueInter.SetActive(false);
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    MyWujiangsManager._instance.UpdateShowWujiangJianghun(MyWujiangsManager._instance.selectedWJ, false);
                }
            }
            else if (actionname == "getjianghunfangan")
            {
                if (pstr != string.Empty)
                {
                    MyWujiangsManager._instance.InitJianghunye(pstr);
                }
            }
            else if (actionname == "changefangantotongyong")
            {
                // Both fangan changes close jianghunyeinter and show 修改成功 on status 1.
                if (actionstatus == 1)
                {
                    SGManager._instance.jianghunyeinter.SetActive(false);
                    AllSTipManager._intance.Add("修改成功");
                }
            }
            else if (actionname == "changefangantozhuanshu")
            {
                if (actionstatus == 1)
                {
                    SGManager._instance.jianghunyeinter.SetActive(false);
                    AllSTipManager._intance.Add("修改成功");
                }
            }
            else if (actionname == "sheweichangyong")
            {
                // The list is redrawn and the wujiang re-read. The button then reads 取消 when
                // ischangyong is 1 and 常用 otherwise.
                MyWujiangsManager._instance.UpdateMywujiang();
                MyWujiangsManager._instance.selectedWJ =
                    SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                if (MyWujiangsManager._instance.selectedWJ.ischangyong == 1)
                {
                    MyWujiangsManager._instance.changyonglb.text = "取消";
                }
                else
                {
                    MyWujiangsManager._instance.changyonglb.text = "常用";
                }
            }
            else if (actionname == "yuanzhengbuy" || actionname == "yuanzhengsale" ||
                     actionname == "yuanzhengequip" || actionname == "yuanzhengxiexia" ||
                     actionname == "yuanzhengsuoding" ||
                     actionname == "yuanzhengshoplevelup" || actionname == "yuanzhengshoprefresh")
            {
                // Each yuanzheng shop action redraws the shop from the Yuanzheng parsed from pstr
                // on status 1.
                if (actionstatus == 1)
                {
                    var yz = new Yuanzheng(pstr);
                    YuanzhengManager._instance.UpdateShowShopInter(yz);
                }
            }
            else if (actionname == "openyuanzhengshop")
            {
                // The shop opens from pstr on status 1, and a non-empty pstr2 is shown as a tip.
                if (actionstatus == 1)
                {
                    Yuanzheng yz = new Yuanzheng(pstr);
                    LianmengManager._instance.OpenYuanzhengShop(yz);
                    if (pstr2 != string.Empty)
                    {
                        AllSTipManager._intance.Add(pstr2);
                    }
                }
            }
            else if (actionname == "yuanzheng")
            {
                if (actionstatus == 1)
                {
                    if (pstr != string.Empty)
                    {
                        LianmengManager._instance.InitYuanzheng(pstr);
                    }
                }
            }
            else if (actionname == "updateyuanzheng")
            {
                if (actionstatus == 1)
                {
                    if (pstr != string.Empty)
                    {
                        LianmengManager._instance.UpdateYuanzhengMapInfo(pstr);
                    }
                }
            }
            else if (actionname == "getyuanzhengwujianghp")
            {
                // pstr is '_'-separated hp values. yuanzhenghps is cleared and refilled before
                // YuanzhengChuzhan, and getshangluowjhp fills the same list for ShangluoChuzhan.
                if (pstr != string.Empty)
                {
                    SGManager._instance.yuanzhenghps.Clear();
                    var ss = pstr.Split('_');
                    foreach (var s in ss)
                    {
                        SGManager._instance.yuanzhenghps.Add(s);
                    }

                    SGManager._instance.YuanzhengChuzhan();
                }
            }
            else if (actionname == "yuanzhengfight")
            {
                if (actionstatus == 1)
                {
                    // yuanzheng and shangluo fights both record the start time and a 180
                    // remaining-second count before the battle opens.
                    LianmengManager._instance.yuanzhengsttime = System.DateTime.Now;
                    LianmengManager._instance.yuanzhengshengyusecond = 180;
                    SGManager._instance.chuzhan.SetActive(false);
                    SGManager._instance.sggame.SetActive(false);
                    SGManager._instance.OpenZhandou(pstr, pstr2);
                }
            }
            else if (actionname == "getyuanzhengbaozanginfo")
            {
                if (pstr != string.Empty)
                {
                    LianmengManager._instance.InitYuanzhengbaozang(pstr);
                }
            }
            else if (actionname == "openyuanzhengbaozang")
            {
                if (pstr != string.Empty)
                {
                    LianmengManager._instance.OpenYuanzhengBaoxiang(pstr);
                    if (pstr2 != string.Empty)
                    {
                        LianmengManager._instance.InitYuanzhengbaozang(pstr2);
                    }
                }
            }
            else if (actionname == "getshangluobaozanginfo")
            {
                if (pstr != string.Empty)
                {
                    LianmengManager._instance.InitShangluobaozang(pstr);
                }
            }
            else if (actionname == "openshangluobaozang")
            {
                if (pstr != string.Empty)
                {
                    LianmengManager._instance.OpenShangluoBaoxiang(pstr);
                    if (pstr2 != string.Empty)
                    {
                        LianmengManager._instance.InitShangluobaozang(pstr2);
                    }
                }
            }
            else if (actionname == "openyuanzhengzhandoujilu")
            {
                Debug.Log(actionstatus + " " + pstr);
                if (actionstatus == 1)
                {
                    if (pstr != string.Empty)
                    {
                        LianmengManager._instance.OpenYuanzhengZhandoujilu(pstr);
                    }
                }
            }
            else if (actionname == "getzhuanshuyuanzhenginfo" || actionname == "getzhuanshushangluoinfo")
            {
                // Both zhuanshu info replies feed UpdateShangluoOrYuanzhengXiaoguo.
                if (pstr != string.Empty)
                {
                    MyWujiangsManager._instance.UpdateShangluoOrYuanzhengXiaoguo(pstr);
                }
            }
            else if (actionname == "getzhuanshuinfo")
            {
                if (pstr != string.Empty)
                {
                    MyWujiangsManager._instance.GaojieJuexing(pstr);
                }
            }
            else if (actionname == "zhuanshulevelup")
            {
                if (pstr != string.Empty)
                {
                    // The wujiang is re-read by id before UpdateGaojieJuexing uses pstr.
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    MyWujiangsManager._instance.UpdateGaojieJuexing(pstr);
                }
            }
            else if (actionname == "checkyuanzhengisfirst")
            {
                // Both outcomes clear isSending first, because this name is on the exclusion list.
                // Status 1 calls OnClickYuanzheng and any other status calls Yuanzheng.
                if (actionstatus == 1)
                {
                    isSending = false;
                    LianmengManager._instance.OnClickYuanzheng();
                }
                else
                {
                    isSending = false;
                    LianmengManager._instance.Yuanzheng();
                }
            }
            else if (actionname == "checkshangluoisfirst")
            {
                // Same pattern for shangluo: OnClickShangluo on status 1, EnterShangluo otherwise.
                if (actionstatus == 1)
                {
                    isSending = false;
                    LianmengManager._instance.OnClickShangluo();
                }
                else
                {
                    isSending = false;
                    LianmengManager._instance.EnterShangluo();
                }
            }
            else if (actionname == "getzhudiinfo")
            {
                if (pstr != string.Empty)
                {
                    // getzhudiinfo passes an empty second argument. zdzdjieguo below passes pstr2.
                    Updatezhudixiangxi(pstr, String.Empty);
                }
            }
            else if (actionname == "zdzdjieguo")
            {
                if (pstr != string.Empty)
                {
                    // Cancels the chuzhan screen, redraws the zhudi details from pstr and pstr2
                    // and clears isSending. UpdateGongdazhudi runs only when userzhudi.AllOver()
                    // is true.
                    SGManager._instance.ChuzhanCancel();
                    Updatezhudixiangxi(pstr, pstr2);
                    isSending = false;
                    if (SGManager._instance.userzhudi.AllOver())
                    {
                        Debug.Log(3);
                        _instance.UpdateGongdazhudi();
                    }
                }
            }
            else if (actionname == "getyuanzhengnandu")
            {
                // Getting and setting nandu both reopen the nandu view from pstr on status 1.
                // Setting also shows 设置成功.
                if (actionstatus == 1)
                {
                    LianmengManager._instance.OpenYuanzhengNandu(pstr);
                }
            }
            else if (actionname == "setyuanzhengnandu")
            {
                if (actionstatus == 1)
                {
                    LianmengManager._instance.OpenYuanzhengNandu(pstr);
                    AllSTipManager._intance.Add("设置成功");
                }
            }
            else if (actionname == "getshangluonandu")
            {
                if (actionstatus == 1)
                {
                    LianmengManager._instance.OpenShangluoNandu(pstr);
                }
            }
            else if (actionname == "setshangluonandu")
            {
                if (actionstatus == 1)
                {
                    LianmengManager._instance.OpenShangluoNandu(pstr);
                    AllSTipManager._intance.Add("设置成功");
                }
            }
            else if (actionname == "getlianmengpowerrank")
            {
                // The lianmeng rank replies open their own view from a non-empty pstr.
                if (pstr != string.Empty)
                {
                    OpenPaihangLianmengPower(pstr);
                }
            }

            else if (actionname == "getlianmengbaguarank")
            {
                if (pstr != string.Empty)
                {
                    OpenPaihangLianmengBgua(pstr);
                }
            }
            else if (actionname == "getlianmengyuanzhengrank")
            {
                if (pstr != string.Empty)
                {
                    OpenPaihangLianmengYuanzheng(pstr);
                }
            }
            else if (actionname == "openhanshibaozang" || actionname == "changedajiang"
                                                       || actionname == "choosehanshibaozang" ||
                                                       actionname == "nextcengbaozang")
            {
                // All four hanshibaozang actions rebuild UserHanshiBaozang from pstr and enter it
                // again.
                Debug.Log(actionname);
                Debug.Log(pstr + "11");
                if (pstr != String.Empty)
                {
                    var uhb = new UserHanshiBaozang(pstr);
                    EnterHanshibaozang(uhb);
                }
            }
            else if (actionname == "entershangluo")
            {
                if (actionstatus == 1)
                {
                    // Status 1 opens taofa from pstr and fills the resource UI from pstr2.
                    LianmengManager._instance.OpenTaofa(pstr);
                    TaofaManager._instance.UpdateZiyuanUI(pstr2);
                }
            }
            else if (actionname == "getshangluonodeqingbao")
            {
                if (pstr != String.Empty)
                {
                    // getshangluonodeqingbao fills the node qingbao view from a non-empty pstr.
                    TaofaManager._instance.InitNodeQingbao(pstr);
                }
            }
            else if (actionname == "getshangluowjhp")
            {
                if (pstr != string.Empty)
                {
                    if (pstr != string.Empty)
                    {
                        SGManager._instance.yuanzhenghps.Clear();
                        var ss = pstr.Split('_');
                        foreach (var s in ss)
                        {
                            SGManager._instance.yuanzhenghps.Add(s);
                        }

                        SGManager._instance.ShangluoChuzhan();
                    }
                }
            }
            else if (actionname == "shangluofight")
            {
                Debug.Log("aaa" + actionstatus);
                if (actionstatus == 1)
                {
                    LianmengManager._instance.yuanzhengsttime = System.DateTime.Now;
                    LianmengManager._instance.yuanzhengshengyusecond = 180;
                    SGManager._instance.chuzhan.SetActive(false);
                    SGManager._instance.sggame.SetActive(false);
                    SGManager._instance.OpenZhandou(pstr, pstr2);
                }
            }
            else if (actionname == "updateshangluo")
            {
                // Status 1 redraws the map from pstr and resources from pstr2. Node qingbao from
                // pstr3 is applied only while that panel is in the hierarchy.
                if (actionstatus == 1)
                {
                    TaofaManager._instance.UpdateMap(pstr);
                    TaofaManager._instance.UpdateZiyuanUI(pstr2);
                    if (pstr3 != string.Empty)
                    {
                        Debug.Log(pstr3);
                        if (TaofaManager._instance.qingbao.activeInHierarchy)
                        {
                            TaofaManager._instance.UpdateNodeQingbao(pstr3);
                        }
                    }
                }
            }
            else if (actionname == "shangluoxunlianlvup")
            {
                if (pstr != string.Empty)
                {
                    TaofaManager._instance.UpdateZiyuanUI(pstr);
                    TaofaManager._instance.UpdateXunlian();
                    // After the xunlian redraw, choosexunlian is looked up again by name, so the
                    // description shows the upgraded item. shangluokejilvup below does the same
                    // for choosekeji.
                    TaofaManager._instance.choosexunlian =
                        TaofaManager._instance.GetShangluoItem(TaofaManager._instance.choosexunlian.name);
                    TaofaManager._instance.UpdateShowShangluoXunlianDesc(TaofaManager._instance.choosexunlian);
                }
            }
            else if (actionname == "opensmap")
            {
                if (pstr != string.Empty)
                {
                    TaofaManager._instance.InitSmap(pstr);
                }
            }
            else if (actionname == "getlianmengkeji")
            {
                if (pstr != string.Empty)
                {
                    TaofaManager._instance.Openkeji(pstr);
                }
            }
            else if (actionname == "shangluokejilvup")
            {
                if (pstr != string.Empty)
                {
                    TaofaManager._instance.UpdateLianmengKeji(pstr);
                    TaofaManager._instance.UpdateKeji();
                    TaofaManager._instance.choosekeji =
                        TaofaManager._instance.GetLianmengItem(TaofaManager._instance.choosekeji.name);
                    TaofaManager._instance.UpdateShowShangluoKejiDesc(TaofaManager._instance.choosekeji);
                }
            }
            else if (actionname == "juanxiantong" || actionname == "juanxianyin")
            {
                // Both juanxian replies take resources from pstr and keji data from pstr2.
                if (pstr != string.Empty)
                {
                    TaofaManager._instance.UpdateZiyuanUI(pstr);
                    TaofaManager._instance.UpdateLianmengKeji(pstr2);
                }
            }
            else if (actionname == "getshangluoachieve")
            {
                if (pstr != string.Empty)
                {
                    TaofaManager._instance.OpenAchieve(pstr, pstr2);
                }
            }
            else if (actionname == "fangqishangluonode")
            {
                // Status 1 closes the node qingbao, redraws map and resources, hides xiangxi and
                // shows 放弃完毕.
                if (actionstatus == 1)
                {
                    TaofaManager._instance.CloseNodeQingbao();
                    TaofaManager._instance.UpdateMap(pstr);
                    TaofaManager._instance.UpdateZiyuanUI(pstr2);
                    TaofaManager._instance.xiangxi.SetActive(false);
                    AllSTipManager._intance.Add("放弃完毕");
                }
            }
            else if (actionname == "shangluozhengbing" || actionname == "shangluozhengbingcancel" ||
                     actionname == "shangluorest" || actionname == "shangluorestcancel")
            {
                // zhengbing, rest and their cancels all redraw the resources and zhengbing view
                // from a non-empty pstr.
                if (pstr != string.Empty)
                {
                    TaofaManager._instance.UpdateZiyuanUI(pstr);
                    TaofaManager._instance.UpdateZhengbing();
                }
            }
            else if (actionname == "shangluotansuo")
            {
                // Resources come from pstr2 and the tip text from pstr, followed by the neizheng
                // redraw.
                if (pstr != string.Empty)
                {
                    TaofaManager._instance.UpdateZiyuanUI(pstr2);
                    TaofaManager._instance.OpenTip(pstr);
                    TaofaManager._instance.UpdateNeizheng();
                }
            }
            else if (actionname == "shangluoduanzao")
            {
                // Status 1 parses the new Equip from pstr2, shows it in the equip detail panel and
                // redraws duanzao.
                if (actionstatus == 1)
                {
                    var eqs = new Equip(pstr2);
                    SGManager._instance.equipinfodesc.SetActive(true);
                    EquipDescManager._instance.UpdateShow(eqs, true);
                    UpdateDuanzao();
                }
            }
            else if (actionname == "openequip")
            {
                if (actionstatus == 1)
                {
                    MyWujiangsManager._instance.OpenEquipInter(pstr);
                }
            }
            else if (actionname == "equipingequip" || actionname == "xiexiaequip")
            {
                // Equip and unequip apply pstr4 wujiang changes and re-read the selection before
                // the equip screen is redrawn from pstr.
                if (actionstatus == 1)
                {
                    SGManager._instance.WujiangChanges(pstr4);
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    MyWujiangsManager._instance.OpenEquipInter(pstr);
                }
            }
            else if (actionname == "qianghuaequip")
            {
                // After the screen redraw, selectEquip is looked up again by id and shown in the
                // detail panel with the false flag.
                if (actionstatus == 1)
                {
                    MyWujiangsManager._instance.OpenEquipInter(pstr);
                    MyWujiangsManager._instance.selectEquip =
                        SGManager._instance.GetEquipById(MyWujiangsManager._instance.selectEquip.id);
                    SGManager._instance.equipinfodesc.SetActive(true);
                    EquipDescManager._instance.UpdateShow(MyWujiangsManager._instance.selectEquip, false);
                }
            }
            else if (actionname == "fenjieequip")
            {
                if (actionstatus == 1)
                {
                    SGManager._instance.WujiangChanges(pstr4);
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    MyWujiangsManager._instance.OpenEquipInter(pstr);
                }
            }
            else if (actionname == "openshangluozhandoujilu")
            {
                if (pstr != string.Empty)
                {
                    TaofaManager._instance.OpenShangluoZhandoujilu(pstr);
                }
            }
            else if (actionname == "tuntian")
            {
                // tuntian and shangluozhengshou follow the updateshangluo rules and also show a
                // non-empty pstr4 as a tip.
                if (actionstatus == 1)
                {
                    TaofaManager._instance.UpdateMap(pstr);
                    TaofaManager._instance.UpdateZiyuanUI(pstr2);
                    if (pstr3 != string.Empty)
                    {
                        Debug.Log(pstr3);
                        if (TaofaManager._instance.qingbao.activeInHierarchy)
                        {
                            TaofaManager._instance.UpdateNodeQingbao(pstr3);
                        }
                    }

                    if (pstr4 != String.Empty)
                    {
                        AllSTipManager._intance.Add(pstr4);
                    }
                }
            }
            else if (actionname == "shangluozhengshou")
            {
                if (actionstatus == 1)
                {
                    TaofaManager._instance.UpdateMap(pstr);
                    TaofaManager._instance.UpdateZiyuanUI(pstr2);
                    if (pstr3 != string.Empty)
                    {
                        Debug.Log(pstr3);
                        if (TaofaManager._instance.qingbao.activeInHierarchy)
                        {
                            TaofaManager._instance.UpdateNodeQingbao(pstr3);
                        }
                    }

                    if (pstr4 != String.Empty)
                    {
                        AllSTipManager._intance.Add(pstr4);
                    }
                }
            }
            else if (actionname == "shangluozhengshui")
            {
                // Resources come from pstr2, a non-empty pstr is shown as a tip, and neizheng is
                // redrawn.
                if (actionstatus == 1)
                {
                    TaofaManager._instance.UpdateZiyuanUI(pstr2);

                    if (pstr != String.Empty)
                    {
                        AllSTipManager._intance.Add(pstr);
                    }

                    TaofaManager._instance.UpdateNeizheng();
                }
            }
            else if (actionname == "shangluorefresh" || actionname == "shangluobuy")
            {
                if (actionstatus == 1)
                {
                    TaofaManager._instance.UpdateZiyuanUI(pstr);
                    TaofaManager._instance.UpdateNeizheng();
                }
            }
            else if (actionname == "getzhenyingkachiinfo")
            {
                if (actionstatus == 1)
                {
                    ZhaomuManager._instance.UpdateZhenyingkachiInfo(pstr);
                }
            }
            else if (actionname == "openqiandao")
            {
                if (pstr != string.Empty)
                {
                    // pstr is parsed as an int and passed with pstr2. The branch runs only when
                    // pstr has content.
                    EnterQiandao(pstr2, int.Parse(pstr));
                }
            }
            else if (actionname == "openyingxiongqicheng")
            {
                if (pstr != string.Empty)
                {
                    OpenYingxiongqiCheng();
                    // pstr holds four '|' parts: two integers, then two strings, passed in that
                    // order to Init after the screen opens.
                    var aa = pstr.Split('|');
                    YingxiongqichengManager._instance.Init(int.Parse(aa[0]), int.Parse(aa[1]), aa[2], aa[3]);
                }
            }
            else if (actionname == "buyyingxiongbaozang")
            {
                // buyyingxiongbaozang closes the preview and then the whole screen, whatever the
                // status.
                YingxiongqichengManager._instance.CloseYulan();
                CloseYingxiongqiCheng();
            }
            else if (actionname == "sendcaozuojilu")
            {
            }
            else if (actionname == "getwujiangtujian")
            {
                // The tujian data is loaded from pstr. The get reply opens the tujian screen and
                // the update reply redraws wujiangzixuan instead.
                if (pstr != string.Empty)
                {
                    SGManager._instance.InitWujiangTujian(pstr);
                    SGManager._instance.OpenWujiangTujian();
                }
            }
            else if (actionname == "updatewujiangtujian")
            {
                if (pstr != string.Empty)
                {
                    SGManager._instance.InitWujiangTujian(pstr);
                    UpdateWujiangzixuan();
                }
            }
            else if (actionname == "getxuyuanzhaomu")
            {
                // Both xuyuan replies reopen the xuyuan view from pstr.
                if (pstr != string.Empty)
                {
                    ZhaomuManager._instance.OpenXuyuan(pstr);
                }
            }
            else if (actionname == "changexuyuan")
            {
                if (pstr != string.Empty)
                {
                    ZhaomuManager._instance.OpenXuyuan(pstr);
                }
            }
            else if (actionname == "yindaoswitch")
            {
                // Both yindao switch names call YindaoSwitch on status 1.
                if (actionstatus == 1)
                {
                    SGManager._instance.YindaoSwitch();
                }
            }
            else if (actionname == "yindaoswitch2")
            {
                if (actionstatus == 1)
                {
                    SGManager._instance.YindaoSwitch();
                }
            }
            else if (actionname == "getzhanyiinfo")
            {
                if (pstr != string.Empty)
                {
                    // All five slots go to InitZhanyiGuanqia. Then main is hidden, the zhanyi
                    // screens are shown and the zhangjie view drawn.
                    SGManager._instance.InitZhanyiGuanqia(pstr, pstr2, pstr3, pstr4, pstr5);
                    main.SetActive(false);
                    zhanyi.SetActive(true);
                    zhanyimain.SetActive(true);
                    UpdateZhanyizhangjie();
                }
            }
            else if (actionname == "jiaqun")
            {
                if (pstr != string.Empty)
                {
                    Debug.Log(pstr);
                    FriendsManager._instance.Jiaqun(pstr);
                }
            }
            else if (actionname == "checkzhanyishijian")
            {
                Debug.Log(pstr + ":s");
                // Every outcome calls FanhuiAction. Only status 1 with a non-empty pstr also
                // starts the zhanyishijian from it.
                if (actionstatus == 1)
                {
                    if (pstr != string.Empty)
                    {
                        ZhandouResultManager._instance.FanhuiAction();
                        var zd = new ZhanyishijianDia(pstr);
                        ZhanyishijianManager._instance.InitZhandoushijian(zd);
                    }
                    else
                    {
                        ZhandouResultManager._instance.FanhuiAction();
                    }
                }
                else
                {
                    ZhandouResultManager._instance.FanhuiAction();
                }
            }
            else if (actionname == "zhanyishijianchoose")
            {
                // zhanyishijianchoose redraws the zhanyishijian from the parsed pstr.
                if (pstr != string.Empty)
                {
                    var zd = new ZhanyishijianDia(pstr);
                    ZhanyishijianManager._instance.UpdateShow(zd);
                }
            }
            else if (actionname == "zhanyishijianzhandouchoose")
            {
                Debug.Log("adds:" + pstr);
                if (pstr != string.Empty)
                {
                    Zhanyishijianzhandouchoose(pstr);
                }
            }
            else if (actionname == "entergongdazhudi")
            {
                Debug.Log("111");
                Debug.Log(pstr);
                if (pstr != string.Empty)
                {
                    GongdaZhudiAction(pstr);
                }
            }
            else if (actionname == "oversgtask")
            {
                // pstr is parsed as the dialogue id in zjmdias. sd stays null when the id has no
                // entry and is passed on as it is. The dialogue is updated if its panel is open,
                // otherwise opened.
                if (actionstatus == 1)
                {
                    SGDiaAndChoose sd = null;
                    SGManager._instance.zjmdias.TryGetValue(int.Parse(pstr), out sd);
                    if (SGDiaAndChooseManager._instance.diainter.activeInHierarchy)
                    {
                        SGDiaAndChooseManager._instance.UpdateShow(sd);
                    }
                    else
                    {
                        SGDiaAndChooseManager._instance.OpenDia(sd);
                    }
                }
                else if (actionstatus == 2)
                {
                    // Status 2 closes the dialogue and shows pstr2.
                    SGDiaAndChooseManager._instance.CloseDia();
                    AllSTipManager._intance.Add(pstr2);
                }
                else if (actionstatus == 3)
                {
                    SGDiaAndChoose sd = null;
                    SGManager._instance.zjmdias.TryGetValue(int.Parse(pstr), out sd);
                    if (SGDiaAndChooseManager._instance.diainter.activeInHierarchy)
                    {
                        SGDiaAndChooseManager._instance.UpdateShow(sd);
                    }
                    else
                    {
                        SGDiaAndChooseManager._instance.OpenDia(sd);
                    }

                    // Status 3 shows the dialogue like status 1 and also stores pstr2 in
                    // diadelayget.
                    diadelayget = pstr2;
                }
                else if (actionstatus == 4)
                {
                    SGDiaAndChoose sd = null;
                    SGManager._instance.zjmdias.TryGetValue(int.Parse(pstr), out sd);
                    if (SGDiaAndChooseManager._instance.diainter.activeInHierarchy)
                    {
                        SGDiaAndChooseManager._instance.UpdateShow(sd);
                    }
                    else
                    {
                        SGDiaAndChooseManager._instance.OpenDia(sd);
                    }
                    // Status 4 shows the dialogue and then enters the scene at
                    // userzhujiemian.posnum.
                    SGZhujiemianManager._instance.EnterChangjing(SGManager._instance.userzhujiemian.posnum);
                }
            }
            else if (actionname == "sgtaskfight" || actionname == "sgtaskfightzx")
            {
                // Both sgtaskfight names open the battle from pstr and pstr2 on status 1.
                if (actionstatus == 1)
                {
                    SGManager._instance.chuzhan.SetActive(false);
                    SGManager._instance.sggame.SetActive(false);
                    SGManager._instance.OpenZhandou(pstr, pstr2);
                }
            }
            else if (actionname == "sgtaskjiyu")
            {
                if (actionstatus == 1)
                {
                    SGDiaAndChooseManager._instance.CloseDia();
                    AllSTipManager._intance.Add(pstr);
                }
            }
            else if (actionname == "useskillpoint")
            {
                if (actionstatus == 1)
                {
                    // Status 1 applies pstr2 wujiang changes and shows a non-empty pstr, then
                    // redraws the qingbao from the re-read wujiang.
                    SGManager._instance.WujiangChanges(pstr2);
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    if (pstr != string.Empty)
                    {
                        AllSTipManager._intance.Add(pstr);
                    }

                    MyWujiangsManager._instance.UpdateShowWujiangQingbao(MyWujiangsManager._instance.selectedWJ);
                }
            }
            else if (actionname == "getzhuojiangshow")
            {
                if (pstr != string.Empty)
                {
                    OpenZhuojiangShow(pstr, pstr2);
                }
            }
            else if (actionname == "choosezhuojiangname")
            {
                if (pstr != string.Empty)
                {
                    // youxianzhuojiang takes pstr as its label text.
                    youxianzhuojiang.text = pstr;
                }
            }
            else if (actionname == "jianghunfuyutexiao")
            {
                // Fuyu and fengyin both apply pstr2 and pstr3 and re-read both selections. They
                // switch fengyinbtn and fuyubtn in opposite directions, so exactly one of the two
                // shows afterwards.
                if (actionstatus == 1)
                {
                    SGManager._instance.JianghunChanges(pstr2);
                    SGManager._instance.WujiangChanges(pstr3);
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    MyWujiangsManager._instance.selectedJH =
                        SGManager._instance.GetJianghunById(MyWujiangsManager._instance.selectedJH.id, false);
                    MyWujiangsManager._instance.CloseFuyuTexiaoInter();
                    MyWujiangsManager._instance.fengyinbtn.SetActive(true);
                    MyWujiangsManager._instance.fuyubtn.SetActive(false);
                    AllSTipManager._intance.Add("赋予成功");
                }
            }
            else if (actionname == "jianghunfengyintexiao")
            {
                if (actionstatus == 1)
                {
                    SGManager._instance.JianghunChanges(pstr2);
                    SGManager._instance.WujiangChanges(pstr3);
                    MyWujiangsManager._instance.selectedWJ =
                        SGManager._instance.GetWujiangById(MyWujiangsManager._instance.selectedWJ.id);
                    MyWujiangsManager._instance.selectedJH =
                        SGManager._instance.GetJianghunById(MyWujiangsManager._instance.selectedJH.id, false);
                    MyWujiangsManager._instance.fengyinbtn.SetActive(false);
                    MyWujiangsManager._instance.fuyubtn.SetActive(true);
                    AllSTipManager._intance.Add("封印成功");
                }
            }
            else if (actionname == "pvpjhtzsure")
            {
                // Status 1 applies pstr3 and redraws the pvpjhtz wujiang before closing its
                // screen.
                if (actionstatus == 1)
                {
                    SGManager._instance.WujiangChanges(pstr3);
                    FriendsManager._instance.UpdatePvpJHTZwj();
                    FriendsManager._instance.pvpjhtzInter.SetActive(false);
                }
            }

            // The listed names keep isSending as it is after this reply. Some are polling replies,
            // and some clear it in their own branch. Every other action name, including names with
            // no branch, clears it below.
            if (actionname == "zdzdjieguo" || actionname == "sendcaozuojilu"
                                           || actionname == "teamwaiting" || actionname == "checkyuanzhengisfirst" ||
                                           actionname == "updateshangluo"
                                           || actionname == "updatebaguazhen" || actionname == "updateyuanzheng" ||
                                           actionname == "lianmengxuanzhan" || actionname == "lianmengboss"
                                           || actionname == "getlianmenginfo" || actionname == "gongdajudianing" ||
                                           actionname == "posclick" || actionname == "teamchoosing"
                                           || actionname == "teammatching" || actionname == "teamwaitfighting" ||
                                           actionname == "teamwaitexcuting" || actionname == "listeningmsg"
                                           || actionname == "shoucheng" || actionname == "pvpmatching")
            {
            }
            else
            {
                // Clearing isSending here is what lets the next request through after an ordinary
                // reply. An action added to the list above has to clear it somewhere itself.
                isSending = false;
            }
        }
    }

    /// <summary>
    /// Fills the task list with the tasks below id 200, the ones the task badge counts.
    /// </summary>
    public void UpdateShowTask()
    {
        // UpdateShowTask and UpdateShowAchieve share taskType and taskGrid, so switching between
        // them always rebuilds the grid from scratch.
        taskType.text = "任务";
        // Children are destroyed from the last index down before new rows are added.
        for (int i = taskGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(taskGrid.transform.GetChild(i).gameObject);
        }
        foreach (Task t in SGManager._instance.tasks)
        {
            if (t.id >= 200)
            {
                continue;
            }
            // One taskPref row is added per kept task and initialised with that Task.
            GameObject g = NGUITools.AddChild(taskGrid, taskPref);
            g.GetComponent<TaskPrefManager>().Init(t);
        }
        // repositionNow asks the UIGrid to lay out the rows again after the list changed.
        taskGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Fills the task list with the achievements below id 10000; the higher ids belong to the
    /// hero's journey and the top-up rewards.
    /// </summary>
    public void UpdateShowAchieve()
    {
        taskType.text = "成就";
        for (int i = taskGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(taskGrid.transform.GetChild(i).gameObject);
        }
        // Same rebuild as UpdateShowTask, with Achieve entries and the 成就 label.
        foreach (Achieve a in SGManager._instance.achieves)
        {
            if (a.id >= 10000)
            {
                continue;
            }
            GameObject g = NGUITools.AddChild(taskGrid, taskPref);
            g.GetComponent<TaskPrefManager>().Init(a);
        }
        taskGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Shows the open tier of the hero's journey again, when that screen is open.
    /// </summary>
    public void UpdateShowYingxiongqicheng()
    {
        if (yingxiongqicheng.activeInHierarchy)
        {
            // Redraws at YingxiongqichengManager's currentIndex, so the player stays on the same
            // tier.
            YingxiongqichengManager._instance.UpdateShow(YingxiongqichengManager._instance.currentIndex);
        }
    }

    /// <summary>
    /// Reply of "entergongdazhudi": info is the weekly reward table of the territory
    /// (rank_points_place_reward joined by '|', read by OpenZhudiMeizhoujiangli); the territory
    /// state itself came in this reply's userzhudi. Opens the territory screen, one of the
    /// expedition menu's screens (Fanhui goes back from it to chuzhengMain), on its attack view.
    /// </summary>
    public void GongdaZhudiAction(string info)
    {
        // info is stored in zhudimeizhoujiangli infos before the screen changes and redraws run.
        zhudimeizhoujiangliinfos = info;
        chuzhengMain.SetActive(false);
        gongdazhudi.SetActive(true);
        // The attack view is selected before the gold labels and the gongda zhudi view are
        // redrawn.
        OnClickZhudigongda();
        UpdateGLD();
        UpdateShowGongdaZhudi();
    }

    /// <summary>
    /// The territory's button on the expedition menu: its reply opens the screen (GongdaZhudiAction).
    /// </summary>
    public void Gongdazhudi()
    {
        // Sends the request with an empty payload. The screen opens only when the entergongdazhudi
        // branch in TestCallBack gets a non-empty pstr.
        SetAction2000("entergongdazhudi", string.Empty);
    }

    /// <summary>
    /// The team button on the main screen: opens the co-op team screen on its list of dungeons,
    /// with no match running.
    /// </summary>
    public void OnClickTeam()
    {
        sgmain.SetActive(false);
        team.SetActive(true);
        // The lei list is drawn and OverMatching runs, so no matching state carries over from an
        // earlier visit.
        TeamManager._instance.UpdateShowLeis();
        TeamManager._instance.OverMatching();
    }

    /// <summary>
    /// The campaign button on the main screen: its reply opens the campaign screen on its chapters.
    /// </summary>
    public void Zhanyi()
    {
        // Nothing is sent while the friend screen is active. The getzhanyiinfo reply then opens
        // the screen only when its pstr has content.
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        SetAction2000("getzhanyiinfo", string.Empty);
    }

    /// <summary>
    /// The task button on the main screen: opens the task screen on its task list.
    /// </summary>
    public void OnClickTask()
    {
        // Same friend-screen guard as Zhanyi. Here the screen opens directly and the task list is
        // rebuilt without a server request.
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        main.SetActive(false);
        task.SetActive(true);
        UpdateShowTask();
    }

    /// <summary>
    /// The task screen's back button: closes the task screen and shows the main screen again.
    /// </summary>
    public void TaskBack()
    {
        task.SetActive(false);
        main.SetActive(true);
        // Shoucheng runs after the main screen is visible again.
        Shoucheng();
    }
}
