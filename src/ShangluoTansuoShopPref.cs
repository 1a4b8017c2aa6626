using UnityEngine;

/// <summary>
/// Goods found by exploring (探索), bought with the campaign's 金.
/// </summary>
public class ShangluoTansuoShopPref : MonoBehaviour
{
    public string id;
    public string itemname;
    public int num;
    public int price;
    public bool isbuy;
    public UILabel namelabel;
    public UILabel numlabel;
    public UILabel pricelabel;
    public GameObject yigoumai;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Record is id,name,num,price,isbuy: price in 金, isbuy "1" once bought.
    /// </summary>
    public void Init(string info)
    {
        string[] strs = info.Split(',');
        id = strs[0];
        itemname = strs[1];
        num = int.Parse(strs[2]);
        price = int.Parse(strs[3]);
        isbuy = (strs[4] == "1");
        namelabel.text = itemname;
        numlabel.text = "x" + num;
        pricelabel.text = "金x" + price;
        yigoumai.SetActive(isbuy);
    }

    public void OnClick()
    {
        if (isbuy)
        {
            AllSTipManager._intance.Add("已购买");
        }
        else if (TaofaManager._instance.GetShangluoItemNum("金") < price)
        {
            AllSTipManager._intance.Add("金不足");
        }
        else
        {
            SGGameManager._instance.SetAction2000("shangluobuy", id);
        }
    }
}
