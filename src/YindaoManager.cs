/*
 * Runs scripted multi-step sequences chosen by a name string. InitAyindao stores the name, resets
 * stepindex to 0 and shows the first highlight object or dialogue. After that, each step moves
 * forward in one of three ways: a guarded click handler, any left mouse press in Update, or
 * ShowDialogue running past the last line. Every handler checks both yindaoname and stepindex, so
 * a click that comes out of order does nothing. Dialogue text is copied from a group in
 * alldialogues into dialogues and paged by dialogueindex. Each sequence ends by calling
 * SGManager.CloseYindao and passing its own completion key to SGGameManager.SetAction2000.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YindaoManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check, so whichever instance woke most recently is the one
    /// reached through this field.
    /// </summary>
    public static YindaoManager _instance;
    public string yindaoname;
    /// <summary>
    /// Position in the current sequence. Handlers compare it with the step they expect before
    /// acting and then set the next value.
    /// </summary>
    public int stepindex;
    /// <summary>
    /// Starts at -1, so the first press in Update raises it to 0. Sequences that show dialogue set
    /// it to 0 themselves before calling ShowDialogue.
    /// </summary>
    public int dialogueindex = -1;
    public List<string> dialogues = new List<string>();

    public GameObject dialogueframe;
    public UILabel dialogueLabel;
    public GameObject btnframe;

    public GameObject zhandouresultbackbtn;
    public GameObject chuzhengbackbtn;

    public GameObject wujiangbtn;
    public GameObject jianghunbtn;
    public GameObject firstjianghunbtn;
    public GameObject jianghunequipbtn;

    public GameObject chuzhengbtn;
    public GameObject zhuxianbtn;
    public GameObject huangjinbtn;

    public GameObject selectpugongbtn;
    public GameObject selectbossposbtn;

    public GameObject qingbaobtn;
    public GameObject loockupqingbaobtn;
    public GameObject qingbaobackbtn;

    public GameObject zhandoumapmovebtn;

    public GameObject selectmoulue;
    public GameObject selectmubiao;
    public GameObject mouluediandesc1;
    public GameObject mouluediandesc2;
    public GameObject moulueduibi;
    public GameObject xingdongtiao1;
    public GameObject xingdongtiao2;
    public GameObject kezhiguanxi;

    public GameObject zhandoumapmove;

    /// <summary>
    /// Dialogue groups for the current sequence, rebuilt by InitAyindao. Group 0 is used when a
    /// sequence opens, or at step 2 of "战斗引导二". Group 1 is used only by "装备将魂引导" after its equip
    /// step. A group is copied into dialogues because ShowDialogue pages only that list.
    /// </summary>
    public List<List<string>> alldialogues = new List<List<string>>();

    private void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Every left press moves the dialogue on by one line before the step logic runs, whether
        // or not a dialogue is visible. When no sequence is waiting on dialogue, ShowDialogue's
        // end branch only hides dialogueframe.
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log(11);
            dialogueindex++;
            ShowDialogue();
            // For "战斗引导一", steps 3 to 5 advance on any press, each swapping one explanation object
            // for the next. Step 3 is entered only through Zhandouyindao1step2. The press at step
            // 5 shows btnframe again and ends the sequence.
            if (yindaoname == "战斗引导一")
            {
                if (stepindex == 3)
                {
                    stepindex = 4;
                    mouluediandesc1.SetActive(false);
                    mouluediandesc2.SetActive(true);
                }
                else if (stepindex == 4)
                {
                    stepindex = 5;
                    mouluediandesc2.SetActive(false);
                    moulueduibi.SetActive(true);
                }
                else if (stepindex == 5)
                {
                    stepindex = 6;
                    moulueduibi.SetActive(false);
                    btnframe.SetActive(true);

                    SGManager._instance.CloseYindao();
                    SGGameManager._instance.SetAction2000("zhandouyindao1over", string.Empty);
                }
            }
            else if (yindaoname == "战斗引导二")
            {
                // For "战斗引导二", two presses step through xingdongtiao1 and xingdongtiao2, and the
                // second press loads dialogue group 0. The next press shows its second line, and
                // the press after that runs past the end, so ShowDialogue finishes the sequence at
                // step 2.
                if (stepindex == 0)
                {
                    stepindex = 1;
                    xingdongtiao1.SetActive(false);
                    xingdongtiao2.SetActive(true);
                }
                else if (stepindex == 1)
                {
                    stepindex = 2;
                    xingdongtiao2.SetActive(false);
                    btnframe.SetActive(true);
                    dialogueframe.SetActive(true);

                    dialogues.Clear();
                    foreach (string dia in alldialogues[0])
                    {
                        dialogues.Add(dia);
                    }

                    dialogueindex = 0;
                    ShowDialogue();
                }
            }
        }
    }

    /// <summary>
    /// A name that matches no branch stores only the name and step 0, so no click handler or step
    /// branch will ever act on it. The "出征引导", "战斗引导一" and "地图引导一" branches leave dialogueindex
    /// unchanged.
    /// </summary>
    public void InitAyindao(string _name)
    {
        yindaoname = _name;
        stepindex = 0;

        // Group 0 is shown at once. When its single line is passed, ShowDialogue moves to step 1
        // and reveals zhandouresultbackbtn. Group 1 is held until OnClickjianghunEquipBtn.
        if (yindaoname == "装备将魂引导")
        {
            dialogueframe.SetActive(true);
            dialogueindex = 0;
            alldialogues.Clear();
            List<string> dialogue1 = new List<string>();
            dialogue1.Add("[ff0000]装备将魂[-]会大幅提升将领属性，每次战斗胜利后有机会获取，先尝试下[ff0000]装备将魂[-]吧");
            alldialogues.Add(dialogue1);

            List<string> dialogue2 = new List<string>();
            dialogue2.Add("每个[ff0000]将魂[-]都有极大潜力，需要[ff0000]强化[-]才能激发，其中强化[ff0000]一号位[-]将魂对战斗帮助最大");
            dialogue2.Add("每种类型的套装都有不同[ff0000]套装效果[-]，集齐[ff0000]二件套[-]和[ff0000]四件套[-]并装备后就会生效，尽力成套装备以应付即将遇到的强敌吧");
            alldialogues.Add(dialogue2);

            dialogues.Clear();
            foreach (string dia in alldialogues[0])
            {
                dialogues.Add(dia);
            }
            dialogueindex = 0;
            ShowDialogue();
        }
        else if (yindaoname == "出征引导")
        {
            chuzhengbtn.SetActive(true);
        }
        else if (yindaoname == "战斗引导一")
        {
            selectpugongbtn.SetActive(true);
            selectmoulue.SetActive(true);
        }
        else if(yindaoname == "战斗引导二")
        {
            // The dialogue is loaded but not shown here. btnframe stays hidden until the presses
            // handled in Update reach step 2.
            dialogueindex = 0;
            alldialogues.Clear();
            List<string> dialogue1 = new List<string>();
            dialogue1.Add("[ff0000]兵力[-]下降后，[ff0000]造成伤害[-]也会[ff0000]降低[-]");
            dialogue1.Add("敌军很多时使用[ff0000]群攻谋略[-]来压制敌人兵力是很好的战术");
            alldialogues.Add(dialogue1);

            xingdongtiao1.SetActive(true);
            btnframe.SetActive(false);
        }
        else if(yindaoname == "战斗引导三")
        {
            // One press passes its single line, after which ShowDialogue moves to step 1 and shows
            // qingbaobtn.
            dialogueframe.SetActive(true);
            dialogueindex = 0;
            alldialogues.Clear();
            List<string> dialogue1 = new List<string>();
            dialogue1.Add("知己知彼，百战不殆。面对陌生的敌人可以先查看[ff0000]敌军情报[-]，再制定战术");
            alldialogues.Add(dialogue1);

            dialogues.Clear();
            foreach (string dia in alldialogues[0])
            {
                dialogues.Add(dia);
            }
            dialogueindex = 0;
            ShowDialogue();
        }
        else if(yindaoname == "地图引导一")
        {
            zhandoumapmovebtn.SetActive(true);
            zhandoumapmove.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the line at dialogueindex. Once the index reaches the end of dialogues, it hides the
    /// frame and advances whichever sequence was waiting on that dialogue. Example: with two lines,
    /// indexes 0 and 1 show text and index 2 takes the else branch. That branch runs again on every
    /// later press, but each step check inside it fires only once because it moves stepindex on.
    /// </summary>
    public void ShowDialogue()
    {
        if (dialogueindex < dialogues.Count)
        {
            dialogueLabel.text = dialogues[dialogueindex];
        }
        else
        {
            dialogueframe.SetActive(false);
            if (yindaoname == "装备将魂引导")
            {
                if (stepindex == 0)
                {
                    stepindex = 1;
                    zhandouresultbackbtn.SetActive(true);
                }
                else if (stepindex == 7)
                {
                    stepindex = 8;
                    SGManager._instance.CloseYindao();
                    SGGameManager._instance.SetAction2000("equipjianghunyindaoover", string.Empty);
                }
            }
            else if (yindaoname == "战斗引导二")
            {
                if (stepindex == 2)
                {
                    stepindex = 3;
                    btnframe.SetActive(true);
                    
                    SGManager._instance.CloseYindao();
                    SGGameManager._instance.SetAction2000("zhandouyindao2over", string.Empty);
                }
            }
            else if(yindaoname == "战斗引导三")
            {
                if (stepindex == 0)
                {
                    stepindex = 1;
                    qingbaobtn.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Each click handler below acts only when the name and step match its place in the chain. It
    /// hides its own highlight, performs the real UI action on the relevant manager, shows the next
    /// highlight and advances stepindex. For "装备将魂引导" these handlers carry steps 1 to 6.
    /// </summary>
    public void OnClickZhandouResultBackBtn()
    {
        if (yindaoname == "装备将魂引导" && stepindex == 1)
        {
            zhandouresultbackbtn.SetActive(false);
            ZhandouResultManager._instance.Fanhui();
            chuzhengbackbtn.SetActive(true);
            stepindex = 2;
        }
    }

    public void OnClickChuzhengBackBtn()
    {
        if (yindaoname == "装备将魂引导" && stepindex == 2)
        {
            chuzhengbackbtn.SetActive(false);
            SGGameManager._instance.Fanhui();
            SGGameManager._instance.Fanhui();
            SGGameManager._instance.Fanhui();

            wujiangbtn.SetActive(true);
            stepindex = 3;
        }
    }

    public void OnClickWujiangBtn()
    {
        if (yindaoname == "装备将魂引导" && stepindex == 3)
        {
            wujiangbtn.SetActive(false);
            SGGameManager._instance.MyWujiangs();
            jianghunbtn.SetActive(true);
            stepindex = 4;
        }
    }
    public void OnClickJianghunBtn()
    {
        if (yindaoname == "装备将魂引导" && stepindex == 4)
        {
            jianghunbtn.SetActive(false);
            MyWujiangsManager._instance.OnClickJianghun();
            firstjianghunbtn.SetActive(true);
            stepindex = 5;
        }
    }
    public void OnClickFirstJianghunBtn()
    {
        if (yindaoname == "装备将魂引导" && stepindex == 5)
        {
            firstjianghunbtn.SetActive(false);
            // Uses the first child of jianghungrid, so the grid must already hold at least one
            // entry by this step; if it is empty, GetChild(0) throws.
            MyWujiangsManager._instance.jianghungrid.transform.GetChild(0).GetComponent<JianghunEquipPref>().OnClick();
            jianghunequipbtn.SetActive(true);
            stepindex = 6;
        }
    }

    public void OnClickjianghunEquipBtn()
    {
        if (yindaoname == "装备将魂引导" && stepindex == 6)
        {
            jianghunequipbtn.SetActive(false);
            JianghunInfoManager._instance.EquipOrXiexia();
            dialogueframe.SetActive(true);
            dialogues.Clear();
            foreach (string dia in alldialogues[1])
            {
                Debug.Log(dia);
                dialogues.Add(dia);
            }
            dialogueindex = 0;
            ShowDialogue();
            stepindex = 7;
        }
    }

    /// <summary>
    /// The "出征引导" chain uses three guarded clicks for steps 0 to 3; the last click also ends the
    /// sequence.
    /// </summary>
    public void OnClickChuzhengBtn()
    {
        if (yindaoname == "出征引导" && stepindex == 0)
        {
            chuzhengbtn.SetActive(false);
            SGGameManager._instance.Chuzheng();
            zhuxianbtn.SetActive(true);
            stepindex = 1;
        }
    }

    public void OnClickZhuxianBtn()
    {
        if (yindaoname == "出征引导" && stepindex == 1)
        {
            zhuxianbtn.SetActive(false);
            SGGameManager._instance.Zhuxian();
            huangjinbtn.SetActive(true);
            stepindex = 2;
        }
    }

    public void OnClickHuangjinBtn()
    {
        if (yindaoname == "出征引导" && stepindex == 2)
        {
            huangjinbtn.SetActive(false);
            SGGameManager._instance.Huangjin();
            stepindex = 3;
            SGManager._instance.CloseYindao();
            SGGameManager._instance.SetAction2000("chuzhengyindaoover", string.Empty);
        }
    }

    /// <summary>
    /// The "战斗引导一" chain: this click takes step 0 to 1, the boss-position click takes 1 to 2, then
    /// Zhandouyindao1step2 and the presses in Update do the rest.
    /// </summary>
    public void OnClickPugongBtn()
    {
        if (yindaoname == "战斗引导一" && stepindex == 0)
        {
            selectpugongbtn.SetActive(false);
            selectmoulue.SetActive(false);
            stepindex = 1;

            selectmubiao.SetActive(true);
            selectbossposbtn.SetActive(true);
        }
    }

    public void OnClickSelectBossPosBtn()
    {
        if (yindaoname == "战斗引导一" && stepindex == 1)
        {
            selectmubiao.SetActive(false);
            selectbossposbtn.SetActive(false);
            btnframe.SetActive(false);
            // Relies on a unit being found at position code 6 when this step runs.
            ZhandouManager._instance.GetZDWJMByPoscode(6).OnClickPerson();
            stepindex = 2;
        }
    }

    /// <summary>
    /// Unlike the click handlers, this checks neither name nor step, so it sets step 3 from any
    /// state. In the "战斗引导一" chain it links step 2 to the press-driven steps 3 to 5.
    /// </summary>
    public void Zhandouyindao1step2()
    {
        stepindex = 3;
        mouluediandesc1.SetActive(true);
    }

    /// <summary>
    /// The "战斗引导三" chain: after its dialogue reaches step 1, three guarded clicks take it to step
    /// 4, and the last click also ends the sequence.
    /// </summary>
    public void OnClickQingbaoBtn()
    {
        if (yindaoname == "战斗引导三" && stepindex == 1)
        {
            qingbaobtn.SetActive(false);
            stepindex = 2;
            ZhandouManager._instance.EnemyInfo();
            loockupqingbaobtn.SetActive(true);
        }
    }

    public void OnClickLoockUpQingbaoBtn()
    {
        if (yindaoname == "战斗引导三" && stepindex == 2)
        {
            loockupqingbaobtn.SetActive(false);
            stepindex = 3;
            ZhandouManager._instance.GetZDWJMByPoscode(6).LookUpQingbao();
            qingbaobackbtn.SetActive(true);
        }
    }

    public void OnClickQingbaoBackBtn()
    {
        if (yindaoname == "战斗引导三" && stepindex == 3)
        {
            qingbaobackbtn.SetActive(false);
            stepindex = 4;
            EnemyInfoDescManager._instance.Back();

            SGManager._instance.CloseYindao();
            SGGameManager._instance.SetAction2000("zhandouyindao3over", string.Empty);
        }
    }

    /// <summary>
    /// Looks for the node with the same x as zhujue and a y one lower. For example, zhujue at (3,
    /// 5) selects the node at (3, 4). Only the first match is clicked, and the sequence closes even
    /// if no node matches.
    /// </summary>
    public void OnClickZhandouMapMoveBtn()
    {
        if (yindaoname == "地图引导一" && stepindex == 0)
        {
            zhandoumapmovebtn.SetActive(false);
            zhandoumapmove.SetActive(false);
            stepindex = 1;
            foreach (MapNodePref node in ZhandouMapManager._instance.nodelist)
            {
                if (node.node.x == SGManager._instance.currentMap.zhujue.x && node.node.y == SGManager._instance.currentMap.zhujue.y - 1f)
                {
                    node.OnClick();

                    break;
                }
            }

            SGManager._instance.CloseYindao();
            SGGameManager._instance.SetAction2000("mapyindao1over", string.Empty);
        }
    }

}
