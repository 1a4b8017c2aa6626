/*
 * Manages the gem layout screen. Init rebuilds the grid of JianghunyePref items from SGManager's
 * layouts whose wujiangid matches a filter. UpdateShow puts one layout into cjhy and fills its
 * slot views. The remaining handlers send SetAction2000 requests built from cjhy and the selected
 * general, so UpdateShow must have set cjhy before any request or rename is sent.
 */
using UnityEngine;
using System.Collections.Generic;

public class JianghunyeManager : MonoBehaviour
{

    public static JianghunyeManager _instance;
    public GameObject grid;
    public GameObject pref;
    public Jianghunye cjhy;
    public GameObject jianghunyeinter;
    public UIInput jianghunyeinput;
    public List<JianghunEquipPref> jhyjhlist = new List<JianghunEquipPref>();
    public UILabel fanganleibie;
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

    /// <summary>
    /// 通用方案
    /// </summary>
    public void OnCliciTongyongfangan()
    {   
        Init();
    }

    public void OnClickZhuanyongfangan()
    {
        // The selected general's wujiangid is used only when its zhenying is non-empty; otherwise
        // the filter stays empty and lists the general layouts, as OnCliciTongyongfangan does.
        string wjid = string.Empty;
        if (MyWujiangsManager._instance.selectedWJ.zhenying != string.Empty)
        {
            wjid = MyWujiangsManager._instance.selectedWJ.wujiangid + string.Empty;
        }
        Init(wjid);
    }

    public void OnClickSheweitongyong()
    {
        SGGameManager._instance.SetAction2000("changefangantotongyong", MyWujiangsManager._instance.selectedWJ.id + "," + cjhy.id);
    }
    public void OnClickSheweizhuanyong()
    {
        SGGameManager._instance.SetAction2000("changefangantozhuanshu", MyWujiangsManager._instance.selectedWJ.id + "," + cjhy.id);
    }


    public void Init(string lb = "")
    {
        // Every existing item is destroyed before the list is rebuilt, walking from the last child
        // down.
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(grid.transform.GetChild(i).gameObject);
        }

        Debug.Log(SGManager._instance.jianghunyes.Count);
        foreach (Jianghunye yx in SGManager._instance.jianghunyes)
        {
            Debug.Log(yx.id + " | " + yx.name + " | " + yx.wujiangid + "|" + lb + "|" + (yx.wujiangid == lb));
            // An empty lb matches only layouts with an empty wujiangid, the general ones; a
            // non-empty lb matches only that general's layouts.
            if (yx.wujiangid == lb)
            {
                GameObject go = NGUITools.AddChild(grid, pref);
                go.GetComponent<JianghunyePref>().UpdateShow(yx);
            }
        }

        grid.GetComponent<UIGrid>().repositionNow = true;
        // The detail view always shows the first layout in SGManager's list, whether or not it
        // passed the filter, so that list must not be empty.
        UpdateShow(SGManager._instance.jianghunyes[0]);
    }

    public void UpdateShow(Jianghunye jianghunye)
    {
        if (jianghunye.wujiangid == string.Empty)
        {
            fanganleibie.text = ("通用方案");
           
        }
        else
        {
            fanganleibie.text = "专用方案";
            
        }
        cjhy = jianghunye;
        // Each slot view shows the gem whose id sits at the same index in jianghunids, which has
        // six entries, so jhyjhlist must have at most six; an id that finds no gem hides its slot.
        for (int i = 0;i<jhyjhlist.Count; )
        {
            Debug.Log(cjhy.jianghunids[i]);
            Jianghun jh = SGManager._instance.GetJianghunById(cjhy.jianghunids[i],true);
            if (jh != null)
            {
                jhyjhlist[i].gameObject.SetActive(true);
                jhyjhlist[i].UpdateShow(jh,true);
            }
            else
            {
                jhyjhlist[i].gameObject.SetActive(false);
            }
            i++;
        }
        
        jianghunyeinput.value = jianghunye.name;
    }

    public void Back()
    {
        SGManager._instance.jianghunyeinter.SetActive(false );
    }

    //改变将魂页名字
    public void UpdateJianghunyename()
    {
        // The name is sent only if three checks pass: it has at most 10 characters, it contains no
        // ',', '|' or space, which would break the comma-separated layout record, and IsHanzi
        // accepts it.
        if (jianghunyeinput.value.Length > 10)
        {
            AllSTipManager._intance.Add("不能超过10个字");
            return;
        }
        foreach (char c in jianghunyeinput.value)
        {
            if (c == ',' || c == '|' || c == ' ')
            {
                AllSTipManager._intance.Add("不能含有, | 空格");
                return;
            }
        }

        if (!SGStartManager._instance.IsHanzi(jianghunyeinput.value))
        {
            AllSTipManager._intance.Add("只能是汉字字母和数字组成");
            return;
        }
        SGGameManager._instance.SetAction2000("updatejianghunyename", cjhy.id + "," + jianghunyeinput.value);
    }

    //webaction==========================================
    public void Equipjianghunye()
    {
        SGGameManager._instance.SetAction2000("equipjianghunye", cjhy.id + "," + MyWujiangsManager._instance.selectedWJ.id);
    }
    public void Deletejianghunye()
    {
        SGGameManager._instance.SetAction2000("deletejianghunye", cjhy.id);
    }
}
