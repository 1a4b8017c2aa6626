/*
 * Drives one combatant's on-screen unit in a turn-based battle. Each frame, Update cycles idle or
 * melee sprite frames, moves the unit toward a target and back, drains queued hp and skill tips,
 * and eases the hp and at bars toward their target values. ParseZDAction takes a ZhandouAction
 * from ZhandouManager and splits its payload on '|', '+' or '.'. It then either starts a charge
 * through HitAnim or applies the results at once through UpdateHp and NoAnimparse. A charge moves
 * through ishiting, ishitover and a return leg; HitOver applies the action's results, and the
 * acting unit's return clears ZhandouManager.isParsing. State is shared through the ZhandouManager
 * singleton and through zdwj, whose hpnow, status and buffs this class writes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZhandouWujiangManager : MonoBehaviour
{
    public GameObject person;
    public GameObject atnode;
    public GameObject pos;
    public Image wjimage;
    /// <summary>
    /// Point that atnode slides toward in Update while istongbubuffatnod is set.
    /// </summary>
    public Vector3 buffpos;

    public UILabel wujiangnameLabel;
    public UISlider hpSlider;
    public UISlider hpmaxSlider;

    /// <summary>
    /// Battle data behind this view. DeHpAnim and AddHpAnim change its hpnow, Dead and Fuhuo change
    /// its status, and UpdateBuffs appends to its buffs. Every sprite path is built from its name
    /// or icon.
    /// </summary>
    public ZhandouWujiang zdwj;

    public UISprite sprite;
    public UISprite sprite2;

    public UISlider atbar;
    /// <summary>
    /// Target value for atbar. Update moves the bar toward it over several frames instead of
    /// setting it directly.
    /// </summary>
    public float atvalue;
    public GameObject hpbarg;
    public GameObject energyg;

    public GameObject buffpref;
    public UISprite man;

    public UISprite probg;

    public GameObject allui;
    /// <summary>
    /// Set once the unit comes within 0.1 of its target during a charge. While it is set, the unit
    /// stops advancing but keeps cycling melee frames until the swing ends.
    /// </summary>
    public bool ishitdaole;

    /// <summary>
    /// 1-based melee frame shown on wjimage. It advances each time atkTime reaches 1 and is reset
    /// to 1 when the swing ends.
    /// </summary>
    public int atkindex = 1;
    public float atkTime = 0f;

    /// <summary>
    /// Seconds after a charge starts during which the name label is tinted red. ParseZDAction sets
    /// it to 0 (no tint) or 0.3.
    /// </summary>
    private float redtime = 0.02f;

    /// <summary>
    /// This component's own teamcode, separate from zdwj.teamcode. In pve-type modes the sprite-set
    /// choice compares it with 10, and so does the hpmaxSlider refresh in DeHpAnim.
    /// </summary>
    public int teamcode;
    /// <summary>
    /// Slot number used in payloads and in GetZDWJMByPoscode lookups. Slot 6 also copies its hp and
    /// at bars to the manager's boss sliders, except in pveboss and pveyuanzheng modes.
    /// </summary>
    public int poscode;

    public bool istongbubuffatnod;

    public int hpnowmax;
    public int hp;
    public int hpnow;

    public int shuaxinindex;

    /// <summary>
    /// Number of melee frames in one swing; Start overwrites it per unit name.
    /// </summary>
    public int atkcount = 4;

    public float tongbuspd = 1f;

    public UISprite selectarrow;

    /// <summary>
    /// Upper and lower limits of the select arrow's bobbing, set in Start to 0.025 above and below
    /// the arrow's starting position.
    /// </summary>
    public Vector3 tpos;
    public Vector3 dpos;

    public GameObject currentwjpos;

    public float hitspd;

    /// <summary>
    /// Time since the current charge began. It is compared with redtime and reset to 0 when the
    /// unit is back at oldpos.
    /// </summary>
    public float cTimer;

    /// <summary>
    /// Position the unit returns to after a charge. Init and HitAnim capture it from the current
    /// transform.
    /// </summary>
    public Vector3 oldpos;
    public Vector3 targetpos;

    /// <summary>
    /// ishiting stays true from HitAnim until the unit is back at oldpos. ishitover marks the
    /// return leg and is set by HitOver.
    /// </summary>
    public bool ishiting;
    public bool ishitover;

    public GameObject target;


    public GameObject pref;
    public GameObject skillpref;

    public bool isSelect;

    public bool isActioning;

    /// <summary>
    /// Buff icon objects created by UpdateBuffs. They belong to this unit and are destroyed by the
    /// next UpdateBuffs or by Dead.
    /// </summary>
    public List<GameObject> bufflist = new List<GameObject>();

    public int index;

    /// <summary>
    /// Uniform scale for the boss units chosen in Start. It is applied again after each sprite swap
    /// and SetNativeSize.
    /// </summary>
    public float bossdaxiao = 1f;

    public UISprite energy1;
    public UISprite energy2;
    public UISprite energy3;

    public UILabel pro;

    /// <summary>
    /// Phase of the idle cycle, in [0,1). It grows by manindexspd per second, so 0.5 gives a
    /// two-second cycle and 1 (while isActioning) gives a one-second cycle.
    /// </summary>
    public float manTimer = 0;
    public int manindex = 1;
    public float manindexspd = 0.5f;
    /// <summary>
    /// Number of idle frames (3 to 6), set in Start. Update divides each cycle into this many equal
    /// bands.
    /// </summary>
    public int mancount = 3;

    public float zonghitspd = 0.5f;

    public UISprite clickIcon;
    public bool isbofang;

    public UISprite actionIcon;
    public bool isactioniconup;

    /// <summary>
    /// Direction flag for the select arrow's bobbing.
    /// </summary>
    public bool arrowisup;

    /// <summary>
    /// Set in Start for the listed boss names. It turns on bossdaxiao scaling and the larger
    /// collider.
    /// </summary>
    public bool isshangguboss;

    /// <summary>
    /// Fraction hpnow/hp that hpSlider moves toward. DeHpAnim clamps it at 0; AddHpAnim caps the hp
    /// behind it at hpmaxnow.
    /// </summary>
    public float hpvalue;
    public float hpvaluebuffer;
    public float truehpvalue;
    public bool isuse;

    /// <summary>
    /// Distance from oldpos to the target, measured in HitAnim. The melee frame choice during the
    /// approach scales with it.
    /// </summary>
    public float hitdis;
    /// <summary>
    /// Speed of the charge and return, in units per second before the zonghitspd factor. Callers
    /// set it to 4 just before HitAnim, which then multiplies it by hitdis * 1.2.
    /// </summary>
    public float hitspd1 = 1.5f;

    /// <summary>
    /// Action last passed to ParseZDAction. UpdateHp reads its payload and returns at once when it
    /// is null.
    /// </summary>
    public ZhandouAction zaction;

  
    // Use this for initialization
    void Start()
    {
        // Start reads zdwj, selectarrow, the sprites and wjimage, so they must be assigned before
        // the first frame.
        sprite.alpha = 0;
        sprite2.alpha = 0;

        // The arrow bobs 0.025 units above and below where it sits at start.
        tpos = selectarrow.transform.position + new Vector3(0, 0.025f);
        dpos = selectarrow.transform.position - new Vector3(0, 0.025f);
        // Sp units are keyed by their name, all others by their icon. The same choice builds every
        // sprite path in this class.
        string xmlname = zdwj.IsSp() ? zdwj.name : zdwj.GetIcon();

        // Sets the melee frame count from the name lists; any name not listed gets 6.
        if (xmlname == "关羽" || xmlname == "张飞")
        {
            atkcount = 4;
        }
       else if (xmlname == "刘备" || xmlname == "刘备" )
        {
            atkcount = 5;
        }
        else if (xmlname == "庞统" || xmlname == "孙坚" || xmlname == "张宝" || xmlname == "陈到")
        {
            atkcount = 7;
        }
        else if (xmlname == "女娲" || xmlname == "朱雀" || xmlname == "盘古" || xmlname == "祝融" || xmlname == "于禁"
          || xmlname == "徐庶" || xmlname == "典韦" || xmlname == "张燕" || xmlname == "华佗"|| xmlname == "袁绍" || xmlname == "黄巾策士")
        {
            atkcount = 8;
        }
        else if (xmlname == "蚩尤")
        {
            atkcount = 9;
        }
        else if (xmlname == "青龙" || xmlname == "荀彧")
        {
            atkcount = 10;
        }
        else if (xmlname == "玄武")
        {
            atkcount = 11;
        }
        else if (xmlname == "白虎")
        {
            atkcount = 14;
        }
        else
        {
            atkcount = 6;
        }

        // Sets the idle frame count (4, 6, 5 or the default 3) that the bands in Update use.
        if (xmlname == "")
        {
            mancount = 5;
        }
        else if (xmlname == "蚩尤" || xmlname == "祝融" || xmlname == "玄武" || xmlname == "女娲" || xmlname == "于禁")
        {
            mancount = 4;
        }
        else if (xmlname == "朱雀" )
        {
            mancount = 6;
        }
        else
        {
            mancount = 3;
        }


        // The listed boss names get an upright image, scale bossdaxiao (1.5, or 0.9 or 0.7 for the
        // named subsets) and a 160 by 160 collider. For example, bossdaxiao 0.7 draws wjimage at
        // 70% of its native size.
        if (xmlname == "青龙" || xmlname == "白虎" || xmlname == "朱雀" || xmlname == "玄武" || xmlname == "祝融" || xmlname == "女娲" || xmlname == "蚩尤" || xmlname == "盘古")
        {
            wjimage.rectTransform.rotation = Quaternion.Euler(0f, 0f, 0f);
            isshangguboss = true;

            if (isshangguboss)
            {
                bossdaxiao = 1.5f;
                if (xmlname == "青龙" || xmlname == "白虎" || xmlname == "朱雀")
                {
                    bossdaxiao = 0.9f;
                }
                else if (xmlname == "玄武")
                {
                    bossdaxiao = 0.7f;
                }
                wjimage.rectTransform.localScale = new Vector3(bossdaxiao, bossdaxiao, bossdaxiao);
                GetComponent<BoxCollider>().size = new Vector3(160, 160, 0);
            }
        }
    }


    void Update()
    {
        // Click ripple: alpha falls at 2 per second, so it lasts about half a second, and the icon
        // grows one pixel per frame. When alpha reaches 0 the size returns to 40 and the flag
        // clears.
        if (isbofang)
        {
            if (clickIcon.alpha > 0)
            {
                clickIcon.alpha -= Time.deltaTime * 2f;
                clickIcon.width++;
                clickIcon.height++;
            }
            else
            {
                clickIcon.width = 40;
                clickIcon.height = 40;
                isbofang = false;
            }
        }


        // Picks the idle frame from manTimer's band. With mancount 4 and manTimer 0.6, the value
        // falls in [0.5, 0.75) and frame 3 is shown. On the frame that manTimer reaches 1 it is
        // reset to 0, and manindex keeps its last value until the next frame.
        manTimer += Time.deltaTime * manindexspd;
        if (mancount == 4)
        {
            if (manTimer < 1f / 4)
            {
                manindex = 1;
            }
            else if (manTimer < 1f / 2)
            {
                manindex = 2;

            }
            else if (manTimer < 1f / 4 * 3)
            {
                manindex = 3;

            }
            else if (manTimer < 1f)
            {
                manindex = 4;

            }
            else
            {
                manTimer = 0;
            }
        }
        else if (mancount == 3)
        {
            if (manTimer < 0.33f)
            {
                manindex = 1;
            }
            else if (manTimer < 0.66f)
            {
                manindex = 2;

            }
            else if (manTimer < 1f)
            {
                manindex = 3;

            }
            else
            {
                manTimer = 0;
            }
        }
        else if (mancount == 5)
        {
            if (manTimer < 1f / 5)
            {
                manindex = 1;
            }
            else if (manTimer < 2f / 5)
            {
                manindex = 2;

            }
            else if (manTimer < 3f / 5)
            {
                manindex = 3;

            }
            else if (manTimer < 4f / 5)
            {
                manindex = 4;

            }
            else if (manTimer < 1f)
            {
                manindex = 5;

            }
            else
            {
                manTimer = 0;
            }
        }
        else if (mancount == 6)
        {
            if (manTimer < 0.16f)
            {
                manindex = 1;
            }
            else if (manTimer < 0.33f)
            {
                manindex = 2;
            }
            else if (manTimer < 0.5f)
            {
                manindex = 3;
            }
            else if (manTimer < 0.66f)
            {
                manindex = 4;
            }
            else if (manTimer < 0.83f)
            {
                manindex = 5;
            }
            else if (manTimer < 1f)
            {
                manindex = 6;
            }
            else
            {
                manTimer = 0;
            }
        }
        // Moves atnode toward buffpos. If atnode is already to the right of buffpos it jumps back
        // to the manager's atzero point instead of moving.
        if (istongbubuffatnod && atnode != null && atnode.activeInHierarchy)
        {
            if ((atnode.transform.position - buffpos).magnitude > 0.1f)
            {
                if (atnode.transform.position.x > buffpos.x)
                {
                    atnode.transform.position = ZhandouManager._instance.atzero.transform.position;
                }
                else
                {
                    Vector3 dirv3 = (buffpos - atnode.transform.position).normalized;
                    // Speed is 2 * spd / 100 units per second, with spd raised to at least 50, so
                    // the minimum is 1 unit per second. For example, spd 120 gives 2.4 units per
                    // second.
                    int spd2 = zdwj.spd;
                    if (spd2 < 50)
                    {
                        spd2 = 50;
                    }
                    atnode.transform.position += dirv3 * Time.deltaTime * 2f * spd2 / 100f;
                }
            }
            else
            {
                // Within 0.1 units, the node snaps exactly onto buffpos.
                atnode.transform.position = buffpos;
            }
        }

        // The position marker spins one degree per frame about -z while it is visible.
        if (currentwjpos.activeInHierarchy)
        {
            currentwjpos.transform.Rotate(Vector3.back);
        }
        // The marker is shown only for the manager's current unit; the isActioning branch below
        // can switch it on again in the same frame.
        if (ZhandouManager._instance != null)
        {
            if (ZhandouManager._instance.nwj == this)
            {
                currentwjpos.SetActive(true);
            }
            else
            {
                currentwjpos.SetActive(false);
            }
        }

        // While acting, the idle animation runs at full speed and actionIcon pulses its alpha
        // between 0.5 and 1 at 1 per second.
        if (isActioning)
        {
            currentwjpos.SetActive(true);
            manindexspd = 1f;

            if (isactioniconup)
            {
                if (actionIcon.alpha < 1)
                {
                    actionIcon.alpha += Time.deltaTime * 1f;
                }
                else
                {
                    isactioniconup = false;
                }
            }
            else
            {
                if (actionIcon.alpha > 0.5f)
                {
                    actionIcon.alpha -= Time.deltaTime * 1f;
                }
                else
                {
                    isactioniconup = true;
                }
            }
        }
        else
        {
            // When this unit is neither acting nor the current unit, the marker and action icon
            // are hidden and the idle animation returns to half speed.
            if (ZhandouManager._instance.nwj != this)
            {
                currentwjpos.SetActive(false);
                actionIcon.alpha = 0;

                manindexspd = 0.5f;
            }
        }


        // The arrow bobs only while the unit is selectable, its name is visible and the arrow is
        // active. It rises at 0.1 units per second and falls at 0.2.
        if (isSelect && wujiangnameLabel.alpha > 0 && selectarrow.gameObject.activeInHierarchy)
        {
            if (arrowisup)
            {
                if (tpos.y > selectarrow.transform.position.y)
                {
                    selectarrow.gameObject.transform.position += Vector3.up * Time.deltaTime * 0.1f;
                }
                else
                {
                    arrowisup = false;
                }
            }
            else
            {
                if (dpos.y < selectarrow.transform.position.y)
                {
                    selectarrow.gameObject.transform.position += Vector3.down * Time.deltaTime * 0.2f;
                }
                else
                {
                    arrowisup = true;
                }
            }
        }

        hptipTimer += Time.deltaTime;
        // One skill tip is spawned per frame with no throttle, just below the unit, and removed
        // from the queue.
        if (skilltiplist.Count > 0)
        {
            GameObject txtpref = NGUITools.AddChild(this.gameObject, skillpref);
            txtpref.transform.position = this.gameObject.transform.position - new Vector3(0f, 0.01f, 0f);
            txtpref.GetComponent<SkilltipPref>().PlayAnim(skilltiplist[0], "w");
            skilltiplist.Remove(skilltiplist[0]);
        }

        // Hp tips are throttled to one every 0.2 seconds. hptipTimer starts at 1, so the first tip
        // shows at once. Each entry is split on ','.
        if (hptiplist.Count > 0 && hptipTimer >= 0.2f)
        {
            hptipTimer = 0f;
            GameObject txtpref2 = NGUITools.AddChild(this.gameObject, pref);
            txtpref2.transform.position = this.gameObject.transform.position + new Vector3(0.08f, 0.08f, 0f);


            string[] hpstr = hptiplist[0].Split(',');
            // Two fields, "amount,code". Code "g" heals through AddHpAnim. Any other code,
            // including "c" and the empty code that "amount," produces, subtracts through DeHpAnim
            // and plays a hit sound if no sound is playing, choosing by whether the amount is at
            // most 10.
            if (hpstr.Length == 2)
            {
                txtpref2.GetComponent<ZhandouHpTipPref>().PlayAnim(hpstr[0], hpstr[1]);

                if (hpstr[1] == "g")
                {
                    AddHpAnim(int.Parse(hpstr[0]));
                }
                else
                {
                    DeHpAnim(int.Parse(hpstr[0]));
                    if ( SoundManager._instance.soundPlay.isPlaying==false)
                    {
                        if (int.Parse(hpstr[0]) <= 10)
                        {
                            SoundManager._instance.PlaySound("格挡");
                        }
                        else
                        {
                            SoundManager._instance.PlaySound("重砍后半");
                        }
                    }
                }


            }
            else if (hpstr.Length == 3)
            {
                // Three fields come from the colored tips UpdateHp queues, such as "text,g,". They
                // are displayed only and do not change hp.
                txtpref2.GetComponent<ZhandouHpTipPref>().PlayAnim(hpstr[0], hpstr[1]);
            }
            else if (hpstr.Length == 1)
            {
                // A single field is a plain damage amount: it is shown in the "w" style and
                // subtracted. int.Parse throws if the text is not an integer.
                txtpref2.GetComponent<ZhandouHpTipPref>().PlayAnim(hptiplist[0], "w");
                Debug.Log(hptiplist[0]);
                DeHpAnim(int.Parse(hptiplist[0]));

                if (SoundManager._instance.soundPlay.isPlaying == false)
                {
                    if (int.Parse(hpstr[0]) <= 10)
                    {
                        SoundManager._instance.PlaySound("格挡");
                    }
                    else
                    {
                        SoundManager._instance.PlaySound("轻砍后半");
                    }
                }
            }

            hptiplist.Remove(hptiplist[0]);
        }

        // Charge state machine. The outbound leg runs until HitOver sets ishitover, and the return
        // leg runs until the unit is back at oldpos.
        if (ishiting)
        {
            cTimer += Time.deltaTime;


            // Tint: for cTimer < redtime, the label's green and blue each drop by 0.9 * deltaTime
            // per frame, with red kept at 1. With redtime 0.3 at 60 fps, that is about 18 frames
            // and a drop of about 0.27.
            if (cTimer < redtime)
            {
                wujiangnameLabel.color = new Color(
                  1,
                  wujiangnameLabel.color.g - Time.deltaTime * 0.9f,
                  wujiangnameLabel.color.b - Time.deltaTime * 0.9f
                  );
            }
            else
            {
                if (!ishitover)
                {

                    // dis is how far the unit has travelled from oldpos toward the target: hitdis
                    // minus the remaining distance.
                    float dis = hitdis * 4f / 4f - (target.transform.position - this.transform.position).magnitude;
                    if (dis > 0)
                    {
                        // The melee frame is chosen from progress over half of hitdis. With
                        // atkcount 6, hitdis 1 and dis 0.25, xxx = 0.25 * 7 / 0.5 = 3.5, so frame
                        // 4 is used. The result is clamped to the range 1..atkcount.
                        float xxx = dis * (atkcount + 1) / (this.hitdis / 2);
                        int atkedIndex = (int)xxx + 1;
                        if (atkedIndex < 1)
                        {
                            atkedIndex = 1;
                        }
                        if (atkedIndex > atkcount)
                        {
                            atkedIndex = atkcount;
                        }
                        // Chooses between two frame sets for the man sprite: the index plus 12
                        // (frame 4 becomes "_melee_16") or the zero-padded index ("_melee_04").
                        // Team 1 always uses the plus-12 set. Other teams use it in pve-type modes
                        // only when this component's teamcode is below 10.
                        if (zdwj.teamcode == 1)
                        {
                            man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_" + (atkedIndex + 12);
                        }
                        else
                        {
                            if (ZhandouManager._instance.zhandoutype == "pve"
                                || ZhandouManager._instance.zhandoutype == "tve"
                                || ZhandouManager._instance.zhandoutype == "xieli"
                                 || ZhandouManager._instance.zhandoutype == "pveboss"
                                 || ZhandouManager._instance.zhandoutype == "pvebagua"
                                 || ZhandouManager._instance.zhandoutype == "pveyuanzheng"
                                 || ZhandouManager._instance.zhandoutype == "pvezhanyi")
                            {
                                if (teamcode >= 10)
                                {
                                    man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_0" + atkedIndex;
                                }
                                else
                                {
                                    man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_" + (atkedIndex + 12);
                                }
                            }
                            else
                            {
                                man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_0" + atkedIndex;
                            }

                        }

                        // In pvp when the manager's own teamcode is 2, the choice above is
                        // replaced: zdwj team 1 gets the zero-padded set and every other team gets
                        // the plus-12 set.
                        if (ZhandouManager._instance.zhandoutype == "pvp" && ZhandouManager._instance.teamcode == 2)
                        {
                            if (zdwj.teamcode == 1)
                            {
                                man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_0" + atkedIndex;
                            }
                            else
                            {
                                man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_" + (atkedIndex + 12);
                            }
                        }
                        man.MakePixelPerfect();

                        Debug.Log(zdwj.name + "------------------------------------" + atkindex);
                        // Each swing frame moves this transform to the last sibling index, taken
                        // from wjcontainer's child count.
                        this.transform.SetSiblingIndex(ZhandouManager._instance.wjcontainer.transform.childCount - 1);
                        // Frame rate factor: 0.2 * atkcount clamped to [1, 1.3]. atkcount 4 gives
                        // 1, atkcount 6 gives 1.2 and atkcount 14 gives 1.3.
                        float speedtime = 0.2f * atkcount;
                        if (speedtime > 1.3f)
                        {
                            speedtime = 1.3f;
                        }
                        if (speedtime < 1f)
                        {
                            speedtime = 1f;
                        }
                        // atkTime gains 15 * zonghitspd * speedtime per second, and each time it
                        // reaches 1 the frame advances. With zonghitspd 1 and speedtime 1.2, that
                        // is 18 frames per second.
                        atkTime += Time.deltaTime * 15 * SGManager._instance.zonghitspd * speedtime;
                        // Frames 10 and above are not zero-padded: frame 3 loads "_melee_03" and
                        // frame 12 loads "_melee_12".
                        if (atkindex >= 10)
                        {
                            wjimage.sprite = Resources.Load("Image/sanguoman/" + (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_" + atkindex, typeof(Sprite)) as Sprite;
                        }
                        else
                        {
                            wjimage.sprite = Resources.Load("Image/sanguoman/" + (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_0" + atkindex, typeof(Sprite)) as Sprite;
                        }

                        wjimage.SetNativeSize();

                        if (isshangguboss == true)
                        {
                            wjimage.rectTransform.localScale = new Vector3(bossdaxiao, bossdaxiao, bossdaxiao);
                        }

                        if (atkTime >= 1f)
                        {
                            atkTime = 0f;
                            atkindex++;
                        }
                    }
                    else
                    {
                        // Before the unit has moved (dis <= 0), the first melee frame of the
                        // chosen set is shown: "_melee_13" or "_melee_01" on man and "_melee_01"
                        // on wjimage.
                        if (zdwj.teamcode == 1)
                        {
                            man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_13";
                        }
                        else
                        {
                            if (ZhandouManager._instance.zhandoutype == "pve"
                      || ZhandouManager._instance.zhandoutype == "tve"
                      || ZhandouManager._instance.zhandoutype == "xieli"
                      || ZhandouManager._instance.zhandoutype == "pveboss"
                        || ZhandouManager._instance.zhandoutype == "pvebagua"
                            || ZhandouManager._instance.zhandoutype == "pveyuanzheng"
                         || ZhandouManager._instance.zhandoutype == "pvezhanyi")
                            {
                                if (teamcode >= 10)
                                {
                                    man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_01";
                                }
                                else
                                {
                                    man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_13";
                                }
                            }
                            else
                            {
                                man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_01";
                            }

                        }

                        if (ZhandouManager._instance.zhandoutype == "pvp" && ZhandouManager._instance.teamcode == 2)
                        {
                            if (zdwj.teamcode == 1)
                            {
                                man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_01";
                            }
                            else
                            {
                                man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_13";
                            }
                        }

                        man.MakePixelPerfect();
                        wjimage.sprite = Resources.Load("Image/sanguoman/" + (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_01", typeof(Sprite)) as Sprite;
                        wjimage.SetNativeSize();

                        if (isshangguboss == true)
                        {
                            wjimage.rectTransform.localScale = new Vector3(bossdaxiao, bossdaxiao, bossdaxiao);
                        }
                    }
                    if (ishitdaole)
                    {
                    }
                    else
                    {
                        // The unit advances along the line to the target at hitspd1 * zonghitspd
                        // units per second until ishitdaole is set.
                        Vector3 dirv3 = (target.transform.position - this.transform.position).normalized;
                        this.transform.position += dirv3 * Time.deltaTime * hitspd1 * SGManager._instance.zonghitspd;
                    }

                    if ((this.transform.position - target.transform.position).magnitude <= 0.1f && ishitdaole == false)
                    {
                        ishitdaole = true;
                    }

                    // The swing ends once atkindex passes atkcount. The last frame is loaded, the
                    // counters are reset and HitOver sets ishitover, so the next frame runs the
                    // return leg.
                    if (atkindex >= atkcount + 1)
                    {
                        if (atkcount >= 10)
                        {
                            wjimage.sprite = Resources.Load("Image/sanguoman/" + (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_" + atkcount, typeof(Sprite)) as Sprite;

                        }
                        else
                        {
                            wjimage.sprite = Resources.Load("Image/sanguoman/" + (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_melee_0" + atkcount, typeof(Sprite)) as Sprite;
                        }

                        atkindex = 1;
                        ishitdaole = false;
                        HitOver();
                    }
                }
                else
                {
                    // Return leg: the unit moves back toward oldpos at the same speed as the
                    // charge.
                    Vector3 dirv3 = (oldpos - this.transform.position).normalized;
                    this.transform.position += dirv3 * Time.deltaTime * hitspd1 * SGManager._instance.zonghitspd;
                    // Within 0.1 units the unit snaps to oldpos and all charge flags and the timer
                    // are cleared, ending the state machine.
                    if ((this.transform.position - oldpos).magnitude <= 0.1f)
                    {
                        ishiting = false;
                        ishitover = false;
                        this.transform.position = oldpos;
                        cTimer = 0f;
             
                        // A dead unit keeps its label color; everyone else gets white again after
                        // the tint.
                        if (zdwj.status != "dead")
                        {
                            wujiangnameLabel.color = new Color(
                              1,
                              1,
                              1
                              );
                        }

                        // Only the unit whose poscode matches the action's aposcode finishes the
                        // action. It snaps any teammates still away from their oldpos back to it,
                        // clears their charge flags, and then clears ZhandouManager.isParsing.
                        if (ZhandouManager._instance.currentza.aposcode == this.poscode)
                        {
                            foreach (ZhandouWujiangManager zwm in ZhandouManager._instance.wujiangs)
                            {
                                if (zdwj.IsTeamMate(zwm.zdwj))
                                {
                                    if (zwm.transform.position == zwm.oldpos)
                                    {
                                        continue;
                                    }
                                    zwm.cTimer = 0f;
                                    zwm.atkindex = 1;
                                    zwm.ishitdaole = false;
                                    zwm.ishiting = false;
                                    zwm.ishitover = false;
                                    zwm.transform.position = zwm.oldpos;
                                }
                            }
                            ZhandouManager._instance.isParsing = false;
                        }
                    }
                }
            }
        }
        else
        {
            // Idle frames: wjimage loads "_0" plus manindex, and man uses the same two-set rule as
            // the melee branch. For example, manindex 2 gives "_02" or "_14".
            wjimage.sprite = Resources.Load("Image/sanguoman/" + (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_0" + manindex, typeof(Sprite)) as Sprite;
            if (zdwj.teamcode == 1)
            {
                man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_" + (manindex + 12);
            }
            else
            {
                if (ZhandouManager._instance.zhandoutype == "pve" || ZhandouManager._instance.zhandoutype == "tve"
                    || ZhandouManager._instance.zhandoutype == "xieli" ||
                    ZhandouManager._instance.zhandoutype == "pveboss"
                   || ZhandouManager._instance.zhandoutype == "pvebagua"
                    || ZhandouManager._instance.zhandoutype == "pveyuanzheng"
                        || ZhandouManager._instance.zhandoutype == "pvezhanyi")
                {
                    if (teamcode >= 10)
                    {
                        man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_0" + manindex;
                    }
                    else
                    {
                        man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_" + (manindex + 12);
                    }

                }
                else
                {
                    man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_0" + manindex;
                }
            }
            if (ZhandouManager._instance.zhandoutype == "pvp" && ZhandouManager._instance.teamcode == 2)
            {
                if (zdwj.teamcode == 1)
                {
                    man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_0" + manindex;
                }
                else
                {
                    man.spriteName = (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_" + (manindex + 12);
                }
            }


            wjimage.SetNativeSize();

            if (isshangguboss == true)
            {
                wjimage.rectTransform.localScale = new Vector3(bossdaxiao, bossdaxiao, bossdaxiao);
            }

            man.MakePixelPerfect();
        }


        // hpSlider moves toward hpvalue at 1 unit per second in either direction and snaps when
        // within 0.01. Going from 1 to 0.4 takes about 0.6 seconds.
        if (Mathf.Abs(hpvalue - hpSlider.value) > 0.01f)
        {
            hpSlider.value += ((hpvalue - hpSlider.value) / Mathf.Abs(hpvalue - hpSlider.value)) * Time.deltaTime;

            if (poscode == 6
                && ZhandouManager._instance.zhandoutype != "pveboss"
                && ZhandouManager._instance.zhandoutype != "pveyuanzheng")
            {
                ZhandouManager._instance.booshpslider.value = hpSlider.value;
            }
        }
        else
        {
            hpSlider.value = hpvalue;

            // Once the hp bar has settled, hpmaxSlider is set to hpmaxnow/hp.
            hpmaxSlider.value = (float)zdwj.hpmaxnow / (float)zdwj.hp; ;

            if (poscode == 6
                && ZhandouManager._instance.zhandoutype != "pveboss"
                && ZhandouManager._instance.zhandoutype != "pveyuanzheng")
            {
                ZhandouManager._instance.booshpslider.value = hpSlider.value;
            }
        }

        // atbar rises at 3 per second and falls at 6, snapping when within 0.03.
        if (Mathf.Abs(atvalue - atbar.value) > 0.03f)
        {
            float spd1 = 3;
            if (atvalue - atbar.value < 0)
            {
                spd1 = 6;
                // If the target is 0 or below while the bar is falling, the bar is set to 0 at
                // once, so a spent bar empties immediately.
                if (atvalue <= 0)
                {
                    atbar.value = 0;
                }
            }
            atbar.value += (atvalue - atbar.value) / Mathf.Abs(atvalue - atbar.value) * Time.deltaTime * spd1;

            if (poscode == 6
                && ZhandouManager._instance.zhandoutype != "pveboss"
                && ZhandouManager._instance.zhandoutype != "pveyuanzheng")
            {
                ZhandouManager._instance.bossatslider.value = atbar.value;
            }
        }
        else
        {
            atbar.value = atvalue;

            if (poscode == 6
                && ZhandouManager._instance.zhandoutype != "pveboss"
                && ZhandouManager._instance.zhandoutype != "pveyuanzheng")
            {
                ZhandouManager._instance.bossatslider.value = atbar.value;
            }
        }
    }


    /// <summary>
    /// Called when the outbound swing ends. The return leg starts, then the hp tips and deaths in
    /// zaction's payload are queued and the manager refreshes buffs for that action.
    /// </summary>
    public void HitOver()
    {
        ishitover = true;
        UpdateHp();

        ZhandouManager._instance.UpdateBuffs(zaction);
    }


    /// <summary>
    /// Shows zdwj.cp as three pips. Values 0 to 3 fill that many pips; any other value leaves the
    /// sprites as they were.
    /// </summary>
    public void UpdateEnergy()
    {
        int cpow = zdwj.cp;
        if (cpow == 0)
        {
            energy1.spriteName = "气灰改";
            energy2.spriteName = "气灰改";
            energy3.spriteName = "气灰改";
        }
        else if (cpow == 1)
        {
            energy1.spriteName = "气黄改";
            energy2.spriteName = "气灰改";
            energy3.spriteName = "气灰改";
        }
        else if (cpow == 2)
        {
            energy1.spriteName = "气黄改";
            energy2.spriteName = "气黄改";
            energy3.spriteName = "气灰改";
        }
        else if (cpow == 3)
        {
            energy1.spriteName = "气黄改";
            energy2.spriteName = "气黄改";
            energy3.spriteName = "气黄改";
        }

    }

    /// <summary>
    /// hpvalue is computed from hpnow minus dehp before hpnow is lowered, and both are clamped at
    /// 0. With hp 200, hpnow 50 and dehp 80, hpvalue is -0.15 and becomes 0, and hpnow is -30 and
    /// becomes 0.
    /// </summary>
    public void DeHpAnim(int dehp)
    {
        if (ZhandouManager._instance.zhandoutype != "pveyuanzheng")
        {
            hpvalue = (zdwj.hpnow - dehp) / (float)zdwj.hp;
            zdwj.hpnow = zdwj.hpnow - dehp;

            if (hpvalue < 0)
            {
                hpvalue = 0;
            }
            if (zdwj.hpnow < 0)
            {
                zdwj.hpnow = 0;
            }


            // hpmaxSlider is refreshed only when there is a current action whose type is not
            // "dehp" and this component's teamcode is below 10.
            if (zaction != null && zaction.type != "dehp")
            {
                if (teamcode < 10)
                {
                    hpmaxSlider.value = (float)zdwj.hpmaxnow / (float)zdwj.hp;
                }
            }
        }
        else
        {
            // In pveyuanzheng, only slots below 6 take damage here; slot 6 and above keep their
            // hp.
            if (poscode < 6)
            {
                hpvalue = (zdwj.hpnow - dehp) / (float)zdwj.hp;
                zdwj.hpnow = zdwj.hpnow - dehp;

                if (hpvalue < 0)
                {
                    hpvalue = 0;
                }
                if (zdwj.hpnow < 0)
                {
                    zdwj.hpnow = 0;
                }


                if (zaction != null && zaction.type != "dehp")
                {
                    if (teamcode < 10)
                    {
                        hpmaxSlider.value = (float)zdwj.hpmaxnow / (float)zdwj.hp;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds hp up to hpmaxnow and sets the bar target from the result. With hpnow 80, adhp 50,
    /// hpmaxnow 100 and hp 120, hpnow becomes 100 and hpvalue becomes about 0.83.
    /// </summary>
    public void AddHpAnim(int adhp)
    {
        int addhp = zdwj.hpnow + adhp;
        if (addhp > zdwj.hpmaxnow)
        {
            addhp = zdwj.hpmaxnow;
        }
        zdwj.hpnow = addhp;
        hpvalue = addhp / (float)zdwj.hp;
    }

    public void UpdateStatus()
    {

    }




    /// <summary>
    /// Starts the click ripple that Update fades out.
    /// </summary>
    public void Bofang()
    {
        isbofang = true;
        clickIcon.width = 40;
        clickIcon.height = 40;
        clickIcon.alpha = 1;
    }


    /// <summary>
    /// In auto mode, a click toggles this unit as a priority pick. Units of team below 10 (or team
    /// 1 in the listed pvp modes) go into ts and youxianfuzhu; all others go into te and
    /// youxianjihuo.
    /// </summary>
    public void OnClickPerson()
    {
        if (SGManager._instance.iszidong)
        {
            if (ZhandouManager._instance.zhandoutype == "pve"
                || ZhandouManager._instance.zhandoutype == "tve"
                || ZhandouManager._instance.zhandoutype == "pveboss"
                 || ZhandouManager._instance.zhandoutype == "pvebagua"
                 || ZhandouManager._instance.zhandoutype == "pveyuanzheng"
                     || ZhandouManager._instance.zhandoutype == "pvezhanyi")
            {
                if (zdwj.teamcode < 10)
                {
                    // The label text "无" marks an empty pick. Clicking the unit already picked
                    // clears the pick to 0 and "无"; clicking another unit replaces it and plays
                    // the ripple.
                    if (ZhandouManager._instance.youxianfuzhu.text == "无")
                    {
                        ZhandouManager._instance.ts = zdwj.poscode;
                        ZhandouManager._instance.youxianfuzhu.text = zdwj.name;

                        Bofang();
                    }
                    else
                    {
                        if (ZhandouManager._instance.ts == zdwj.poscode)
                        {
                            ZhandouManager._instance.ts = 0;
                            ZhandouManager._instance.youxianfuzhu.text = "无";
                        }
                        else
                        {
                            ZhandouManager._instance.ts = zdwj.poscode;
                            ZhandouManager._instance.youxianfuzhu.text = zdwj.name;

                            Bofang();
                        }
                    }
                }
                else
                {
                    if (ZhandouManager._instance.youxianjihuo.text == "无")
                    {
                        ZhandouManager._instance.te = zdwj.poscode;
                        ZhandouManager._instance.youxianjihuo.text = zdwj.name;
                        Bofang();
                    }
                    else
                    {
                        if (ZhandouManager._instance.te == zdwj.poscode)
                        {
                            ZhandouManager._instance.te = 0;
                            ZhandouManager._instance.youxianjihuo.text = "无";
                        }
                        else
                        {
                            ZhandouManager._instance.te = zdwj.poscode;
                            ZhandouManager._instance.youxianjihuo.text = zdwj.name;
                            Bofang();
                        }
                    }
                }
            }
            else if (ZhandouManager._instance.zhandoutype == "pvpzd" || ZhandouManager._instance.zhandoutype == "pvpjd"
                || ZhandouManager._instance.zhandoutype == "pvpjjc")
            {
                if (zdwj.teamcode == 1)
                {
                    if (ZhandouManager._instance.youxianfuzhu.text == "无")
                    {
                        ZhandouManager._instance.ts = zdwj.poscode;
                        ZhandouManager._instance.youxianfuzhu.text = zdwj.name;

                        Bofang();
                    }
                    else
                    {
                        if (ZhandouManager._instance.ts == zdwj.poscode)
                        {
                            ZhandouManager._instance.ts = 0;
                            ZhandouManager._instance.youxianfuzhu.text = "无";
                        }
                        else
                        {
                            ZhandouManager._instance.ts = zdwj.poscode;
                            ZhandouManager._instance.youxianfuzhu.text = zdwj.name;

                            Bofang();
                        }
                    }
                }
                else
                {
                    if (ZhandouManager._instance.youxianjihuo.text == "无")
                    {
                        ZhandouManager._instance.te = zdwj.poscode;
                        ZhandouManager._instance.youxianjihuo.text = zdwj.name;
                        Bofang();
                    }
                    else
                    {
                        if (ZhandouManager._instance.te == zdwj.poscode)
                        {
                            ZhandouManager._instance.te = 0;
                            ZhandouManager._instance.youxianjihuo.text = "无";
                        }
                        else
                        {
                            ZhandouManager._instance.te = zdwj.poscode;
                            ZhandouManager._instance.youxianjihuo.text = zdwj.name;

                            Bofang();
                        }
                    }
                }
            }
        }

        // Target choice is skipped while the friend interaction panel or the enemy info panel is
        // open.
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }

        if (ZhandouManager._instance.enemeyinfoDesc.activeInHierarchy)
        {
            return;
        }

        foreach (ZhandouWujiangManager zw in ZhandouManager._instance.targetlist)
        {
        }

        // If this unit is a valid target, the command "actorPos,skillName,targetPos" is sent. For
        // example, actor slot 2 using skill X on slot 7 sends "2,X,7". The targets, the info frame
        // and the actor's acting state are then cleared.
        if (ZhandouManager._instance.targetlist.Contains(this))
        {
            SGGameManager._instance.SetAction2000("sendexcute",
                ZhandouManager._instance.nwj.poscode + "," + ZhandouManager._instance.nowskill.skillname + "," + poscode);
            ZhandouManager._instance.ClearTarget();
            ZhandouManager._instance.wujianginfoframe.alpha = 0;
            ZhandouManager._instance.nwj.isActioning = false;
            ZhandouManager._instance.nwj.sprite2.alpha = 0;
        }
    }

    /// <summary>
    /// Moves the unit to its slot marker.
    /// </summary>
    public void ResetPos()
    {
        transform.position = pos.transform.position;
    }

    /// <summary>
    /// Picks the circle background color for the unit's profession text; unknown text gets the dark
    /// circle.
    /// </summary>
    public void UpdateProBg()
    {
        if (pro.text == "枪")
        {
            probg.spriteName = "btn_circle_green";
        }
        else if (pro.text == "剑")
        {
            probg.spriteName = "btn_circle_red";
        }
        else if (pro.text == "骑")
        {
            probg.spriteName = "btn_circle_blue";
        }
        else if (pro.text == "弓")
        {
            probg.spriteName = "btn_circle_dark";
        }
        else if (pro.text == "策")
        {
            probg.spriteName = "btn_circle_purple";
        }
        else
        {
            probg.spriteName = "btn_circle_dark";
        }
    }


    /// <summary>
    /// Resets the unit for a battle. ResetPos runs before oldpos is captured, so charges return to
    /// the slot. hpvalue and hpSlider get the same value, so no animation plays at start.
    /// </summary>
    public void Init()
    {
        zdwj.buffs.Clear();

        ResetPos();
        wujiangnameLabel.text = zdwj.name;
        hpvalue = zdwj.hpnow / (float)zdwj.hp;
        hpSlider.value = zdwj.hpnow / (float)zdwj.hp;
        hpmaxSlider.value = (float)zdwj.hpmaxnow / (float)zdwj.hp;
        pro.text = zdwj.pro;
        UpdateProBg();
        oldpos = transform.position;
        if (zdwj.isboss)
        {
            // Bosses have their hp bar and buff UI hidden.
            HiddenBossHpAndBuff();
        }
        wjimage.sprite = Resources.Load("Image/sanguoman/" + (zdwj.IsSp() ? zdwj.name : zdwj.GetIcon()) + "_0" + manindex, typeof(Sprite)) as Sprite;
    }



    /// <summary>
    /// Queued hp tip strings, in the formats Update parses: "amount", "amount,code" or
    /// "text,color,".
    /// </summary>
    public List<string> hptiplist = new List<string>();

    public List<string> skilltiplist = new List<string>();

    /// <summary>
    /// Starts at 1 so that the first queued hp tip shows without waiting 0.2 seconds.
    /// </summary>
    public float hptipTimer = 1f;
    /// <summary>
    /// Only queues the tip; Update shows it and applies any hp change later.
    /// </summary>
    public void HpTipAnim(string t)
    {
        hptiplist.Add(t);
    }

    public void SkillTipAnim(string t)
    {
        skilltiplist.Add(t);
    }

    /// <summary>
    /// Starts a charge at zwm. oldpos is taken from the current position, and hitspd1 grows with
    /// distance: after a caller sets it to 4, a hitdis of 0.5 gives 4 * 0.5 * 1.2 = 2.4.
    /// </summary>
    public void HitAnim(ZhandouWujiangManager zwm)
    {
        Debug.Log(zdwj.name + "hitanim:-------------------" + ishitdaole + " " + ishiting + " " + ishitover);
        // An atkindex of 0 would point at frame "_melee_00", so it is raised to 1.
        if (atkindex == 0)
        {
            atkindex = 1;
        }
        atkTime = 0f;
        oldpos = transform.position;
        target = zwm.gameObject;
        hitdis = (target.transform.position - oldpos).magnitude;
        hitspd1 = hitspd1 * hitdis * 1.2f;
        Debug.Log("------------------------------" + hitdis);
        ishiting = true;
    }

    /// <summary>
    /// Stores the action and dispatches on its type. Payload fields are split on '+', and
    /// multi-entry payloads on '|' or '.'. Types that do not charge call NoAnimparse with a delay
    /// in seconds.
    /// </summary>
    public void ParseZDAction(ZhandouAction za)
    {
        zaction = za;

        // Single-hit types: with a skill name the unit charges the slot in field 1, and the
        // results are applied by HitOver. Without a skill name, results are applied at once and
        // isParsing is cleared.
        if (za.type == "ddmg1duan" || za.type == "admg1duan")
        {
            if (za.skname != "")
            {
                // This skill name shows its tip and applies results without any charge.
                if (za.skname == "奇门")
                {
                    SkillTipAnim(za.skname);
                    UpdateHp();

                    ZhandouManager._instance.NoAnimparse(0.5f);
                }
                else
                {
                    SkillTipAnim(za.skname);
                    string[] shpsplit = za.bposanddmgandres.Split('+');

                    ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(
                      shpsplit[1]));

                    hitspd1 = 4f;
                    HitAnim(zwjm1);


                    redtime = 0.3f;

                    SoundManager._instance.PlaySound("舞枪");
                }

            }
            else
            {
                UpdateHp();
                ZhandouManager._instance.UpdateBuffs(zaction);
                ZhandouManager._instance.isParsing = false;
            }

        }

        else if (za.type == "newzhandouattack")
        {

            // Entries are separated by '|', and each is "攻击动作+attacker+target+skill". The first
            // pass records whether this unit attacks with a non-empty skill, which decides whether
            // the other attackers' labels are tinted.
            string[] shpsplits = za.bposanddmgandres.Split('|');

            bool tongguoattack = false;
            foreach (string sh in shpsplits)
            {
                string[] shpsplit = sh.Split('+');
                if (shpsplit[0] == "攻击动作" && int.Parse(shpsplit[1]) == this.poscode && shpsplit[3] != "")
                {
                    tongguoattack = true;
                }
            }

            foreach (string sh in shpsplits)
            {
                string[] shpsplit = sh.Split('+');

                if (shpsplit[0] == "攻击动作")
                {
                    // This unit's own entry: it charges its target, with a tint, sound and skill
                    // tip only when a skill name is given.
                    if (int.Parse(shpsplit[1]) == this.poscode)//分析攻击者
                    {


                        ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(
                      shpsplit[2]));

                        hitspd1 = 4f;
                        HitAnim(zwjm1);

                        if (shpsplit[3] == "")
                        {
                            redtime = 0f;
                        }
                        else
                        {
                            redtime = 0.3f;
                            SoundManager._instance.PlaySound("舞枪");
                            SkillTipAnim(shpsplit[3]);
                        }


                    }
                    else
                    {
                        // Another attacker joins the charge. Its zaction is set to null, so its
                        // HitOver's UpdateHp returns at once and only this unit, holding za,
                        // applies the listed results.
                        ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(
                              shpsplit[1]));

                        ZhandouWujiangManager zwjm2 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(
                      shpsplit[2]));
                        zwjm1.zaction = null;//reset
                        zwjm1.hitspd1 = 4f;
                        zwjm1.HitAnim(zwjm2);
                        if (tongguoattack)
                        {
                            zwjm1.redtime = 0.3f;
                        }
                        else
                        {
                            zwjm1.redtime = 0f;
                        }
                    }
                }
            }





        }
        else if (za.type == "newzhandounoattack")
        {

            // Handles "施法动作" entries where this unit is the caster by showing the skill tip with a
            // 0.5 second delay. A "复活" entry revives the slot in field 1. The payload's hp, buff
            // and at changes are then applied.
            string[] shpsplits = za.bposanddmgandres.Split('|');

            foreach (string sh in shpsplits)
            {
                string[] shpsplit = sh.Split('+');
                if (shpsplit[0] == "施法动作")
                {
                    if (int.Parse(shpsplit[1]) == this.poscode)//分析攻击者
                    {
                        ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(
                     shpsplit[2]));
                        SkillTipAnim(shpsplit[3]);
                        ZhandouManager._instance.NoAnimparse(0.5f);

                    }
                }
                else if (shpsplit[0] == "复活")
                {
                    ZhandouWujiangManager coffinwjm = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(
                shpsplit[1]));
                    coffinwjm.Fuhuo();
                }
            }
            UpdateHp();
            ZhandouManager._instance.UpdateBuffs(za);
            ZhandouManager._instance.UpdateAt(za);


        }
        else if (za.type == "newzhandounovoice")
        {

            // Same as newzhandounoattack, except that no skill tip is shown and the caster's delay
            // is 0.1 seconds.
            string[] shpsplits = za.bposanddmgandres.Split('|');

            foreach (string sh in shpsplits)
            {
                string[] shpsplit = sh.Split('+');
                if (shpsplit[0] == "施法动作")
                {
                    if (int.Parse(shpsplit[1]) == this.poscode)//分析攻击者
                    {
                        ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(
                     shpsplit[2]));
                        ZhandouManager._instance.NoAnimparse(0.1f);
                    }
                }
                else if (shpsplit[0] == "复活")
                {
                    ZhandouWujiangManager coffinwjm = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(
                shpsplit[1]));
                    coffinwjm.Fuhuo();
                }
            }
            UpdateHp();
            ZhandouManager._instance.UpdateBuffs(za);
            ZhandouManager._instance.UpdateAt(za);


        }
        else if (za.type == "atbefore")
        {
            // The whole payload is the tip text; an empty payload shows nothing.
            if (za.bposanddmgandres != "")
            {
                SkillTipAnim(za.bposanddmgandres);
            }
        }
        else if (za.type == "ddmg3duan0" || za.type == "admg3duan0" || za.type == "ddmg2duan0")
        {
            // First-hit types: the unit charges the slot in field 1 with a tint and sound, and
            // HitOver applies the results.
            SkillTipAnim(za.skname);

            string[] shpsplit = za.bposanddmgandres.Split('+');

            ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(
          shpsplit[1]));

            hitspd1 = 4f;
            HitAnim(zwjm1);
            redtime = 0.3f;
            SoundManager._instance.PlaySound("舞枪");

        }

        else if (za.type == "ddmg3duan01" || za.type == "ddmg3duan012" ||
            za.type == "ddmg2duan01" || za.type == "ddmg2duan012" ||
            za.type == "admg3duan01" || za.type == "admg3duan012")
        {
            // Follow-up types apply the results at once, with no movement.
            UpdateHp();
            ZhandouManager._instance.UpdateBuffs(zaction);
            ZhandouManager._instance.isParsing = false;
        }
        else if (za.type == "fuhuodanti")
        {
            // Payload "slot+amount": the slot is revived, and the queued "amount,g" tip restores
            // hp through AddHpAnim, since Fuhuo does not change hpnow.
            SkillTipAnim(za.skname);
            string[] shpsplit = za.bposanddmgandres.Split('+');
            ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(shpsplit[0]));
            zwjm1.Fuhuo();
            zwjm1.HpTipAnim(shpsplit[1] + ",g");
            ZhandouManager._instance.NoAnimparse(1f);

        }
        else if (za.type == "fuhuoaoe")
        {
            SkillTipAnim(za.skname);
            // Same as fuhuodanti for several targets, with entries separated by '.'.
            string[] shpsplits = za.bposanddmgandres.Split('.');
            foreach (string shpsplit in shpsplits)
            {
                string[] shpsplitddd = shpsplit.Split('+');
                ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(shpsplitddd[0]));
                zwjm1.Fuhuo();
                zwjm1.HpTipAnim(shpsplitddd[1] + ",g");

            }
            ZhandouManager._instance.NoAnimparse(1f);
        }
        else if (za.type == "huifudanti")
        {
            // Payload "slot+amount" heals one unit. Only the first branch leaves out the skill
            // tip; the other two behave the same.
            if (za.skname == "同心" || za.skname == "")
            {
                string[] shpsplit = za.bposanddmgandres.Split('+');
                ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(shpsplit[0]));
                zwjm1.HpTipAnim(shpsplit[1] + ",g");
                ZhandouManager._instance.NoAnimparse(0.1f);
            }
            else if  (za.skname == "无言之策" || za.skname == "援军" || za.skname == "征服" || za.skname == "涅槃"
                 || za.skname == "伏兵" ||  za.skname == "斗志"
                )
            {
                SkillTipAnim(za.skname);
                string[] shpsplit = za.bposanddmgandres.Split('+');
                ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(shpsplit[0]));
                zwjm1.HpTipAnim(shpsplit[1] + ",g");
                ZhandouManager._instance.NoAnimparse(0.1f);
            }
            else
            {
                SkillTipAnim(za.skname);
                string[] shpsplit = za.bposanddmgandres.Split('+');
                ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(shpsplit[0]));
                zwjm1.HpTipAnim(shpsplit[1] + ",g");
                ZhandouManager._instance.NoAnimparse(0.1f);
            }
        }
        else if (za.type == "huifuaoe")
        {
            // The named skill shows no tip. An empty payload is skipped, because splitting ""
            // gives one empty entry that int.Parse would reject.
            if (za.skname == "智迟")
            {
              
            }
            else
            {
                SkillTipAnim(za.skname);
            }
            string[] shpsplits = za.bposanddmgandres.Split('.');
            Debug.Log(za.bposanddmgandres);
            if (za.bposanddmgandres != "")
            {
                foreach (string shpsplit in shpsplits)
                {
                    string[] shpsplitddd = shpsplit.Split('+');
                    ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(shpsplitddd[0]));
                    zwjm1.HpTipAnim(shpsplitddd[1] + ",g");

                }

            }
            if (za.skname == "智迟")
            {
                ZhandouManager._instance.NoAnimparse(0.1f);
            }
            else
            {
                ZhandouManager._instance.NoAnimparse(0.1f);
            }
        }
        else if (za.type == "latiaonormal" || za.type == "actionnow")
        {
            // Shows the tip, updates the at bars through the manager and waits 1 second.
            SkillTipAnim(za.skname);
            ZhandouManager._instance.UpdateAt(za);
            ZhandouManager._instance.NoAnimparse(1f);
        }
        else if (za.type == "chaofengaoe")
        {
            // These three types only show the skill tip and wait 1 second.
            SkillTipAnim(za.skname);
            ZhandouManager._instance.NoAnimparse(1f);
        }
        else if (za.type == "shuimianaoe")
        {
            SkillTipAnim(za.skname);
            ZhandouManager._instance.NoAnimparse(1f);
        }
        else if (za.type == "dunaoe")
        {
            SkillTipAnim(za.skname);
            ZhandouManager._instance.NoAnimparse(1f);

        }
        else if (za.type == "buff")
        {
            SkillTipAnim(za.skname);
            // The named buff waits 0.2 seconds; all other buffs wait 1.
            if (za.skname == "浑身是胆")
            {
                ZhandouManager._instance.NoAnimparse(0.2f);
            }
            else
            {
                ZhandouManager._instance.NoAnimparse(1f);
            }
        }
        else if (za.type == "bebuff")
        {
            SkillTipAnim(za.skname);
            ZhandouManager._instance.NoAnimparse(0.5f);

        }
        else if (za.type == "dehp")
        {
            if (za.skname != "")
            {
                SkillTipAnim(za.skname);
            }
            // Payload "血量变化+slot+kind+amount". A kind other than "减" queues "amount,", which
            // Update reads as two fields with an empty code and therefore subtracts. UpdateHp then
            // queues the payload's own tips as well.
            string[] shpsplit = za.bposanddmgandres.Split('+');
            ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(
          shpsplit[1]

          ));
            if (shpsplit[0] == "血量变化" && shpsplit[2] != "减")
            {
                zwjm1.HpTipAnim(shpsplit[3] + ",");
            }


            UpdateHp();
            // No skill or the listed skills wait 0.1 seconds; any other skill waits 0.5.
            if (za.skname == "" || za.skname == "灼烧" || za.skname == "溃逃" || za.skname == "幻惑")
            {
                ZhandouManager._instance.NoAnimparse(0.1f);
            }
            else
            {
                ZhandouManager._instance.NoAnimparse(0.5f);
            }
        }
    }




    /// <summary>
    /// Turns zaction's '|'-separated entries into queued tips on the target slots. Empty entries
    /// are skipped.
    /// </summary>
    public void UpdateHp()
    {
        if (zaction == null)
        {
            return;
        }
        string[] shpsplits = zaction.bposanddmgandres.Split('|');

        for (int i = 0; i < shpsplits.Length; i++)
        {
            if (shpsplits[i] == "")
            {
                continue;
            }
            string[] shpsplit = shpsplits[i].Split('+');


            // Field 1 is parsed as a slot number before the entry kind is checked, so every
            // non-empty entry needs an integer there.
            ZhandouWujiangManager zwjm1 = ZhandouManager._instance.GetZDWJMByPoscode(int.Parse(
          shpsplit[1]));

            if (shpsplit[0] == "血量变化")
            {
                // "减" queues a plain amount, which Update subtracts. "增" adds ",g" for a heal.
                // "暴击" adds ",c", which takes Update's two-field damage path.
                if (shpsplit[2] == "减")
                {
                    zwjm1.HpTipAnim(shpsplit[3]);
                }
                else if (shpsplit[2] == "增")
                {
                    zwjm1.HpTipAnim(shpsplit[3] + ",g");
                }
                else if (shpsplit[2] == "暴击")
                {
                    zwjm1.HpTipAnim(shpsplit[3] + ",c");
                }
            }
            else if (shpsplit[0] == "绿色提示")
            {
                // Colored tips end in a trailing comma and so split into three fields, which
                // Update displays without changing hp.
                zwjm1.HpTipAnim(shpsplit[2] + ",g,");

            }
            else if (shpsplit[0] == "黄色提示")
            {
                zwjm1.HpTipAnim(shpsplit[2] + ",y,");

            }
            else if (shpsplit[0] == "紫色提示")
            {
                zwjm1.HpTipAnim(shpsplit[2] + ",z,");

            }
            else if (shpsplit[0] == "死亡")
            {
                // A "死亡" entry kills the slot at once rather than through the tip queue.
                zwjm1.Dead();
            }
        }


    }

    public void HiddenUI()
    {
        hpbarg.SetActive(false);
        allui.SetActive(false);
    }

    /// <summary>
    /// Shows the bars again only for a non-boss unit whose status is "normal", so dead units and
    /// bosses stay hidden.
    /// </summary>
    public void ShowUI()
    {
        if (zdwj.isboss == false && zdwj.status == "normal")
        {
            hpbarg.SetActive(true);
            allui.SetActive(true);
        }
    }


    public void UpdateCP()
    {
        UpdateEnergy();
    }

    /// <summary>
    /// Rebuilds the buff icons from a '|'-separated string. Entry 0 is ignored and entries 1 onward
    /// each build a Buff.
    /// </summary>
    public void UpdateBuffs(string buffsinfo)
    {
        for (int i = 0; i < bufflist.Count; i++)
        {
            Destroy(bufflist[i]);
        }
        bufflist.Clear();


        List<Buff> buffslist = new List<Buff>();

        string[] dd = buffsinfo.Split('|');
        if (dd.Length > 1)
        {
            // An empty first buff entry means no buffs: the name is restored and nothing else is
            // built.
            if (dd[1] == "")
            {
                wujiangnameLabel.text = zdwj.name;
                return;
            }
            for (int i = 1; i < dd.Length; i++)
            {
                Buff buff = new Buff(dd[i]);

                buff.num = 1;

                // Entries of the same type are merged. The first one keeps its icon and time, and
                // num counts how many there were, so three entries of one type give a single icon
                // labeled 3.
                bool foundsame = false;
                foreach (Buff bf in buffslist)
                {
                    if (bf.type == buff.type)
                    {//已经找到相同类型
                        foundsame = true;
                        bf.num++;
                        break;
                    }
                }
                if (foundsame == false)
                {
                    buffslist.Add(buff);
                }
            }


            bool isguiqi = false;

            for (int i = 0; i < buffslist.Count; i++)
            {
                Buff buff = buffslist[i];
                // zdwj.buffs is appended to here and cleared only in Init.
                zdwj.buffs.Add(buff);

                GameObject buffgo = NGUITools.AddChild(allui, buffpref);



                buffgo.GetComponent<UISprite>().spriteName = buff.icon;


                // Times of 100 or more are shown with no number.
                if (buff.time >= 100)
                {
                    buffgo.transform.GetChild(0).GetComponent<UILabel>().text = "";
                }
                else
                {
                    buffgo.transform.GetChild(0).GetComponent<UILabel>().text = buff.time.ToString();
                }
                if (buff.num > 1)
                {
                    buffgo.transform.GetChild(1).GetComponent<UILabel>().text = "" + buff.num;
                }
                else
                {
                    buffgo.transform.GetChild(1).GetComponent<UILabel>().text = "";
                }


                // Icons are laid out four per row, rising row by row. Icon 5 is in row 1, column
                // 1, and is offset by (-0.038 + 0.045, -0.045 + 0.045) = (0.007, 0).
                int hangnum = i / 4;
                int xunum = i % 4;

                float basex = -0.038f;
                float basey = -0.045f;


                float d = 0.045f;

                buffgo.transform.position += new Vector3(basex + xunum * d, basey + hangnum * d, 0);

                bufflist.Add(buffgo);

                // A "taiping" buff replaces the shown name with "傀儡" until buffs are rebuilt
                // without it.
                if (buff.type == "taiping")
                {
                    isguiqi = true;
                }
            }

            if (isguiqi)
            {
                wujiangnameLabel.text = "傀儡";
            }
            else
            {
                wujiangnameLabel.text = zdwj.name;
            }
        }
    }


    public void Dead()
    {
        // Dead hides all visuals and disables selection. Fuhuo reverses this but does not
        // rebuild the buffs.
        for (int i = bufflist.Count - 1; i >= 0; i--)
        {
            // The icons are destroyed before the list is cleared, so none are left in the scene.
            Destroy(bufflist[i]);
        }
        bufflist.Clear();
        atnode.SetActive(false);
        hpbarg.SetActive(false);

        wjimage.gameObject.SetActive(false);
        man.gameObject.SetActive(false);
        CloseCanSelect();
        wujiangnameLabel.alpha = 0;
        sprite2.alpha = 0;
        // Update checks this status to keep the label color after a charge, and ShowUI checks for
        // "normal".
        zdwj.status = "dead";

    }

    /// <summary>
    /// Restores visibility and the white label; the hp bar returns only for non-bosses. hpnow is
    /// not changed here.
    /// </summary>
    public void Fuhuo()
    {
        Debug.Log("------------------fh" + zdwj.name + "   " + poscode);
        atnode.SetActive(true);
        if (zdwj.isboss == false)
        {
            hpbarg.SetActive(true);
        }

        wjimage.gameObject.SetActive(true);
        man.gameObject.SetActive(true);
        wujiangnameLabel.alpha = 1;
        sprite2.alpha = 0;
        wujiangnameLabel.color = new Color(
                          1,
                          1,
                          1,
                          1
                          );
        zdwj.status = "normal";

    }

    /// <summary>
    /// The "fuhuo" type dims the label to translucent grey to mark a revivable unit. Every type
    /// then makes the unit selectable and shows the arrow.
    /// </summary>
    public void OpenCanSelect(string _type = "")
    {
        if (_type == "fuhuo")
        {
            wujiangnameLabel.color = new Color(
                          0.3f,
                          0.3f,
                          0.3f,
                          0.4f
                          );
        }
        else if (_type == "huifu")
        {
        }
        isSelect = true;
        ShowSelectArrow();
    }

    /// <summary>
    /// The "fuhuo" type hides the label by setting its alpha to 0. Every type clears selection and
    /// hides the arrow.
    /// </summary>
    public void CloseCanSelect(string _type = "")
    {
        if (_type == "fuhuo")
        {
            wujiangnameLabel.color = new Color(
                       1,
                       1,
                       1,
                       0
                       );
        }
        isSelect = false;
        selectarrow.alpha = 0;
    }



    public void ShowSelectArrow()
    {
        //判断敌友阵
        //是否有克制关系
        selectarrow.alpha = 1;
        // The arrow is green for the current unit's teammates. For enemies, it is red, yellow or
        // green for Kezhi results 0, 1 and 2. It reads ZhandouManager.nwj, so a current unit must
        // exist.
        if (zdwj.IsTeamMate(ZhandouManager._instance.nwj.zdwj))
        {

            selectarrow.color = new Color(
                0.01f,
                1,
                0
                );
        }
        else
        {
            int keindex = Kezhi(ZhandouManager._instance.nwj.zdwj.pro, zdwj.pro);
            if (keindex == 0)
            {//被克
                selectarrow.color = new Color(
                  1,
                  0,
                  0
                  );
            }
            else if (keindex == 1)
            {
                selectarrow.color = new Color(
                  1,
                  0.78f,
                  0.01f
                  );
            }
            else if (keindex == 2)
            {//克
                selectarrow.color = new Color(
                  0.01f,
                  1,
                  0
                  );
            }
        }

    }


    /// <summary>
    /// Returns 2 when pro1 beats pro2, 0 when pro2 beats pro1, and 1 otherwise. 剑 beats 枪, 枪 beats
    /// 骑, 骑 beats 剑, and 弓 beats 策, so Kezhi("剑", "枪") is 2 and Kezhi("策", "弓") is 0.
    /// </summary>
    public int Kezhi(string pro1, string pro2)
    {
        int keresult = 1;
        if (pro1 == "剑")
        {
            if (pro2 == "枪")
            {
                keresult = 2;
            }
            else if (pro2 == "骑")
            {
                keresult = 0;
            }
            else
            {
                keresult = 1;
            }
        }
        else if (pro1 == "枪")
        {
            if (pro2 == "骑")
            {
                keresult = 2;
            }
            else if (pro2 == "剑")
            {
                keresult = 0;
            }
            else
            {
                keresult = 1;
            }
        }
        else if (pro1 == "骑")
        {
            if (pro2 == "剑")
            {
                keresult = 2;
            }
            else if (pro2 == "枪")
            {
                keresult = 0;
            }
            else
            {
                keresult = 1;
            }
        }
        else if (pro1 == "弓")
        {
            if (pro2 == "策")
            {
                keresult = 2;
            }
            else
            {
                keresult = 1;
            }
        }
        else if (pro1 == "策")
        {
            if (pro2 == "弓")
            {
                keresult = 0;
            }
            else
            {
                keresult = 1;
            }
        }
        else
        {
            keresult = 1;
        }
        return keresult;
    }

    /// <summary>
    /// Passive ("beidong") skills always return false. Other skills need the manager's cpower of at
    /// least needcp and nowcd of at least needcd. Too little cpower returns false without a tip.
    /// </summary>
    public bool CanUseTheSkill(ZhandouSkill sk)
    {
        bool result = false;

        // A "沉默" buff blocks every active skill that has a cooldown; skills with needcd 0 can
        // still be used.
        if (zdwj.GetBuffByType("沉默") != null
            && sk.type != "beidong" && sk.needcd > 0)
        {
            return false;
        }

        if (sk.type != "beidong")
        {
            if (sk.type != "fuhuo")
            {
                if (ZhandouManager._instance.cpower >= sk.needcp)
                {
                    if (sk.nowcd >= sk.needcd)
                    {
                        result = true;
                    }
                    else
                    {
                        // Shows the remaining rounds: needcd 3 and nowcd 1 give a tip with 2.
                        AllSTipManager._intance.Add("还需要" + (sk.needcd - sk.nowcd) + "回合才可使用");
                    }
                }

            }
            else
            {
                Debug.Log(ZhandouManager._instance.cpower + "|" + sk.needcp + "|" + sk.nowcd + "|" + sk.needcd);
                if (ZhandouManager._instance.cpower >= sk.needcp)
                {
                    if (sk.nowcd >= sk.needcd)
                    {
                        // A revive skill is usable only while a teammate is dead.
                        if (ZhandouManager._instance.HasTeamMateDead())
                        {
                            result = true;
                        }
                    }
                    else
                    {
                        AllSTipManager._intance.Add("还需要" + (sk.needcd - sk.nowcd) + "回合才可使用");
                    }
                }

            }
        }


        return result;
    }

    public GameObject qingbaolook;

    /// <summary>
    /// The manager opens the enemy info panel for this unit.
    /// </summary>
    public void LookUpQingbao()
    {
        ZhandouManager._instance.EnemyInfoByZWM(this);
    }

    public void HiddenQingbao()
    {
        qingbaolook.SetActive(false);
    }

    public void ShowQingbao()
    {
        qingbaolook.SetActive(true);
    }


    /// <summary>
    /// Called from Init for bosses; it hides the same two objects as HiddenUI.
    /// </summary>
    public void HiddenBossHpAndBuff()
    {
        hpbarg.SetActive(false);
        allui.SetActive(false);
    }
}
