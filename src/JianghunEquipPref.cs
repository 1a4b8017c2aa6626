/*
 * A tile for one gem (Jianghun) in the gem grids: UpdateShow draws it, and OnClick acts on it
 * according to which screen is open. UpdateShow hides the tile for a null gem; otherwise it shows
 * the selection mark, the discarded mark, the level, the type coloured by effect or rarity, the
 * slot and the stars. OnClick opens the gem's detail panel through JianghunInfoManager. On the
 * strengthen and recycle screens it also toggles the gem in or out of MyWujiangsManager's
 * selection. Holding a tile for over a second on those two screens taps every unselected level-0
 * gem under 6 stars in jhqhGrid.
 */
using UnityEngine;
using System.Collections.Generic;

public class JianghunEquipPref : MonoBehaviour
{

    public Jianghun jianghun;
    public UILabel pos;
    public UILabel qianghua;
    public UILabel jhtype;
    public GameObject starpos;
    public GameObject selecticon;
    public UnityEngine.Vector3 oldpos;
    bool isOld = false;
    public List<UISprite> starlist = new List<UISprite>();
    /// <summary>
    /// OnPress sets ispress while the tile is held, and Update adds frame time to presstimer until
    /// it passes 1 second.
    /// </summary>
    public float presstimer = 0;
    public bool ispress = false;
    /// <summary>
    /// qizhi and bgguang may be unset on some tiles, so UpdateShow checks them for null before use.
    /// </summary>
    public GameObject qizhi;
    public UISprite bgguang;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (ispress)
        {
            presstimer += Time.deltaTime;
            if (presstimer > 1)
            {
                presstimer = 0;
                ispress = false;
                // The hold fires once, because timer and flag are cleared first; a longer hold
                // does not repeat it. Only the strengthen and recycle screens have this
                // select-all.
                if (MyWujiangsManager._instance.jianghunType == "qianghua" || MyWujiangsManager._instance.jianghunType == "huishou")
                {
                    //全选

                    foreach (Transform t in MyWujiangsManager._instance.jhqhGrid.GetComponent <UIGrid>().GetChildList())
                    {
                        JianghunEquipPref jep = t.GetComponent<JianghunEquipPref>();
                        // Select-all picks only unselected gems below 6 stars at level 0, and
                        // picks each through that tile's own OnClick, so each follows the normal
                        // path: on the strengthen screen the picks stop adding once jhqhlv2 reads
                        // 15, and every pick opens the info panel.
                        if (jep != null && jep.jianghun != null && jep.jianghun.star < 6 && jep.jianghun.level == 0 && !jep.jianghun.isSelect)
                        {
                            jep.OnClick();
                        }
                    }
                }
            }

        }
    }

    public void UpdateShow(Jianghun jh,bool isequip = false)
    {
        // A null gem hides the tile and leaves its other fields as they were.
        if (jh == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        else
        {
            this.gameObject.SetActive(true);
        }
        if (jh.isSelect)
        {
            selecticon.SetActive(true);
        }
        else
        {
            // With isequip true, an unselected gem leaves the selection mark as it already was
            // instead of clearing it.
            if (isequip == false)
            {
                selecticon.SetActive(false);
            }
        }
        
        jianghun = jh;
        if (qizhi != null)
        {
            if (jianghun.isqizhi == 1)
            {
                qizhi.SetActive(true);
            }
            else
            {
                qizhi.SetActive(false);
            }
        }
        qianghua.text = jianghun.level > 0 ? "+"+jianghun.level  : string.Empty;
        jhtype.text = jianghun.type;
        // A gem with an effect is coloured SP with a red glow whatever its rarity. Otherwise the
        // rarity picks N, G, R, SR or SSR. An unknown rarity leaves the colour and glow unchanged.
        if (jh.IsSp())
        {
            SGManager.ChangeColor(jhtype, "SP",false);
            if (bgguang != null)
            {
                bgguang.color = new UnityEngine.Color(1, 0, 0);
            }
        }
        else if (jh.xiyoudu == "兵")
        {
            SGManager.ChangeColor(jhtype, "N",false);
            if (bgguang != null)
            {
                bgguang.color = new UnityEngine.Color(0.6f, 0.6f, 0.6f);
            }
        }
        else if (jh.xiyoudu == "校")
        {
            SGManager.ChangeColor(jhtype, "G",false);
            if (bgguang != null)
            {
                bgguang.color = new UnityEngine.Color(0.01f, 0.7f, 0);
            }
        }
        else if (jh.xiyoudu == "将")
        {
            SGManager.ChangeColor(jhtype, "R",false);
            if (bgguang != null)
            {
                bgguang.color = new UnityEngine.Color(0.01f, 0.38f, 1);
            }
        }
        else if (jh.xiyoudu == "侯")
        {
            SGManager.ChangeColor(jhtype, "SR",false);
            if (bgguang != null)
            {
                bgguang.color = new UnityEngine.Color(0.8f, 0, 1);
            }
        }
        else if (jh.xiyoudu == "王")
        {
            if (jh.IsSp())
            {
                SGManager.ChangeColor(jhtype, "SP",false);
                if (bgguang != null)
                {
                    bgguang.color = new UnityEngine.Color(1, 0, 0);
                }
            }
            else
            {
                SGManager.ChangeColor(jhtype, "SSR",false);
                if (bgguang != null)
                {
                    bgguang.color = new UnityEngine.Color(1, 0.56f, 0);
                }
            }
        }
        // Slots 1 to 6 are written 一 to 六, as Jianghun.GetPosStr writes them. Any other slot
        // leaves the previous text.
        if (jh.pos == 1)
        {
            pos.text = "一";
        }
        else if (jh.pos == 2)
        {
            pos.text = "二";
        }
        else if (jh.pos == 3)
        {
            pos.text = "三";
        }
        else if (jh.pos == 4)
        {
            pos.text = "四";
        }
        else if (jh.pos == 5)
        {
            pos.text = "五";
        }
        else if (jh.pos == 6)
        {
            pos.text = "六";
        }
        // The first star entries are shown and the rest hidden; for example, a 4-star gem with six
        // star sprites shows 4 and hides 2.
        for (int i = 0; i < starlist.Count; )
        {
            if (i < jianghun.star)
            {
                starlist[i].gameObject.SetActive(true);
            }
            else
            {
                starlist[i].gameObject.SetActive(false);
            }
            i++;
        }
    }

    public void OnClick()
    {
        Debug.Log(jianghun.id);
        // Outside my generals, a tap only opens the info panel. On the battle result window the
        // gem is first fetched again by id from SGManager.
        if (SGManager._instance.mywujiangs.activeInHierarchy == false)//不在我的武将
        {
            if (SGManager._instance.zhandouresult.activeInHierarchy == true)//通关窗口
            {
                jianghun = SGManager._instance.GetJianghunById(jianghun.id);
                SGManager._instance.jianghuninfodesc.SetActive(true);
                JianghunInfoManager._instance.UpdateShow(jianghun,true,true);
            }
            else
            {
                SGManager._instance.jianghuninfodesc.SetActive(true);
                JianghunInfoManager._instance.UpdateShow(jianghun,true,false);
            }

        }
        else //在我的武将
        {
            if (SGManager._instance.jianghunyeinter.activeInHierarchy == true)//武将页窗口
            {
                SGManager._instance.jianghuninfodesc.SetActive(true);
                JianghunInfoManager._instance.UpdateShow(jianghun, true, false);
            }
            else if(FriendsManager._instance.IsFriendInterActive() && SGManager._instance.mywujiangs.activeInHierarchy)
            {
            }
            else
            {
                // The gem is replaced by SGManager's gem with the same id, so the selection flag
                // and the info panel work on that object.
                jianghun = SGManager._instance.GetJianghunById(jianghun.id);
                if (MyWujiangsManager._instance.jianghunType == "equip")
                {
                    SGManager._instance.jianghuninfodesc.SetActive(true);
                    JianghunInfoManager._instance.UpdateShow(jianghun,false,true);
                    MyWujiangsManager._instance.selectedJH = jianghun;
                }
                else if (MyWujiangsManager._instance.jianghunType == "qianghua")
                {
                    //强化
                    if (jianghun.isSelect == false)
                    {
                        // A new fodder gem is refused, without opening the panel, while jhqhlv2
                        // reads 15, the top level Jianghun allows. Removing a gem is still
                        // allowed.
                        if (MyWujiangsManager._instance.jhqhlv2.text == "15")
                        {
                            return;
                        }
                        selecticon.SetActive(true);
                        jianghun.isSelect = true;
                        MyWujiangsManager._instance.QianghuaClick(jianghun);
                    }
                    else
                    {
                        selecticon.SetActive(false);
                        jianghun.isSelect = false;
                        MyWujiangsManager._instance.QianghuaCancel(jianghun);
                    }
                    SGManager._instance.jianghuninfodesc.SetActive(true);
                    JianghunInfoManager._instance.UpdateShow(jianghun,true,true);
                }
                else if (MyWujiangsManager._instance.jianghunType == "huishou")
                {
                    //回收
                    if (jianghun.isSelect == false)
                    {
                        // Recycle toggles the same way but has no level limit; HuishouClick or
                        // HuishouCancel is told of each change.
                        selecticon.SetActive(true);
                        jianghun.isSelect = true;
                        MyWujiangsManager._instance.HuishouClick(jianghun);
                    }
                    else
                    {
                        selecticon.SetActive(false);
                        jianghun.isSelect = false;
                        MyWujiangsManager._instance.HuishouCancel(jianghun);
                    }
                    SGManager._instance.jianghuninfodesc.SetActive(true);
                    JianghunInfoManager._instance.UpdateShow(jianghun,true,true);
                }
            }

        }
    }

    public void OnPress(bool b = false)
    {
        // Releasing stops the count, and a new press restarts it from 0.
        if (!b)
        {
            ispress = false;
            if (presstimer > 1)
            {
                presstimer = 0;
            }
        }
        else
        {
            ispress = true;
            presstimer = 0;
        }
    }

}
