/*
 * Filters or sorts the gem list by the text of this button's first child label, which is also
 * stored in SGManager.jianghunzhenglitype. Any select-all state of the qianghua or huishou mode is
 * cancelled first, so selections don't carry over into the new list.
 */
using UnityEngine;

public class JianghunzhengliClick : MonoBehaviour
{

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        //全选取消
        //点击分类的时候应该取消全选状态
        if (MyWujiangsManager._instance.jianghunType == "qianghua")
        {
            MyWujiangsManager._instance.QianghuaAllCancel();
        }
        else if (MyWujiangsManager._instance.jianghunType == "huishou")
        {
            MyWujiangsManager._instance.HuishouAllCancel();
        }

        string pos = this.transform.GetChild(0).GetComponent<UILabel>().text;
        SGManager._instance.jianghunzhenglitype = pos;
        // The numerals 一 to 六 map to positions 1 to 6, so 三 gives 3; any other text leaves 0.
        int int_pos = 0;
        if (pos == "一")
        {
            int_pos = 1;
        }
        if (pos == "二")
        {
            int_pos = 2;
        }
        if (pos == "三")
        {
            int_pos = 3;
        }
        if (pos == "四")
        {
            int_pos = 4;
        }
        if (pos == "五")
        {
            int_pos = 5;
        }
        if (pos == "六")
        {
            int_pos = 6;
        }

        if (pos == "一" || pos == "二" || pos == "三" || pos == "四" || pos == "五" || pos == "六")
        {
            MyWujiangsManager._instance.showlist.Clear();
            foreach (Jianghun jh in SGManager._instance.jianghuns)
            {
                // Only unequipped gems at that position are listed, then sorted with
                // JianghunListSort.
                if (jh.pos == int_pos && jh.equipid == string.Empty)
                {
                    MyWujiangsManager._instance.showlist.Add(jh);
                }
            }
            SGManager._instance.JianghunListSort(MyWujiangsManager._instance.showlist);
            MyWujiangsManager._instance.UpdateJianghuns(MyWujiangsManager._instance.showlist);
        }
        else if (pos == "攻击" || pos == "攻击加成" || pos == "防御" || pos == "防御加成" || pos == "兵力" || pos == "兵力加成" || pos == "暴击" || pos == "暴击伤害" || pos == "谋略命中" || pos == "谋略抵抗" || pos == "速度" || pos == "重铸")
        {
            // An attribute name sorts the whole jianghuns list in place by that attribute and
            // shows it, equipped gems included; showlist is left untouched.
            SGManager._instance.JianghunListSortBycon(SGManager._instance.jianghuns, pos);
            MyWujiangsManager._instance.UpdateJianghuns(SGManager._instance.jianghuns);
        }
        else
        {
            // Any other text is taken as a gem type, and only unequipped gems of that type are
            // listed and sorted.
            MyWujiangsManager._instance.showlist.Clear();
            foreach (Jianghun jh in SGManager._instance.jianghuns)
            {
                if (jh.type == pos && jh.equipid == string.Empty)
                {
                    MyWujiangsManager._instance.showlist.Add(jh);
                }
            }

            SGManager._instance.JianghunListSort(MyWujiangsManager._instance.showlist);
            MyWujiangsManager._instance.UpdateJianghuns(MyWujiangsManager._instance.showlist);
        }
    }
}
