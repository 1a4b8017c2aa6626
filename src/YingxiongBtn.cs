using UnityEngine;

public class YingxiongBtn : MonoBehaviour
{
    public GameObject tip;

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
        // A dimmed button (alpha < 1) is locked; the object name is the tier number, e.g. "2"
        // unlocks at 2*5+5 = 15.
        if (GetComponent<UISprite>().alpha < 1)
        {
            int _targetlv = int.Parse(name) * 5 + 5;

            AllSTipManager._intance.Add("达到" + _targetlv + "级解锁");
            return;
        }

        YingxiongqichengManager._instance.UpdateShow(int.Parse(name));
    }

}
