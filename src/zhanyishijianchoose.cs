/*
 * Handles one battle-event choice button built from a "type,label" string. "back" closes the event
 * and returns to the game view. A six-character type starting with 'N' starts a fight whose
 * team-size limit comes from its last character. Any other type is sent to the server as the
 * chosen option.
 */
using UnityEngine;

public class zhanyishijianchoose : MonoBehaviour {
    public UILabel showl;
    public string clicktype;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void UpdateShow(string s)
    {
        // The string needs a comma, or ss[1] throws.
        string[] ss = s.Split(new char[]{','});
        showl.text = ss[1];
        clicktype = ss[0];
    }

    public void OnClick()
    {
        if(clicktype == "back")
        {
			SGManager._instance.zhandou.SetActive(false);
            ZhanyishijianManager._instance.bg.SetActive(false);
            SGManager._instance.sggame.SetActive(true);
        }
        else
        {
            bool isShanshe = false;
            // clicktype must be non-empty, or [0] throws. Only six-character codes beginning with
            // 'N' count as fight branches.
            if (clicktype[0] == 'N' && clicktype.Length == 6)
            {
                isShanshe = true;
            }

            if (isShanshe)
            {
                // The code is stored on the dialog manager before the fight starts.
                ZhanyishijianManager._instance.clicktype = clicktype;
                // The sixth character sets chuzhanmaxnum: '1' gives 5, '2' gives 3, '3' and '4'
                // give 1. Any other character keeps the previous limit.
                if(clicktype[5] == '1')
                {
                    SGManager._instance.chuzhanmaxnum = 5;
                }
                else if (clicktype[5] == '2')
                {
                    SGManager._instance.chuzhanmaxnum = 3;
                }
                else if (clicktype[5] == '3')
                {
                    SGManager._instance.chuzhanmaxnum = 1;
                }
                else if (clicktype[5] == '4')
                {
                    SGManager._instance.chuzhanmaxnum = 1;
                }
                // zhandoutype is changed before Zhanyishijianchuzhan is called, so later code sees
                // the event-fight mode.
                SGManager._instance.zhandoutype = "zhanyishijianfight";
                SGManager._instance.Zhanyishijianchuzhan();

				Debug.Log(SGManager._instance.chuzhanmaxnum);
            }
            else
            {
                SGGameManager._instance.SetAction2000("zhanyishijianchoose", clicktype);
            }
            
        }
    }
}
