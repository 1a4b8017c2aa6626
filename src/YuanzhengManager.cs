/*
 * Runs the shop and equipment screen. UpdateShowShopInter copies a Yuanzheng snapshot into the
 * labels and rebuilds the shop, equipped and storage grids. OpenEquipDesc shows one item's detail
 * panel and keeps that item in currentequip. Every action goes out as a named request to
 * SGGameManager.SetAction2000, carrying the item id where one applies. While the detail panel is
 * open, this class ignores shop level-up, lock and refresh, and the item prefabs ignore clicks, so
 * only the panel's own buttons act on the chosen item.
 */
using UnityEngine;

public class YuanzhengManager : MonoBehaviour
{
    public static YuanzhengManager _instance;
    public Yuanzheng yuanzhengshop;

    public UILabel shoplv;
    public UILabel shopexp;
    public UILabel gold;
    public UILabel junliang;
    public UILabel qilv;
    public UILabel qianglv;
    public UILabel jianlv;
    public UILabel celv;
    public UILabel gonglv;
    public UILabel equipsnum;
    public UILabel cangkunum;
    public UILabel zhengbinglibili; 

    public GameObject shopgrid;
    public GameObject shopequipPref;
    public GameObject equipinggrid;
    public GameObject cangkugrid;
    public GameObject equipPref;
    public UILabel shoplvupneedgold;
    public UILabel suodingl;
    public UILabel refreshneedgold;

    public GameObject equipdesc;
    public UILabel equipdescnameandlv;
    public UILabel equipdesctype;
    public UILabel equipdesclv1desc;       
    public UILabel equipdesclv2desc;
    public UILabel equipdesclv3desc;
    public GameObject zhuangbeiorxiexiabtn;
    public UILabel zhuangbeiorxiexia;
    public GameObject salebtn;
    public UILabel salegold;

    public YuanzhengEquip currentequip;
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

    /// <summary>
    /// The button label serves as the mode flag: OpenEquipDesc writes "装备" for storage items and
    /// "卸下" for equipped ones. This method therefore depends on that panel having been opened
    /// first, which also sets currentequip.
    /// </summary>
    public void EquipOrXiexia()
    {
        if (zhuangbeiorxiexia.text == "装备")
        {
            SGGameManager._instance.SetAction2000("yuanzhengequip", currentequip.equipid);
        }
        else
        {
            SGGameManager._instance.SetAction2000("yuanzhengxiexia", currentequip.equipid);
        }
    }

    public void Sale()
    {
        SGGameManager._instance.SetAction2000("yuanzhengsale", currentequip.equipid);
    }

    public void ShopLvup()
    {
        if (equipdesc.activeInHierarchy)
        {
            return;
        }
        SGGameManager._instance.SetAction2000("yuanzhengshoplevelup", string.Empty);
    }

    public void ShopSuoding()
    {
        if (equipdesc.activeInHierarchy)
        {
            return;
        }
        SGGameManager._instance.SetAction2000("yuanzhengsuoding", string.Empty);
    }

    public void ShopRefresh()
    {
        if (equipdesc.activeInHierarchy)
        {
            return;
        }
        SGGameManager._instance.SetAction2000("yuanzhengshoprefresh", string.Empty);
    }

    public void CloseEquipdesc()
    {
        equipdesc.SetActive(false);
    }

    /// <summary>
    /// "shop" hides both the equip and sell buttons. "equiping" shows the equip button with the
    /// removal label but hides selling. "cangku" shows both buttons. Any other string shows both
    /// buttons and keeps whatever label text the previous opening left.
    /// </summary>
    public void OpenEquipDesc(string type, YuanzhengEquip e)
    {
        currentequip = e;

        equipdesc.SetActive(true);
        // Level 3 is shown as "max"; a level 2 item shows its name followed by "lv.2".
        equipdescnameandlv.text = e.equipname + "lv." + (e.lv == 3 ? "max" : e.lv + string.Empty);
        equipdesctype.text = e.type;
        equipdesclv1desc.text = e.GetDescByLv(1);
        equipdesclv2desc.text = e.GetDescByLv(2);
        equipdesclv3desc.text = e.GetDescByLv(3);
        if (type == "shop")
        {
            zhuangbeiorxiexiabtn.SetActive(false);
            salebtn.SetActive(false);
        }
        else
        {
            zhuangbeiorxiexiabtn.SetActive(true);
            salebtn.SetActive(true);
            if (type == "equiping")
            {
                zhuangbeiorxiexia.text = "卸下";
                salebtn.SetActive(false);
            }
            else if (type == "cangku")
            {
                zhuangbeiorxiexia.text = "装备";           
            }
            // The sell label uses the item's needgold, the same figure the shop row shows as its
            // price.
            salegold.text = "金x" + e.needgold + string.Empty;
        }
    }

    public void UpdateShowShopInter(Yuanzheng yz)
    {
        // Hiding the panel first means that after a refresh it cannot stay on an item from the
        // previous snapshot.
        equipdesc.SetActive(false);

        yuanzhengshop = yz;
        zhengbinglibili.text = yz.zhengbingbili + "%";
        shoplv.text = "lv." + yz.shoplv;
        shopexp.text = yz.shopexp + "/" + yz.shoplvneedexp;
        gold.text = yz.gold + string.Empty;
        junliang.text = yz.junliang + "/" + yz.junliangmax;
        qilv.text = yz.qilv + string.Empty;
        qianglv.text = yz.qianglv + string.Empty;
        jianlv.text = yz.jianlv + string.Empty;
        celv.text = yz.celv + string.Empty;
        gonglv.text = yz.gonglv + string.Empty;
        equipsnum.text = yz.equipings.Count + "/" + yz.equipingmaxnum;
        cangkunum.text = yz.cangkuequips.Count + "/" + yz.cangkumaxnum;
        // The level-up cost shown is the experience still missing: 120 needed with 80 held shows
        // 40.
        shoplvupneedgold.text = "金x" + (yz.shoplvneedexp - yz.shopexp);
        // islock switches the label between its two texts, red when locked and white otherwise.
        if (yz.islock)
        {
            suodingl.text = "解锁";
            suodingl.color = Color.red;
        }
        else
        {
            suodingl.text = "锁定";
            suodingl.color = Color.white;
        }
        refreshneedgold.text = "金x" + yz.refreshneedgold;

        for (int i = shopgrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(shopgrid.transform.GetChild(i).gameObject);
        }
        foreach (YuanzhengEquip e in yz.shopequips)
        {
            GameObject go = NGUITools.AddChild(shopgrid, shopequipPref);
            go.GetComponent<YuanzhengShopEquip>().Init(e);
        }
        shopgrid.GetComponent<UIGrid>().repositionNow = true;

        for (int i = equipinggrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(equipinggrid.transform.GetChild(i).gameObject);
        }
        for (int i = cangkugrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(cangkugrid.transform.GetChild(i).gameObject);
        }
        // Equipped items use the default storage flag of false and storage items pass true. That
        // flag decides which mode their click opens.
        foreach(YuanzhengEquip e in yz.equipings)
        {
            GameObject go = NGUITools.AddChild(equipinggrid, equipPref);
            go.GetComponent<YuanzhengEquipPref>().Init(e);
        }
        equipinggrid.GetComponent<UIGrid>().repositionNow = true;
        foreach (YuanzhengEquip e in yz.cangkuequips)
        {
            GameObject go = NGUITools.AddChild(cangkugrid, equipPref);
            go.GetComponent<YuanzhengEquipPref>().Init(e,true);
        }
        cangkugrid.GetComponent<UIGrid>().repositionNow = true;
    }
}
