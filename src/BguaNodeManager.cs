using UnityEngine;

/// <summary>
/// One node of the bagua array map, found by its x,y; nodeinfo is its state from the server.
/// </summary>
public class BguaNodeManager : MonoBehaviour
{
    public BaguaNode nodeinfo;
    public UILabel wenhao;
    public UILabel point;
    public UILabel nodetype;
    public int x;
    public int y;
    // Use this for initialization
    void Awake()
    {
        Init();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {
        // x and y come from the object name "x,y"; a name of another form keeps the set values.
        string[] strs = name.Split(',');
        int nx, ny;
        if (strs.Length == 2 && int.TryParse(strs[0], out nx) && int.TryParse(strs[1], out ny))
        {
            x = nx;
            y = ny;
        }
    }

    public void UpdateShow()
    {
        // A closed node shows only a question mark; an open one its points and type.
        if (nodeinfo.status == "close")
        {
            wenhao.gameObject.SetActive(true);
            point.gameObject.SetActive(false);
            nodetype.gameObject.SetActive(false);
        }
        else
        {
            wenhao.gameObject.SetActive(false);
            point.gameObject.SetActive(true);
            nodetype.gameObject.SetActive(true);
            point.text = nodeinfo.pointnow + "/" + nodeinfo.pointmax;
            nodetype.text = nodeinfo.nodetype;
        }
    }

    public void OnClick()
    {
        // Clicks are ignored under any open array overlay, as the array's other buttons are.
        LianmengManager lm = LianmengManager._instance;
        if (lm.baguaguanqiadesc.activeInHierarchy || lm.baguasystem.activeInHierarchy || lm.baguagongxian.activeInHierarchy || lm.baguabaozang.activeInHierarchy)
        {
            return;
        }
        if (FriendsManager._instance.IsFriendInterActive() || nodeinfo == null)
        {
            return;
        }
        if (nodeinfo.status == "close")
        {
            AllSTipManager._intance.Add("只有攻克相邻关卡才可攻打此关卡");
        }
        else
        {
            lm.OpenGuanqiaDesc(nodeinfo);
        }
    }
}
