/*
 * A list item for one gem layout. It shows each slot's gem type, or 无 when the id finds no gem,
 * plus the layout name or 无 when it is empty; a click opens the layout screen on this layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class JianghunyePref : MonoBehaviour
{

    public Jianghunye jhy;
    public UILabel jhyname;
    public List<UILabel> jhtyps = new List<UILabel>();
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateShow(Jianghunye jianghunye)
    {
        jhy = jianghunye;
        // Reads jianghunids by the same index, so jhtyps must hold no more than its six entries.
        for (int i = 0; i < jhtyps.Count; )
        {
            Debug.Log(jhy.jianghunids[i]);
            Jianghun jh = SGManager._instance.GetJianghunById(jhy.jianghunids[i]);
            if (jh != null)
            {
                jhtyps[i].text = jh.type;
            }
            else
            {
                jhtyps[i].text = "无";
            }
            i++;
        }

        if (jianghunye.name == string.Empty)
        {
            jhyname.text = "无";
        }
        else
        {
            jhyname.text = jianghunye.name;
        }
        
    }

    public void OnClick()
    {
        JianghunyeManager._instance.jianghunyeinter.SetActive(true);
        JianghunyeManager._instance.UpdateShow(jhy); 
    }
}
