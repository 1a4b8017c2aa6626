using UnityEngine;

/// <summary>
/// Goods found by exploring (探索), sold for the campaign's 金.
/// </summary>
public class ShangluoTansuoShopPref : MonoBehaviour
{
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
        namelabel.text = strs[1];
        numlabel.text = "x" + strs[2];
        pricelabel.text = "金x" + strs[3];
        yigoumai.SetActive(strs[4] == "1");
    }
}
