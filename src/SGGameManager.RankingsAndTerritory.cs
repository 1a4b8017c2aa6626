/*
 * Builds the ranking, territory and dispatch screens of the game manager from text the server
 * sends. Each ranking opener hides main, shows the ranking panel and hands the raw string to an
 * Init method. Every Init method runs the same pipeline: split on '|', take entry 0 as the
 * player's own record, take it out of the list, put it back by power, renumber, rebuild the grid
 * rows from a prefab and fill the player's own row. The zhudi part parses a comma-separated detail
 * string and animates general sprites on a one-second timer. It also throttles ranking requests
 * through FriendsManager and hands attack and defence setup to the chuzhan screen through the
 * SGManager singleton.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public partial class SGGameManager : MonoBehaviour {
    /// <summary>
    /// Switches the ranking tabs so only the lianmengbang root is visible and the other three tab
    /// roots are hidden.
    /// </summary>
    public void OnClicklianmengbang() {
        zhanlibang.SetActive(false);
        jindubang.SetActive(false);
        xielibang.SetActive(false);
        lianmengbang.SetActive(true);
    }

    /// <summary>
    /// Each OpenPaihang* opener hides main, shows the shared paihang panel and then fills it, so
    /// every ranking type reuses the same grid, title and own-row labels.
    /// </summary>
    public void OpenPaihang(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        InitPaihang(info);
    }

    public void OpenPaihang2(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        InitPaihang2(info);
    }

    public void OpenPaihang3(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        // This opener alone invalidates the NGUI panel before the grid is rebuilt, so the panel
        // redraws its widgets.
        paihangpanel.Invalidate(true);
        InitPaihang3(info);
    }

    public void OpenPaihangZhurong(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        // The name passed here becomes the title prefix, because InitPaihangShanggu appends "进度"
        // to it.
        InitPaihangShanggu(info, "火神");
    }

    public void OpenPaihangnvwa(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        InitPaihangShanggu(info, "娲皇");
    }

    public void OpenPaihangchiyou(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        InitPaihangShanggu(info, "魔神");
    }

    public void OpenPaihangpangu(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        InitPaihangShanggu(info, "盘古");
    }

    public void OpenPaihangxieli(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
    }

    public void OpenPaihangxieliJjian(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        // In the xieli openers, the name passed here is shown as the title without change.
        InitPaihangXieli(info, "剑之协力");
    }

    public void OpenPaihangxieliCe(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        InitPaihangXieli(info, "策之协力");
    }

    public void OpenPaihangxieliQi(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        InitPaihangXieli(info, "骑之协力");
    }

    public void OpenPaihangxieliQiang(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        InitPaihangXieli(info, "枪之协力");
    }

    public void OpenPaihangLianmengPower(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        InitPaihangLianmengPower(info, "总战力");
    }

    public void OpenPaihangLianmengBgua(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        InitPaihangLianmengBagua(info, "八卦进度");
    }

    public void OpenPaihangLianmengYuanzheng(string info) {
        main.SetActive(false);
        paihang.SetActive(true);
        InitPaihangLianmengyuanzheng(info, "远征进度");
    }

    /// <summary>
    /// Returns early while the friend interface is active, so the ranking panel cannot close
    /// underneath it. Otherwise it restores main and calls Shoucheng.
    /// </summary>
    public void PaihangBack() {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        paihang.SetActive(false);
        main.SetActive(true);
        Shoucheng();
    }

    /// <summary>
    /// Input is '|'-separated and each piece is parsed by the Paihang constructor. Piece 0 is the
    /// player's own record and the rest are listed entries, expected in descending power. The
    /// player is placed by power alone, with no tie-break, and ten rows are shown.
    /// </summary>
    public void InitPaihang(string info) {
        Debug.Log(info);
        phtype.text = "五人战力";

        var temp1 = info.Split('|');
        var list = new List<Paihang>();
        var my = new Paihang(temp1[0]);
        for (int a = 1; a < temp1.Length; a++) {
            var p = new Paihang(temp1[a]);
            list.Add(p);
        }

        // The flag is set only after the decrement check, so the player's own entry keeps its rank
        // and every entry after it moves up by one. Example: own entry at rank 3 of ranks 1 to 5
        // gives ranks 1, 2, 3, 3, 4 before it is removed.
        bool isinlist = false;
        foreach (var pai in list) {
            if (isinlist) {
                pai.rank -= 1;
            }

            if (pai.id == my.id) {
                isinlist = true;
            }
        }
        // Drops the player's listed copy by id, so the record from piece 0 is the only copy
        // inserted below.
        if (isinlist) {
            for (int a = 0; a < list.Count; a++) {
                if (list[a].id == my.id) {
                    list.Remove(list[a]);
                }
            }
        }

        // Inserts the player before the first entry with strictly lower power. Example: powers
        // 900, 700, 500 and own power 600 gives index 2. If no listed power is lower, the player
        // is not inserted and isin stays false.
        bool isin = false;
        for (int a = 0; a < list.Count; a++) {
            if (my.power > list[a].power) {
                list.Insert(a, my);
                isin = true;
                break;
            }
        }
        // Every rank, including the inserted player's, is rewritten from list position as index
        // plus one, replacing the server ranks and the decremented values.
        for (int a = 0; a < list.Count; a++) {
            list[a].rank = a + 1;
        }

        // 999 marks a player who was not placed in the list; the own-rank label below shows it as
        // "100+".
        if (!isin) {
            my.rank = 999;
        }

        // Clears the previous rows, walking backwards over the children. Unity carries out Destroy
        // at the end of the frame.
        for (int i = paihangGrid.transform.childCount - 1; i >= 0; i--) {
            GameObject.Destroy(paihangGrid.transform.GetChild(i).gameObject);
        }

        // Builds exactly ten rows from indices 0 to 9, so the list must hold at least ten entries
        // at this point.
        for (int x = 0; x < 10; x++) {
            var p = NGUITools.AddChild(paihangGrid, paihangPref);
            p.GetComponent<Paihangbangpref>().UpdateShow(list[x]);
        }

        // Setting repositionNow makes the NGUI UIGrid lay out its children again on its next
        // update.
        paihangGrid.GetComponent<UIGrid>().repositionNow = true;
        mynamel.text = my.name + "";
        if (my.rank == 999) {
            myrankl.text = "100+";
        } else {
            myrankl.text = my.rank + "";
        }

        mypowerl.text = my.power + "";
        mypowertype.text = "战力";
    }

    /// <summary>
    /// Same pipeline as InitPaihang, with rows drawn by UpdateShow2 and the own name label followed
    /// by the duanwei text.
    /// </summary>
    public void InitPaihang2(string info) {
        phtype.text = "最强武将";

        var temp1 = info.Split('|');
        var list = new List<Paihang>();
        var my = new Paihang(temp1[0]);
        for (int a = 1; a < temp1.Length; a++) {
            var p = new Paihang(temp1[a]);
            list.Add(p);
        }

        bool isinlist = false;
        foreach (var pai in list) {
            if (isinlist) {
                pai.rank -= 1;
            }

            if (pai.id == my.id) {
                isinlist = true;
            }
        }
        if (isinlist) {
            for (int a = 0; a < list.Count; a++) {
                if (list[a].id == my.id) {
                    list.Remove(list[a]);
                }
            }
        }

        bool isin = false;
        for (int a = 0; a < list.Count; a++) {
            if (my.power > list[a].power) {
                list.Insert(a, my);
                isin = true;
                break;
            }
        }
        for (int a = 0; a < list.Count; a++) {
            list[a].rank = a + 1;
        }

        if (!isin) {
            my.rank = 999;
        }

        for (int i = paihangGrid.transform.childCount - 1; i >= 0; i--) {
            GameObject.Destroy(paihangGrid.transform.GetChild(i).gameObject);
        }

        for (int x = 0; x < 10; x++) {
            var p = NGUITools.AddChild(paihangGrid, paihangPref);
            p.GetComponent<Paihangbangpref>().UpdateShow2(list[x]);
        }

        paihangGrid.GetComponent<UIGrid>().repositionNow = true;
        // The own name is shown as name, then " 的 ", then duanwei.
        mynamel.text = my.name + " 的 " + my.duanwei;
        if (my.rank == 999) {
            myrankl.text = "100+";
        } else {
            myrankl.text = my.rank + "";
        }

        mypowerl.text = my.power + "";
        mypowertype.text = "战力";
    }

    /// <summary>
    /// Same pipeline as InitPaihang, with a tie-break: at equal power, the player goes ahead of an
    /// entry whose duanwei parses to a larger integer.
    /// </summary>
    public void InitPaihang3(string info) {
        phtype.text = "主线进度";

        var temp1 = info.Split('|');
        var list = new List<Paihang>();
        var my = new Paihang(temp1[0]);
        for (int a = 1; a < temp1.Length; a++) {
            var p = new Paihang(temp1[a]);
            list.Add(p);
        }

        bool isinlist = false;
        foreach (var pai in list) {
            if (isinlist) {
                pai.rank -= 1;
            }

            if (pai.id == my.id) {
                isinlist = true;
            }
        }
        if (isinlist) {
            for (int a = 0; a < list.Count; a++) {
                if (list[a].id == my.id) {
                    list.Remove(list[a]);
                }
            }
        }

        bool isin = false;
        for (int a = 0; a < list.Count; a++) {
            Debug.Log(list[a].duanwei + " " + list[a].name);
            if (my.power > list[a].power) {
                list.Insert(a, my);
                isin = true;
                break;
            } else if (my.power == list[a].power && int.Parse(my.duanwei) < int.Parse(list[a].duanwei)) {
                list.Insert(a, my);
                isin = true;
                break;
            }
        }
        for (int a = 0; a < list.Count; a++) {
            list[a].rank = a + 1;
        }

        if (!isin) {
            my.rank = 999;
        }

        for (int i = paihangGrid.transform.childCount - 1; i >= 0; i--) {
            GameObject.Destroy(paihangGrid.transform.GetChild(i).gameObject);
        }

        for (int x = 0; x < 10; x++) {
            var p = NGUITools.AddChild(paihangGrid, paihangPref);
            p.GetComponent<Paihangbangpref>().UpdateShow3(list[x]);
        }

        paihangGrid.GetComponent<UIGrid>().repositionNow = true;
        mynamel.text = my.name + "";
        if (my.rank == 999) {
            myrankl.text = "100+";
        } else {
            myrankl.text = my.rank + "";
        }

        mypowerl.text = my.power + "";
        // In this view the player's number is labelled as an evaluation rather than as power.
        mypowertype.text = "评价";
    }

    /// <summary>
    /// Same tie-broken pipeline as InitPaihang3, titled with the given name plus "进度", and it
    /// builds fifty rows instead of ten.
    /// </summary>
    public void InitPaihangShanggu(string info, string type) {
        Debug.Log(info);
        phtype.text = type + "进度";

        var temp1 = info.Split('|');
        var list = new List<Paihang>();
        var my = new Paihang(temp1[0]);
        for (int a = 1; a < temp1.Length; a++) {
            var p = new Paihang(temp1[a]);
            list.Add(p);
        }

        bool isinlist = false;
        foreach (var pai in list) {
            if (isinlist) {
                pai.rank -= 1;
            }

            if (pai.id == my.id) {
                isinlist = true;
            }
        }
        if (isinlist) {
            for (int a = 0; a < list.Count; a++) {
                if (list[a].id == my.id) {
                    list.Remove(list[a]);
                }
            }
        }

        bool isin = false;
        for (int a = 0; a < list.Count; a++) {
            if (my.power > list[a].power) {
                list.Insert(a, my);
                isin = true;
                break;
            } else if (my.power == list[a].power && int.Parse(my.duanwei) < int.Parse(list[a].duanwei)) {
                list.Insert(a, my);
                isin = true;
                break;
            }
        }
        for (int a = 0; a < list.Count; a++) {
            list[a].rank = a + 1;
        }

        if (!isin) {
            my.rank = 999;
        }

        for (int i = paihangGrid.transform.childCount - 1; i >= 0; i--) {
            GameObject.Destroy(paihangGrid.transform.GetChild(i).gameObject);
        }

        // Fifty rows are built from indices 0 to 49, so the list must hold at least fifty entries.
        for (int x = 0; x < 50; x++) {
            var p = NGUITools.AddChild(paihangGrid, paihangPref);
            p.GetComponent<Paihangbangpref>().UpdateShowShangu(list[x]);
        }

        paihangGrid.GetComponent<UIGrid>().repositionNow = true;
        mynamel.text = my.name + "";
        if (my.rank == 999) {
            myrankl.text = "100+";
        } else {
            myrankl.text = my.rank + "";
        }

        mypowerl.text = my.power + "";
        mypowertype.text = "进度";
    }

    /// <summary>
    /// Same tie-broken, fifty-row pipeline as the Shanggu view. It differs in showing the given
    /// title as is and formatting the player's number through Paihangbangpref.GetPaihangXieli.
    /// </summary>
    public void InitPaihangXieli(string info, string type) {
        phtype.text = type;

        var temp1 = info.Split('|');
        var list = new List<Paihang>();
        var my = new Paihang(temp1[0]);
        for (int a = 1; a < temp1.Length; a++) {
            var p = new Paihang(temp1[a]);
            list.Add(p);
        }

        bool isinlist = false;
        foreach (var pai in list) {
            if (isinlist) {
                pai.rank -= 1;
            }

            if (pai.id == my.id) {
                isinlist = true;
            }
        }
        if (isinlist) {
            for (int a = 0; a < list.Count; a++) {
                if (list[a].id == my.id) {
                    list.Remove(list[a]);
                }
            }
        }

        bool isin = false;
        for (int a = 0; a < list.Count; a++) {
            if (my.power > list[a].power) {
                list.Insert(a, my);
                isin = true;
                break;
            } else if (my.power == list[a].power && int.Parse(my.duanwei) < int.Parse(list[a].duanwei)) {
                list.Insert(a, my);
                isin = true;
                break;
            }
        }
        for (int a = 0; a < list.Count; a++) {
            list[a].rank = a + 1;
        }

        if (!isin) {
            my.rank = 999;
        }

        for (int i = paihangGrid.transform.childCount - 1; i >= 0; i--) {
            GameObject.Destroy(paihangGrid.transform.GetChild(i).gameObject);
        }

        for (int x = 0; x < 50; x++) {
            var p = NGUITools.AddChild(paihangGrid, paihangPref);
            p.GetComponent<Paihangbangpref>().UpdateShowXieli(list[x]);
        }

        paihangGrid.GetComponent<UIGrid>().repositionNow = true;
        mynamel.text = my.name + "";
        if (my.rank == 999) {
            myrankl.text = "100+";
        } else {
            myrankl.text = my.rank + "";
        }

        // The own value goes through the same formatter the rows use, so the player's row matches
        // the listed entries.
        mypowerl.text = Paihangbangpref.GetPaihangXieli(my.power);
        mypowertype.text = "进度";
    }

    /// <summary>
    /// Alliance variant: same tie-broken placement, but it shows at most five rows, colours the own
    /// name by lv and formats the number through GetPaihangLianmengbagua.
    /// </summary>
    public void InitPaihangLianmengBagua(string info, string type) {
        phtype.text = type;

        var temp1 = info.Split('|');
        var list = new List<Paihang>();
        var my = new Paihang(temp1[0]);
        for (int a = 1; a < temp1.Length; a++) {
            var p = new Paihang(temp1[a]);
            list.Add(p);
            Debug.Log(list.Count);

        }
        Debug.Log(list.Count);
        bool isinlist = false;
        foreach (var pai in list) {
            if (isinlist) {
                pai.rank -= 1;
            }

            if (pai.id == my.id) {
                isinlist = true;
            }
        }
        if (isinlist) {
            for (int a = 0; a < list.Count; a++) {
                if (list[a].id == my.id) {
                    list.Remove(list[a]);
                }
            }
        }

        bool isin = false;
        for (int a = 0; a < list.Count; a++) {
            if (my.power > list[a].power) {
                list.Insert(a, my);
                isin = true;
                break;
            } else if (my.power == list[a].power && int.Parse(my.duanwei) < int.Parse(list[a].duanwei)) {
                list.Insert(a, my);
                isin = true;
                break;
            }
        }
        for (int a = 0; a < list.Count; a++) {
            list[a].rank = a + 1;
        }

        if (!isin) {
            my.rank = 999;
        }

        for (int i = paihangGrid.transform.childCount - 1; i >= 0; i--) {
            GameObject.Destroy(paihangGrid.transform.GetChild(i).gameObject);
        }

        // Indices past the list end are skipped, so unlike the ten- and fifty-row views, fewer
        // than five entries is accepted.
        for (int x = 0; x < 5; x++) {
            Debug.Log(list.Count);
            if (x >= list.Count) {
                continue;
            }

            var p = NGUITools.AddChild(paihangGrid, paihangPref);
            p.GetComponent<Paihangbangpref>().UpdateShowLianmengbagua(list[x]);
        }

        paihangGrid.GetComponent<UIGrid>().repositionNow = true;
        mynamel.text = my.name + "";
        // lv 1, 2 and 3 map to the "N", "R" and "SR" colours; any other lv leaves the label colour
        // as it was.
        if (my.lv == 1) {
            SGManager.ChangeColor(mynamel, "N", false);
        } else if (my.lv == 2) {
            SGManager.ChangeColor(mynamel, "R", false);
        } else if (my.lv == 3) {
            SGManager.ChangeColor(mynamel, "SR", false);
        }

        if (my.rank == 999) {
            myrankl.text = "100+";
        } else {
            myrankl.text = my.rank + "";
        }

        // Bagua progress uses its own formatter from Paihangbangpref, while the yuanzheng and
        // power views below show the raw number.
        mypowerl.text = Paihangbangpref.GetPaihangLianmengbagua(my.power);
        mypowertype.text = "进度";
    }

    /// <summary>
    /// Same as InitPaihangLianmengBagua, but rows use UpdateShowLianmengYuanzheng and the own value
    /// is shown as a plain number.
    /// </summary>
    public void InitPaihangLianmengyuanzheng(string info, string type) {
        phtype.text = type;

        var temp1 = info.Split('|');
        var list = new List<Paihang>();
        var my = new Paihang(temp1[0]);
        for (int a = 1; a < temp1.Length; a++) {
            var p = new Paihang(temp1[a]);
            list.Add(p);
            Debug.Log(list.Count);

        }
        Debug.Log(list.Count);
        bool isinlist = false;
        foreach (var pai in list) {
            if (isinlist) {
                pai.rank -= 1;
            }

            if (pai.id == my.id) {
                isinlist = true;
            }
        }
        if (isinlist) {
            for (int a = 0; a < list.Count; a++) {
                Debug.Log(my.power + "|||" + list[a].power + "" + list[a].name);
                if (list[a].id == my.id) {
                    list.Remove(list[a]);
                }
            }
        }

        bool isin = false;
        for (int a = 0; a < list.Count; a++) {
            Debug.Log(my.power + "|||" + list[a].power);
            if (my.power > list[a].power) {
                list.Insert(a, my);
                isin = true;
                break;
            } else if (my.power == list[a].power && int.Parse(my.duanwei) < int.Parse(list[a].duanwei)) {
                list.Insert(a, my);
                isin = true;
                break;
            }
        }
        for (int a = 0; a < list.Count; a++) {
            list[a].rank = a + 1;
        }

        if (!isin) {
            my.rank = 999;
        }

        for (int i = paihangGrid.transform.childCount - 1; i >= 0; i--) {
            GameObject.Destroy(paihangGrid.transform.GetChild(i).gameObject);
        }

        for (int x = 0; x < 5; x++) {
            Debug.Log(list.Count);

            if (x >= list.Count) {
                continue;
            }

            var p = NGUITools.AddChild(paihangGrid, paihangPref);
            p.GetComponent<Paihangbangpref>().UpdateShowLianmengYuanzheng(list[x]);
        }

        paihangGrid.GetComponent<UIGrid>().repositionNow = true;
        mynamel.text = my.name + "";
        if (my.lv == 1) {
            SGManager.ChangeColor(mynamel, "N", false);
        } else if (my.lv == 2) {
            SGManager.ChangeColor(mynamel, "R", false);
        } else if (my.lv == 3) {
            SGManager.ChangeColor(mynamel, "SR", false);
        }

        if (my.rank == 999) {
            myrankl.text = "100+";
        } else {
            myrankl.text = my.rank + "";
        }

        mypowerl.text = "" + my.power;
        mypowertype.text = "进度";
    }

    /// <summary>
    /// Same five-row alliance pipeline, ranking alliances by total power and labelling the own
    /// value as power.
    /// </summary>
    public void InitPaihangLianmengPower(string info, string type) {
        phtype.text = type;

        var temp1 = info.Split('|');
        var list = new List<Paihang>();
        var my = new Paihang(temp1[0]);
        for (int a = 1; a < temp1.Length; a++) {
            var p = new Paihang(temp1[a]);
            list.Add(p);
            Debug.Log(list.Count);

        }
        Debug.Log(list.Count);
        bool isinlist = false;
        foreach (var pai in list) {
            if (isinlist) {
                pai.rank -= 1;
            }

            if (pai.id == my.id) {
                isinlist = true;
            }
        }
        if (isinlist) {
            for (int a = 0; a < list.Count; a++) {
                if (list[a].id == my.id) {
                    list.Remove(list[a]);
                }
            }
        }

        bool isin = false;
        for (int a = 0; a < list.Count; a++) {
            if (my.power > list[a].power) {
                list.Insert(a, my);
                isin = true;
                break;
            } else if (my.power == list[a].power && int.Parse(my.duanwei) < int.Parse(list[a].duanwei)) {
                list.Insert(a, my);
                isin = true;
                break;
            }
        }
        for (int a = 0; a < list.Count; a++) {
            list[a].rank = a + 1;
        }

        if (!isin) {
            my.rank = 999;
        }

        for (int i = paihangGrid.transform.childCount - 1; i >= 0; i--) {
            GameObject.Destroy(paihangGrid.transform.GetChild(i).gameObject);
        }

        for (int x = 0; x < 5; x++) {
            Debug.Log(list.Count);

            if (x >= list.Count) {
                continue;
            }

            var p = NGUITools.AddChild(paihangGrid, paihangPref);
            p.GetComponent<Paihangbangpref>().UpdateShowLianmengPower(list[x]);
        }

        paihangGrid.GetComponent<UIGrid>().repositionNow = true;
        mynamel.text = my.name + "";
        if (my.lv == 1) {
            SGManager.ChangeColor(mynamel, "N", false);
        } else if (my.lv == 2) {
            SGManager.ChangeColor(mynamel, "R", false);
        } else if (my.lv == 3) {
            SGManager.ChangeColor(mynamel, "SR", false);
        }

        if (my.rank == 999) {
            myrankl.text = "100+";
        } else {
            myrankl.text = my.rank + "";
        }

        mypowerl.text = "" + my.power;
        mypowertype.text = "战力";
    }

    /// <summary>
    /// Replays the stored report by passing its init and action strings to OpenPvpZhandou. Nothing
    /// happens when no report is held, for example after CloseZhudixiangxi has cleared it.
    /// </summary>
    public void HuifangZhudi() {
        if (zidongzhudizhanbao != null) {
            SGManager._instance.OpenPvpZhandou(zidongzhudizhanbao.initstr, zidongzhudizhanbao.actionstr, true);
        }
    }

    /// <summary>
    /// Manual attack: closes the detail view, clears the auto flag and sets zhunbeiType to
    /// "zhandou" before swapping the sggame root for the chuzhan screen.
    /// </summary>
    public void OnClickPutonggongdazhudi() {
        CloseZhudixiangxi();
        SGManager._instance.iszhudizidong = false;
        SGManager._instance.zhunbeiType = "zhandou";
        SGManager._instance.sggame.SetActive(false);
        SGManager._instance.chuzhan.SetActive(true);
    }

    /// <summary>
    /// Auto attack needs user level 60 or more; below that it shows a tip and changes nothing.
    /// </summary>
    public void OnClickzidonggongdazhudi() {
        if (SGManager._instance.userziyuan.lv < 60) {
            AllSTipManager._intance.Add("等级60级才可以自动进攻");
            return;
        }

        CloseZhudixiangxi();
        SGManager._instance.iszhudizidong = true;
        SGManager._instance.zhunbeiType = "zhandou";
        SGManager._instance.sggame.SetActive(false);
        SGManager._instance.chuzhan.SetActive(true);
    }

    /// <summary>
    /// Clearing the held report makes HuifangZhudi do nothing until Updatezhudixiangxi stores a new
    /// one.
    /// </summary>
    public void CloseZhudixiangxi() {
        zhudixiangxiInter.SetActive(false);
        zidongzhudizhanbao = null;
    }

    /// <summary>
    /// Sets each slot's sprite to a base name plus "_0" plus the current frame index 1 to 3.
    /// Because the timer grows by Time.deltaTime on each call, frames advance only if this runs
    /// once per frame.
    /// </summary>
    public void UpdateShowZhudixiangxiWjFrame() {
        for (int i = 0; i < zhudixiangxilist.Count; i++) {
            Debug.Log(zhudixiangxilistwjname.Count + "  " + i);
            // Slot i uses the i-th parsed general name. An empty name clears the sprite, and a
            // slot with no name gets only the "_0N" suffix.
            if (zhudixiangxilistwjname.Count > i) {
                if (zhudixiangxilistwjname[i] != string.Empty) {
                    Wujiang wj = new Wujiang();
                    wj.name = zhudixiangxilistwjname[i];
                    // A temporary Wujiang carries the name and a fixed pro value only so
                    // GetWJSprite can build the base sprite name.
                    wj.pro = "剑";
                    zhudixiangxilist[i].spriteName = wj.GetWJSprite() +
                                                     "_0" + zhudixiangxiindex;
                } else {
                    zhudixiangxilist[i].spriteName = string.Empty;
                }
            } else {
                Debug.Log(i + "-" + zhudixiangxilist.Count + "-" + zhudixiangxilist[i].spriteName);
                zhudixiangxilist[i].spriteName = "_0" + zhudixiangxiindex;
            }
        }

        // Once at least one second has built up, the timer resets and the index steps 1, 2, 3,
        // then back to 1. All slots are redrawn at once, so the new frame shows in the same call.
        ZhudixiangxiTimer += Time.deltaTime;
        if (ZhudixiangxiTimer >= 1f) {
            ZhudixiangxiTimer = 0f;
            zhudixiangxiindex++;
            if (zhudixiangxiindex > 3) {
                zhudixiangxiindex = 1;
            }

            for (int i = 0; i < zhudixiangxilist.Count; i++) {
                if (zhudixiangxilistwjname.Count > i) {
                    if (zhudixiangxilistwjname[i] != string.Empty) {
                        Wujiang wj = new Wujiang();
                        wj.name = zhudixiangxilistwjname[i];
                        wj.pro = "剑";
                        zhudixiangxilist[i].spriteName = wj.GetWJSprite() +
                                                         "_0" + zhudixiangxiindex;
                    } else {
                        zhudixiangxilist[i].spriteName = string.Empty;
                    }
                } else {
                    zhudixiangxilist[i].spriteName = "_0" + zhudixiangxiindex;
                }
            }
        }
    }

    /// <summary>
    /// info is comma-separated: [0] level, [1] name, [2] lineup text, [3] result (empty if not yet
    /// fought), [4] reward. Index 3 is always read, so at least four fields are expected. zbinfo is
    /// parsed into a Zhanbao only when a result is present.
    /// </summary>
    public void Updatezhudixiangxi(string info, string zbinfo = "") {
        zhudixiangxiInter.SetActive(true);
        var temp1 = info.Split(',');
        targetlvandname.text = "Lv." + temp1[0] + " " + temp1[1];
        targetzhenrong.text = temp1[2];
        var temp2 = temp1[2].Split(' ');
        Debug.Log(temp1[2]);
        zhudixiangxilistwjname.Clear();
        // Starts at token 1, so the first space-separated word of the lineup is skipped. Empty
        // tokens from repeated spaces are dropped. Example: "x A  B" splits to x, A, "", B and
        // gives the names A and B.
        for (int i = 1; i < temp2.Length; i++) {
            Debug.Log(temp2[i] + " " + temp2.Length);
            if (temp2[i] == string.Empty) {
                continue;
            }

            zhudixiangxilistwjname.Add(temp2[i]);
        }

        UpdateShowZhudixiangxiWjFrame();

        // A non-empty result means the target was already fought: both attack buttons are hidden,
        // the result is green for "胜利" and red otherwise, and the report is kept for replay.
        if (temp1[3] != string.Empty) {
            zhudizidongjingongbtn.SetActive(false);
            zhudiputongjingongbtn.SetActive(false);
            zhudixiangxivicordef.text = temp1[3];
            zhudixiangxijiangli.text = temp1[4];
            if (zhudixiangxivicordef.text == "胜利") {
                zhudixiangxivicordef.color = Color.green;
            } else {
                zhudixiangxivicordef.color = Color.red;
            }

            zidongzhudizhanbao = new Zhanbao(zbinfo);
        } else {
            zhudiputongjingongbtn.SetActive(true);
            zhudizidongjingongbtn.SetActive(true);
        }
    }


    //主城攻打
    public void OnClickZhudigongda() {
        // Sets the battle type to "gongdazhudi" and shows only the main zhudi subpanel of the
        // three.
        SGManager._instance.zhandoutype = "gongdazhudi";
        zhudimain.SetActive(true);
        zhudizhanbao.SetActive(false);
        zhudipaihang.SetActive(false);
    }

    public void OnClickZhudizhanbao() {
        // Only sends the request. Switching to the report subpanel is done by Zhudizhanbao.
        SetAction2000("getzhudizhanbao", string.Empty);
    }

    /// <summary>
    /// Shows only the report subpanel and rebuilds its rows from the given reports.
    /// </summary>
    public void Zhudizhanbao(List<Zhanbao> zbs) {
        zhudimain.SetActive(false);
        zhudizhanbao.SetActive(true);
        zhudipaihang.SetActive(false);
        InitZhudiZhanbao(zbs);
    }

    public void OnClickZhudipaihang() {
        // Throttle: within 60 seconds of lastgetpaihang, each click uses one of
        // shengyupaihangtimes, and at zero a tip is shown and nothing is sent. After the window,
        // the time and a count of 10 are reset and the click passes free, so up to 11 requests fit
        // in one window.
        if ((System.DateTime.Now - FriendsManager._instance.lastgetpaihang).TotalSeconds < 60) {
            if (FriendsManager._instance.shengyupaihangtimes > 0) {
                FriendsManager._instance.shengyupaihangtimes--;
            } else {
                AllSTipManager._intance.Add("排行榜查询过于频繁");
                return;
            }
        } else {
            FriendsManager._instance.lastgetpaihang = System.DateTime.Now;
            FriendsManager._instance.shengyupaihangtimes = 10;
        }

        SetAction2000("getzhudipaihang", string.Empty);
    }

    /// <summary>
    /// Shows only the zhudi ranking subpanel and fills it from the raw ranking string.
    /// </summary>
    public void ZhudiPaihang(string info) {
        zhudimain.SetActive(false);
        zhudizhanbao.SetActive(false);
        zhudipaihang.SetActive(true);
        InitZhudiPaihang(info);
    }

    /// <summary>
    /// Defence setup: blocked while the friend interface is active. Otherwise it sets zhunbeiType
    /// to "shoubei" and caps the deployed count at 4 before opening chuzhan.
    /// </summary>
    public void OnClickZhudishoubei() {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        SGManager._instance.zhunbeiType = "shoubei";
        SGManager._instance.chuzhanmaxnum = 4;

        SGManager._instance.sggame.SetActive(false);
        SGManager._instance.chuzhan.SetActive(true);
    }

    /// <summary>
    /// One row per report in the given order; an empty list simply leaves the grid empty.
    /// </summary>
    public void InitZhudiZhanbao(List<Zhanbao> zbs) {
        for (int i = zhanbaoGrid.transform.childCount - 1; i >= 0; i--) {
            GameObject.Destroy(zhanbaoGrid.transform.GetChild(i).gameObject);
        }

        foreach (var zb in zbs) {
            var p = NGUITools.AddChild(zhanbaoGrid, zhanbaoPref);
            p.GetComponent<ZhanbaoPref>().UpdateShow(zb);
        }

        zhanbaoGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Same placement as InitPaihang, with power only and no tie-break, using the zhudi grid and
    /// prefab. It shows "999+" for an unplaced player, colours duanwei and shows the reward tier
    /// for the final rank.
    /// </summary>
    public void InitZhudiPaihang(string info) {
        var temp1 = info.Split('|');
        var list = new List<Paihang>();
        var my = new Paihang(temp1[0]);
        Debug.Log(temp1[0]);
        for (int a = 1; a < temp1.Length; a++) {
            var p = new Paihang(temp1[a]);

            list.Add(p);
        }

        bool isinlist = false;
        foreach (var pai in list) {
            if (isinlist) {
                pai.rank -= 1;
            }

            if (pai.id == my.id) {
                isinlist = true;
            }
        }
        if (isinlist) {
            for (int a = 0; a < list.Count; a++) {
                if (list[a].id == my.id) {
                    list.Remove(list[a]);
                }
            }
        }

        bool isin = false;
        for (int a = 0; a < list.Count; a++) {
            if (my.power > list[a].power) {
                list.Insert(a, my);
                isin = true;
                break;
            }
        }
        for (int a = 0; a < list.Count; a++) {
            list[a].rank = a + 1;
        }

        if (!isin) {
            my.rank = 999;
        }

        for (int i = zhudipaihangGrid.transform.childCount - 1; i >= 0; i--) {
            GameObject.Destroy(zhudipaihangGrid.transform.GetChild(i).gameObject);
        }

        // Ten rows are built, so the list must hold at least ten entries here.
        for (int x = 0; x < 10; x++) {
            var p = NGUITools.AddChild(zhudipaihangGrid, zhudipaihangPref);
            p.GetComponent<ZhudiPaihangPref>().UpdateShow(list[x]);
        }

        zhudipaihangGrid.GetComponent<UIGrid>().repositionNow = true;
        zhudiphmynamel.text = my.name + "";
        if (my.rank == 999) {
            zhudiphmyrankl.text = "999+";
        } else {
            zhudiphmyrankl.text = my.rank + "";
        }

        zhudiphmyduanweil.text = my.duanwei;
        // Colours duanwei by the whole text "传奇" or by its first character. Other first characters
        // keep the current colour, and the text must be non-empty since text[0] is read.
        if (zhudiphmyduanweil.text == "传奇" || zhudiphmyduanweil.text[0].ToString() == "英") {
            SGManager.ChangeColor(zhudiphmyduanweil, "SP", false);
        } else if (zhudiphmyduanweil.text[0].ToString() == "黄") {
            SGManager.ChangeColor(zhudiphmyduanweil, "SSR", false);
        } else if (zhudiphmyduanweil.text[0].ToString() == "白") {
            SGManager.ChangeColor(zhudiphmyduanweil, "SILVER", false);
        } else if (zhudiphmyduanweil.text[0].ToString() == "青") {
            SGManager.ChangeColor(zhudiphmyduanweil, "T", false);
        }

        zhudiphmypowerl.text = my.power + "";
        // An unplaced player carries rank 999, which falls into the last reward tier.
        paimingbonus.text = Getzhudipaimingbunos(my.rank);
    }

    /// <summary>
    /// Tiers are inclusive upper bounds: 1 to 3, 4 to 10, 11 to 20, 21 to 50, 51 to 100, then all
    /// others. Example: rank 15 fails rank &lt;= 10 and passes rank &lt;= 20, giving the third
    /// string. Rank 0 or below gets the top tier.
    /// </summary>
    public string Getzhudipaimingbunos(int rank) {
        string str = string.Empty;
        if (rank <= 3) {
            str = "荣誉x150 宝石x30 金币x100000";
        } else if (rank <= 10) {
            str = "荣誉x100 宝石x20 金币x50000";
        } else if (rank <= 20) {
            str = "荣誉x80 宝石x15 金币x30000";
        } else if (rank <= 50) {
            str = "荣誉x50 宝石x10 金币x20000";
        } else if (rank <= 100) {
            str = "荣誉x30 宝石x5 金币x10000";
        } else {
            str = "荣誉x20";
        }

        return str;
    }

    /// <summary>
    /// Blocked while the friend interface is active; otherwise it swaps main for the weipai panel
    /// and rebuilds its list.
    /// </summary>
    public void Weipai() {
        if (FriendsManager._instance.IsFriendInterActive())
            return;
        main.SetActive(false);
        weipai.SetActive(true);
        InitWeipai();
    }

    public void InitWeipai() {
        for (int i = weipaiGrid.transform.childCount - 1; i >= 0; i--) {
            GameObject.Destroy(weipaiGrid.transform.GetChild(i).gameObject);
        }

        // Lists only tasks whose bonus is "委派" and that are unfinished, meaning tasknum is below
        // tasknummax, in the order of SGManager's task list.
        foreach (var t in SGManager._instance.tasks) {
            if (t.bonus == "委派" && t.tasknum < t.tasknummax) {
                var go = NGUITools.AddChild(weipaiGrid, weipaiPref);
                go.GetComponent<WeipaiPref>().Init(t);
            }
        }

        weipaiGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Restores main and calls Shoucheng the same way PaihangBack does, but without the
    /// friend-interface check.
    /// </summary>
    public void WeipaiBack() {
        main.SetActive(true);
        weipai.SetActive(false);
        Shoucheng();
    }
}
