using UnityEngine;

/// <summary>
/// Row of a training (keji/bingfa) or alliance technology item; a tap opens its description.
/// </summary>
public class ShangluoXunlianPref : MonoBehaviour
{
    public ShangluoItem item;
    public UILabel itemname;
    public UILabel lv;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateShow(ShangluoItem it)
    {
        item = it;
        itemname.text = it.name;
        lv.text = "lv." + it.num + "/" + it.nummax;
    }

    public void OnClick()
    {
        // The technology tab and the training tab share this row.
        if (TaofaManager._instance.keji.activeInHierarchy)
        {
            TaofaManager._instance.UpdateShowShangluoKejiDesc(item);
        }
        else
        {
            TaofaManager._instance.UpdateShowShangluoXunlianDesc(item);
        }
    }
}
