/*
 * Fills one battle-choice entry from a comma-separated "name,description,colorKey" string and
 * sends the name to the game manager when clicked. The description label's height grows with text
 * length at six characters per 16-pixel row, so 13 characters give 3 rows and a height of 48.
 */
using UnityEngine;

public class ZhanyishijianzhandouchoosePref : MonoBehaviour
{
    public UILabel zhandouchoosename;
    public UILabel zhandouchoosedesc;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void UpdateShow(string s)
    {
        // The string needs at least three fields, or ss[2] throws.
        string[] ss = s.Split(new char[]{','});
        zhandouchoosename.text = ss[0];
        zhandouchoosedesc.text = ss[1];
        int size = ss[1].Length / 6;
        if (ss[1].Length % 6 > 0)
        {
            size += 1;
        }
        zhandouchoosedesc.height = size * 16;
        SGManager.ChangeColor(zhandouchoosename, ss[2], false);
    }

    public void OnClick()
    {
        SGGameManager._instance.SetAction2000("zhanyishijianzhandouchoose", this.zhandouchoosename.text);
    }
}
