using UnityEngine;

/// <summary>
/// One chest of a treasure round (bagua array, expedition or Shangluo). A closed chest shows a
/// question mark; an opened one shows who took it, and its content is listed by the treasure screen.
/// </summary>
public class BaguaBaoxiangPref : MonoBehaviour
{
    public GameObject wenhao;
    public UILabel ownername;
    //'+'-separated "namexcount" items
    public string content = string.Empty;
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
    /// content the '+'-separated "namexcount" items in it; x is the chest's place in its round.
    /// </summary>
    public void UpdateShow(string info, int x)
    {
        string[] strs = info.Split(',');
        content = strs.Length > 1 ? strs[1] : string.Empty;
        if (strs[0] == string.Empty)
        {
            wenhao.SetActive(true);
            ownername.text = string.Empty;
        }
        else
        {
            wenhao.SetActive(false);
            ownername.text = strs[0];
        }
    }
}
