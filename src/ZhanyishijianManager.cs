/*
 * Drives the battle-event dialog. InitZhandoushijian shows the background and event panel, then
 * UpdateShow sets the dialog text and rebuilds the choice buttons from a ZhanyishijianDia. Each
 * button is a zhanyishijianchoose fed one "type,label" string. The clicktype field holds the last
 * six-character branch choice, which zhanyishijianchoose writes before starting a fight. While the
 * dialog has no choice buttons, any mouse release closes it.
 */
using UnityEngine;

public class ZhanyishijianManager : MonoBehaviour {
    public static ZhanyishijianManager _instance;
    public GameObject bg;
    public GameObject zhandoushiijan;
    public UILabel dia;
    public GameObject choosegrid;
    public GameObject choosepref;

    public string clicktype = string.Empty;
	// Use this for initialization
    void Awake()
    {
        _instance = this;
    }

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Closing on click applies only while the grid is empty. Whenever choices exist, the
        // player has to pick one.
        if (Input.GetMouseButtonUp(0) && choosegrid.transform.childCount == 0 && bg.activeInHierarchy)
        {
			SGManager._instance.zhandou.SetActive(false);
            bg.SetActive(false);
        }
	}

    public void UpdateShow(ZhanyishijianDia d)
    {
        string temp = d.showl.Replace("[A8A8A8]", string.Empty).Replace("[0000FF]", string.Empty).Replace("[D9D919]", string.Empty)
            .Replace("[CD7F32]", string.Empty).Replace("[00FF00]", string.Empty).Replace("[FF0000]", string.Empty).Replace("[-]", string.Empty);
        Debug.Log(temp);

        
        int size = temp.Length / 11;
        if(temp.Length % 11 > 0)
        {
            size += 1;
        }
        

        dia.text = d.showl;
        // Children are destroyed from last to first, so removing one never shifts the indexes
        // still to be visited.
        for (int i = choosegrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(choosegrid.transform.GetChild(i).gameObject);
        }

        foreach(string s in d.chooses)
        {
            GameObject go = NGUITools.AddChild(choosegrid, choosepref);
            go.GetComponent<zhanyishijianchoose>().UpdateShow(s);
        }

        // An event with no choices still gets one "back" button, which zhanyishijianchoose handles
        // by closing the dialog.
        if(d.chooses.Count == 0)
        {
            GameObject go2 = NGUITools.AddChild(choosegrid, choosepref);
            go2.GetComponent<zhanyishijianchoose>().UpdateShow("back,返回");
        }

        // This tells the NGUI grid to lay out the new children on its next update.
        choosegrid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void OpenZhandoushijian()
    {
        bg.SetActive(true);
        zhandoushiijan.SetActive(true);
    }

    public void InitZhandoushijian(ZhanyishijianDia d)
    {
        OpenZhandoushijian();
        UpdateShow(d);
    }
}
