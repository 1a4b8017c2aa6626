/*
 * Shows one node on a map. UpdateShow reads the node's status and ispiandiboss value and shows
 * either a pulsing light dot or a coloured question-mark label. A click either opens the node's
 * details through LianmengManager or shows a tip. The node's index is taken from the GameObject's
 * name unless it was already set.
 */
using UnityEngine;

public class YuanzhengNodeManager : MonoBehaviour
{
    public YuanzhengNode yuanzhengnode;
    public UILabel wenhao;
    public UISprite guangdian;
    public bool isup;
    public int index;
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
        // While the dot is visible, its alpha rises and falls at 1 per second, turning at 0.8 and
        // 0.1, so each half swing takes about 0.7 seconds. Only alpha changes, because the added
        // colour has zero red, green and blue. ShowGuangdian resets alpha to 1, so after a colour
        // change the pulse restarts from full.
        if (guangdian.gameObject.activeInHierarchy)
        {
            if (isup)
            {
                guangdian.color += new Color(0, 0, 0, 1) * Time.deltaTime;
                if (guangdian.color.a >= 0.8f)
                {
                    isup = false;
                }
            }
            else
            {
                guangdian.color -= new Color(0, 0, 0, 1) * Time.deltaTime;
                if (guangdian.color.a <= 0.1f)
                {
                    isup = true;
                }
            }
        }
    }

    public void Init()
    {
        // A non-zero index set in the Inspector is kept. Otherwise the name must parse as an
        // integer, or int.Parse throws during Awake.
        if (index == 0)
        {
            index = int.Parse(name);
        }
    }

    public void UpdateShow()
    {
        // ispiandiboss 2 picks red, 1 picks yellow, and any other value picks white. A status
        // other than "open" or "close" leaves both objects as they were.
        if(yuanzhengnode.status == "open")
        {
            wenhao.gameObject.SetActive(false);
            guangdian.gameObject.SetActive(true);
            if(yuanzhengnode.ispiandiboss == 2)
            {
                ShowGuangdian("red");
            }
            else if(yuanzhengnode.ispiandiboss == 1)
            {
                ShowGuangdian("yellow");
            }
            else
            {
                ShowGuangdian("white");
            }
        }
        else if (yuanzhengnode.status == "close")
        {
            wenhao.gameObject.SetActive(true);
            guangdian.gameObject.SetActive(false);
            if (yuanzhengnode.ispiandiboss == 2)
            {
                ShowWenhao("red");
            }
            else if (yuanzhengnode.ispiandiboss == 1)
            {
                ShowWenhao("yellow");
            }
            else
            {
                ShowWenhao("white");
            }
        }
    }

    public void ShowWenhao(string color)
    {
        wenhao.gameObject.SetActive(true);
        if(color == "red")
        {
            wenhao.color = Color.red;
        }
        else if(color == "white")
        {
            wenhao.color = Color.white;
        }
        else if(color == "yellow")
        {
            wenhao.color = Color.yellow;
        }
    }

    public void ShowGuangdian(string color)
    {
        guangdian.gameObject.SetActive(true);
        if (color == "red")
        {
            guangdian.color = Color.red;
        }
        else if (color == "white")
        {
            guangdian.color = Color.white;
        }
        else if (color == "yellow")
        {
            guangdian.color = Color.yellow;
        }
    }

    public void OnClick()
    {
        if (LianmengManager._instance.IsYuanzhengmapInterActive())
        {
            return;
        }
        // Any status other than "open" gets the tip, including values that UpdateShow ignores.
        if (yuanzhengnode.status == "open")
        {
            LianmengManager._instance.OpenYuanzhengGuanqiaDesc(yuanzhengnode);
        }
        else
        {
            AllSTipManager._intance.Add("只有攻克前置关卡才可攻打此关卡");
        }
    }
}
