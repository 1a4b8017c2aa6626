using UnityEngine;

/// <summary>
/// One chest of a treasure round (bagua array, expedition or Shangluo). A closed chest shows a
/// question mark and is opened by a tap; an opened one shows who took it, and a tap lists its
/// content.
/// </summary>
public class BaguaBaoxiangPref : MonoBehaviour
{
    public GameObject wenhao;
    public UILabel ownername;
    //'+'-separated "namexcount" items
    public string content = string.Empty;
    public string owner = string.Empty;
    //the chest's position in its round
    public int xb;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Record is owner,content: owner is the player who took the chest ("" while it is closed),
    /// content the '+'-separated "namexcount" items in it.
    /// </summary>
    public void UpdateShow(string info, int x)
    {
        string[] strs = info.Split(',');
        owner = strs[0];
        content = strs.Length > 1 ? strs[1] : string.Empty;
        xb = x;
        if (owner == string.Empty)
        {
            wenhao.SetActive(true);
            ownername.text = string.Empty;
        }
        else
        {
            wenhao.SetActive(false);
            ownername.text = owner;
        }
    }

    /// <summary>
    /// The open treasure screen decides which round and which action: a closed chest is chosen
    /// with "roundid,xb" while the round reads 可选取; an opened one shows its content.
    /// </summary>
    public void OnClick()
    {
        LianmengManager lm = LianmengManager._instance;
        string action;
        int id;
        UILabel status;
        if (lm.baguabaozang.activeInHierarchy)
        {
            if (owner != string.Empty)
            {
                lm.OpenBaoxiangInfo(this);
                return;
            }
            action = "openbaguabaozang";
            id = lm.baozangid;
            status = lm.choosestatus;
        }
        else if (lm.yuanzhengbaozang.activeInHierarchy)
        {
            if (owner != string.Empty)
            {
                lm.OpenYuanzhengBaoxiangInfo(this);
                return;
            }
            action = "openyuanzhengbaozang";
            id = lm.yuanzhengbaozangid;
            status = lm.yuanzhengchoosestatus;
        }
        else
        {
            if (owner != string.Empty)
            {
                lm.OpenShangluoBaoxiangInfo(this);
                return;
            }
            action = "openshangluobaozang";
            id = lm.shangluobaozangid;
            status = lm.shangluochoosestatus;
        }
        if (status.text != "可选取")
        {
            AllSTipManager._intance.Add("不可选取此宝藏");
            return;
        }
        SGGameManager._instance.SetAction2000(action, id + "," + xb);
    }
}
