/*
 * Shows one named entry from an "id,name" string; a click makes it FriendsManager's current entry
 * and copies its name there.
 */
using UnityEngine;

public class Jianghunceluepref : MonoBehaviour
{

    public string id;
    public UILabel jhclname;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateShow(string info)
    {
        // The label is looked up on the first child at every call, so that child must carry a
        // UILabel.
        jhclname = this.transform.GetChild(0).GetComponent<UILabel>();

        Debug.Log(info);
         string[] instr = info.Split(',');
        id = instr[0];
        jhclname.text = instr[1];
        // An empty name shows 未命名, which OnClick then copies.
        if (instr[1] == string.Empty)
        {
            jhclname.text = "未命名";
        }
    }


    public void OnClick()
    {
        FriendsManager._instance.currentjhcl = this;
        FriendsManager._instance.jianghunceluename.text = jhclname.text;
    }
}
