/*
 * A choice button in the shop window whose label text decides which filter it sets. The six
 * position numerals and 随机 set the position field and its default, and any other text sets the
 * type field and its default.
 */
using UnityEngine;

public class Jianghuntypechoose : MonoBehaviour
{

    public UILabel jhtype;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        string type = jhtype.text;
        if (type == "一" || type == "二" || type == "三" || type == "四" || type == "五" || type == "六" || type == "随机")
        {
            SGShopItemWindow._instance.window2Weizhi.text = type;
            SGShopItemWindow._instance.morenweizhi = type;

        }
        else
        {
            SGShopItemWindow._instance.window2Zhonglei.text = type;
            SGShopItemWindow._instance.morenzhonglei = type;

        }
    }
}
