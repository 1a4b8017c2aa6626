/*
 * A clickable map node: a click turns every node in TaofaManager's smapnodes white, then turns
 * this one red and records it as the chosen node.
 */
using UnityEngine;

public class ShangluoSmapNode : MonoBehaviour
{
    public int x;
    public int y;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        foreach (ShangluoSmapNode ssn in TaofaManager._instance.smapnodes)
        {
            ssn.ChangeColor("w");
        }
        ChangeColor("r");
        TaofaManager._instance.choosesmapnode = this;
    }

    public void ChangeColor(string c)
    {
        // Any value other than "r" gives white.
        if (c == "r")
        {
            GetComponent<UISprite>().color = Color.red;
        }
        else
        {
            GetComponent<UISprite>().color = Color.white;
        }
    }
}
