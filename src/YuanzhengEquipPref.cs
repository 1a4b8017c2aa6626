/*
 * Shows one item in the equipped or storage grid. Init displays its name, level and type and
 * colours them. A click opens YuanzhengManager's detail panel in the mode that matches where the
 * item sits, unless that panel is already open.
 */
using UnityEngine;

public class YuanzhengEquipPref : MonoBehaviour
{
    public YuanzhengEquip equip;
    public UILabel equipname;
    public UILabel lv;
    public UILabel type;
    public bool isincangku;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(YuanzhengEquip e, bool isinck = false)
    {
        isincangku = isinck;
        equip = e;
        equipname.text = e.equipname;
        lv.text = "lv." + e.lv;
        if (e.lv == 3)
        {
            lv.text = "lv.max";
        }
        type.text = e.type;
        SGManager.ChangeColor(equipname, e.ur, false);
        // Level 3 shows "lv.max" with the "SP" colour, level 2 takes "SSR", and any other level
        // takes "N".
        SGManager.ChangeColor(lv, e.lv == 3 ? "SP" : e.lv == 2 ? "SSR" : "N", false);
    }

    public void OnClick()
    {
        if(YuanzhengManager._instance.equipdesc.activeInHierarchy)
        {
            return;
        }

        if (isincangku)
        {
            YuanzhengManager._instance.OpenEquipDesc("cangku", equip);
        }
        else
        {
            YuanzhengManager._instance.OpenEquipDesc("equiping", equip);
        }
    }
}
