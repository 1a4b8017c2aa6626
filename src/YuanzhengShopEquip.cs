/*
 * Shows one shop item: Init displays its name coloured by its ur value, its price and its type.
 * OpenDesc opens the detail panel in shop mode, where the equip and sell buttons are hidden, and
 * Buy sends the item id as a purchase request. Both do nothing while the detail panel is already
 * open.
 */
using UnityEngine;

public class YuanzhengShopEquip : MonoBehaviour
{
    public YuanzhengEquip equip;
    public UILabel equipname;
    public UILabel needgold;
    public UILabel type;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(YuanzhengEquip e)
    {
        equip = e;
        equipname.text = e.equipname;
        SGManager.ChangeColor(equipname, equip.ur, false);
        needgold.text = "金x" + e.needgold + string.Empty;
        type.text = e.type;
    }

    public void OpenDesc()
    {
        if (YuanzhengManager._instance.equipdesc.activeInHierarchy)
        {
            return;
        }

        YuanzhengManager._instance.OpenEquipDesc("shop", equip);
    }

    public void Buy()
    {
        if (YuanzhengManager._instance.equipdesc.activeInHierarchy)
        {
            return;
        }

        SGGameManager._instance.SetAction2000("yuanzhengbuy", equip.equipid);
    }

}
