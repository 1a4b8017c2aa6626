/*
 * Runs a Unity/NGUI battle-map screen. It builds an isometric grid of node views from SGManager's
 * current map, slides that grid when the player taps toward one of four neighbours, and plays a
 * queued speaker:text dialogue with a typewriter effect. The status string gates the item panel,
 * small map, rest and retreat actions, and ParseDialogue clears it when the queue runs out. It
 * then runs any pending fight, the map-over check and a checknode request. MapInit must run before
 * Update's click and movement handling, because that handling reads newnodelist, currentnp and the
 * sprite prefix set by ZhujueQuanshenUpdate.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZhandouMapManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so the most recently woken instance is the one other code reaches.
    /// </summary>
    public static ZhandouMapManager _instance;

    public UIRoot uir;

    /// <summary>
    /// One view per node of the current map, rebuilt by MapNodeInit; GetNode and GetCurrentNode
    /// search it linearly.
    /// </summary>
    public List<mapnodenewpref> newnodelist = new List<mapnodenewpref>();
    public GameObject nodegrid;
    public GameObject nodepref;
    /// <summary>
    /// True while Update slides nodegrid toward the chosen neighbour; no clicks are read while it
    /// is set.
    /// </summary>
    public bool ismoving = false;
    /// <summary>
    /// Remaining travel in world units, reduced by Time.deltaTime each frame, so the grid moves one
    /// unit per second along the normalized dir.
    /// </summary>
    public float movdistance;
    public GameObject centerpos;
    /// <summary>
    /// World distance between the views of nodes (0,0) and (0,1), set by MapNodeInit only when
    /// (0,1) exists.
    /// </summary>
    public float dis;
    /// <summary>
    /// Unit vector from the target node's view toward the current node's view; moving the grid
    /// along it brings the target toward the current node's screen spot.
    /// </summary>
    public Vector3 dir = Vector3.zero;
    public mapnodenewpref target;
    public mapnodenewpref currentnp;

    /// <summary>
    /// Offsets used by the Build* methods to place neighbour views of nodelist; Awake shrinks both
    /// when the UI root's manual height exceeds 720.
    /// </summary>
    public float lrdis = 0.35f;
    public float uddis = 0.15f;

    /// <summary>
    /// Empty means idle; "dia" while dialogue plays and "daoju" while the item panel is open. Rest,
    /// Chetui, OnClickDaoju and SmallMapOpen do nothing unless it is empty.
    /// </summary>
    public string status = string.Empty;
    /// <summary>
    /// When "fight", ParseDialogue calls DelayFight once the dialogue queue is exhausted, then
    /// clears this.
    /// </summary>
    public string diastatus = string.Empty;

    public GameObject nodeInter;
    public GameObject smallmapInter;

    public GameObject nodes;
    public GameObject pref;
    public GameObject zhujue;

    /// <summary>
    /// Views for the four-direction node display built by InitNodes and the Build* methods,
    /// separate from newnodelist.
    /// </summary>
    public List<MapNodePref> nodelist = new List<MapNodePref>();

    public MapNodePref currentmpnp;

    public GameObject c;
    public GameObject l;
    public GameObject r;
    public GameObject u;
    public GameObject d;

    public GameObject smallmap;
    public GameObject smallmapnode;
    public GameObject smallmapman;
    public GameObject smallmapcenter;

    public UILabel viccon;
    public UILabel defcon;
    public UILabel podi;
    public UILabel zuobiao;
    public UILabel round;

    public GameObject msggrid;
    public GameObject msgpref;

    public GameObject dia;
    public GameObject diaGrid;
    public UILabel diaName;
    public UISprite diatouxiang;
    /// <summary>
    /// Index of the next entry of dialogues that ParseDialogue will show.
    /// </summary>
    public int diaindex = 0;
    public GameObject anzhi;

    public GameObject daoju;
    public GameObject daojuGrid;
    public GameObject daojupref;
    public GameObject daojudescg;
    public UILabel daojudesc;
    public MapDaoju currentdaoju;

    /// <summary>
    /// Texts of the labels under msggrid in the same order, so AddMsg can remove entry i together
    /// with child i.
    /// </summary>
    public List<string> msgs = new List<string> ();
    public string vicordef = string.Empty;
    /// <summary>
    /// Queue filled by SetDialogue, one "speaker:text" string per entry; ParseDialogue clears it
    /// when it reaches the end.
    /// </summary>
    public List<string> dialogues = new List<string>();
    public List<string> dialogues2 = new List<string>();
    /// <summary>
    /// Seconds since the typewriter finished the current line; at 2 Update advances the dialogue
    /// without a click.
    /// </summary>
    public float diaTimer = 0;
    public GameObject tiaoguo;

    /// <summary>
    /// When set, Update waits just over one second, clears it and sends a single teamwaitfighting
    /// action.
    /// </summary>
    public bool isteamwaitfighting = false;
    public float waitfightingTimer = 0f;

    public GameObject restbtn;
    public GameObject chetuibtn;
    public GameObject mapliuyanbtn;

    public bool isdelayfightover = false;

    public GameObject zhinanzhen;

    public UISprite uparrow;
    public UISprite downarrow;
    public UISprite leftarrow;
    public UISprite rightarrow;

    public GameObject up;
    public GameObject down;

    public UISprite zhujueicon;

    /// <summary>
    /// Accumulates twice the frame time, so the portrait frame changes every half second.
    /// </summary>
    public float zhujuetimer = 0f;
    public int zhujueindex = 1;
    public int zhujuecount = 3;

    /// <summary>
    /// Target position for zhinanzhen, set by GetZhinanzhenNextpos and approached in Update.
    /// </summary>
    public Vector3 nextpos = Vector3.zero;

    public UILabel daojunum;

    /// <summary>
    /// Read when a dialogue ends: "vic" and "def" are handled by CheckMapOver, and "bdef" turns
    /// into isfightover.
    /// </summary>
    public string mapoverstr = string.Empty;
    /// <summary>
    /// When false, Update ignores taps on the map.
    /// </summary>
    public bool iscanclick = true;

    /// <summary>
    /// Set when a dialogue ends on "bdef"; consumed at once by ParseDialogue to request a
    /// checknode.
    /// </summary>
    public bool isfightover = false;

    public UILabel dialabel;

    /// <summary>
    /// Sprite name prefix for the animated portrait; Update appends "_0" and the frame index.
    /// </summary>
    private string zjicon = string.Empty;

    /// <summary>
    /// Picks the portrait frame count and prefix from the first entry of zhujues, which must be
    /// non-empty. One specific name gets four frames and every other name gets three; with prefix
    /// "p" and three frames, Update cycles "p_01", "p_02", "p_03".
    /// </summary>
    public void ZhujueQuanshenUpdate()
    {
        string name = SGManager._instance.currentMap.zhujues[0].name;
        if(name == "于禁")
        {
            zhujuecount = 4;
        }
        else
        {
            zhujuecount = 3;
        }
        zjicon = SGManager._instance.currentMap.zhujues[0].GetQuanshen();
    }

    private void Awake()
    {
        _instance = this;
        // A taller manual UI height packs the neighbour views of nodelist closer together.
        if(uir.manualHeight > 720)
        {
            lrdis = 0.28f;
            uddis = 0.12f;
        }
    }


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // With zhujuecount 3 the index runs 1, 2, 3, 1, so a full cycle takes 1.5 seconds.
        zhujuetimer += Time.deltaTime * 2;
        if(zhujuetimer >= 1)
        {
            zhujuetimer = 0;
            zhujueindex++;
            if(zhujueindex > zhujuecount)
            {
                zhujueindex = 1;
            }
        }
        // zjicon stays empty until MapInit calls ZhujueQuanshenUpdate, so the sprite name is only
        // meaningful after a map has been set up.
        if(SGManager._instance.currentMap != null)
        {
            zhujueicon.spriteName = zjicon + "_0" + zhujueindex;
        }

        if (ismoving)
        {
            // The last step snaps by whatever remains. If a long frame overshoots, the remainder
            // turns negative and the snap pulls back. For example, 0.03 remaining with a 0.05
            // frame moves 0.05, leaves −0.02, and the next frame moves −0.02, for a net 0.03.
            if(movdistance > 0.02f)
            {
                float xx = Time.deltaTime;
                nodegrid.transform.position += xx * dir;
                movdistance -= xx;
            }
            else
            {
                nodegrid.transform.position += movdistance * dir;
                movdistance = 0;
                ismoving = false;
                // On arrival every node within Manhattan distance 3 of the target is marked
                // explored and redrawn. With the target at (4,4), (2,3) and (1,4) qualify, but
                // (1,3) at distance 4 does not.
                foreach(mapnodenewpref nn in newnodelist)
                {
                    if (Mathf.Abs(nn.node.x - target.node.x) + Mathf.Abs(nn.node.y - target.node.y) <= 3)
                    {
                        nn.node.istansuo = true;
                        nn.UpdateShow();
                    }
                }

                // The fight flag is consumed once. The action carries the coordinates of zhujue as
                // "x,y", not those of the target view.
                if (target.isfight)
                {
                    target.isfight = false;
                    SGGameManager._instance.SetAction2000("clicknode",SGManager._instance.currentMap.zhujue.x + "," + SGManager._instance.currentMap.zhujue.y);
                }
               
               }
        }
        else
        {
            // Becomes true only for a fresh left press while clicks are enabled, the retreat
            // prompt is hidden, no send is pending and no dialogue is shown. The press must also
            // fall vertically between the up and down markers.
            bool xx = false;
            if(iscanclick)
            {
                if (!chetuitipinter.activeInHierarchy)
                {
                    if (!SGGameManager._instance.isSending)
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            if (!dia.activeInHierarchy)
                            {
                                Vector3 ww = Input.mousePosition;
                                // Converted through the NGUI camera so it can be compared with the
                                // world positions of the up and down markers.
                                ww = UICamera.currentCamera.ScreenToWorldPoint(ww);

                                Debug.Log(ww + " " + up.transform.position + " " + down.transform.position);
                                Debug.Log(ww.y < up.transform.position.y);
                                Debug.Log(ww.y > down.transform.position.y);

                                if (ww.y < up.transform.position.y)
                                {
                                    if (ww.y > down.transform.position.y)
                                    {
                                        xx = true;
                                    }
                                }
                            }
                        }

                    }
                    }
            }
            

            if(xx)
            {
                Vector3 ww = Input.mousePosition;
                // Screen offset of the press from centerpos; its quadrant chooses the neighbour.
                // The isometric layout in MapNodeInit puts y−1 up-right, x+1 down-right, x−1
                // up-left and y+1 down-left. An offset of exactly zero on an axis falls into the
                // left or the lower branch.
                Vector3 d = ww - UICamera.currentCamera.WorldToScreenPoint(centerpos.transform.position);

                mapnodenewpref nn = null;
                Debug.Log("-----------");
                Debug.Log(d.x + "|" + d.y);
                if(d.x > 0)
                {
                    if(d.y > 0)
                    {
                        //右上
                        nn = GetNode((int)SGManager._instance.currentMap.zhujue.x, (int)SGManager._instance.currentMap.zhujue.y - 1);
                        // At a map edge there is no neighbour. The return leaves Update entirely,
                        // so that frame also skips the dialogue timer, team wait, compass and
                        // arrow fade.
                        if (nn == null)
                        {
                            return;
                        }
                        dir = (currentnp.transform.position - nn.transform.position).normalized;

                        ShowArrow("up");
                    }
                    else
                    {
                        //右下
                        nn = GetNode((int)SGManager._instance.currentMap.zhujue.x + 1, (int)SGManager._instance.currentMap.zhujue.y);
                        if (nn == null)
                        {
                            return;
                        }
                        dir = (currentnp.transform.position - nn.transform.position).normalized;

                        ShowArrow("right");
                    }
                }
                else
                {
                    if(d.y > 0)
                    {
                        //左上
                        nn = GetNode((int)SGManager._instance.currentMap.zhujue.x - 1, (int)SGManager._instance.currentMap.zhujue.y);

                        if (nn == null)
                        {
                            return;
                        }
                        dir = (currentnp.transform.position - nn.transform.position).normalized;

                        ShowArrow("left");
                    }
                    else
                    {
                        //左下
                        nn = GetNode((int)SGManager._instance.currentMap.zhujue.x, (int)SGManager._instance.currentMap.zhujue.y + 1);
                        if (nn == null)
                        {
                            return;
                        }
                        dir = (currentnp.transform.position - nn.transform.position).normalized;

                        ShowArrow("down");
                    }
                }
                
                

                if (nn != null)
                {
                    Debug.Log(nn.node.x + "|" + nn.node.y + "-----" + SGManager._instance.currentMap.zhujue.x + "|" + SGManager._instance.currentMap.zhujue.y);
                    target = nn;
                    // target is set before OnClick runs, and OnClick's result alone decides
                    // whether the slide starts.
                    bool zz = nn.OnClick();
                    Debug.Log("hahah");
                    ismoving = zz;
                }
            }
        }

        // During dialogue, a click first completes the typewriter line and a second click
        // advances. Without clicks, the next line follows two seconds after typing ends.
        if(status == "dia")
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (dialabel.GetComponent<TypewriterEffect>().mActive)
                {
                    dialabel.GetComponent<TypewriterEffect>().Finish();
                }
                else
                {
                    ParseDialogue();
                }
            }
            else if (!dialabel.GetComponent<TypewriterEffect>().mActive)
            {
                diaTimer += Time.deltaTime;
                if (diaTimer >= 2)
                {
                    diaTimer = 0;
                    ParseDialogue();
                }
            }
        }

        if (isteamwaitfighting)
        {
            waitfightingTimer += Time.deltaTime;
            if (waitfightingTimer > 1)
            {
                waitfightingTimer = 0;
                isteamwaitfighting = false;
                TeamWaitFighting();
            }
        }

        // The compass moves toward nextpos at one unit per second and snaps once within 0.05.
        // While moving it is turned to point from zhujue's grid cell toward GetChengchiPos, with y
        // negated because grid y grows downward on screen.
        if((zhinanzhen.transform.position - nextpos).magnitude > 0.05f)
        {
            zhinanzhen.transform.position += Time.deltaTime * (nextpos - zhinanzhen.transform.position).normalized;

            if (SGManager._instance.currentMap != null)
            {
                Vector2 dd = SGManager._instance.currentMap.GetChengchiPos() - new Vector2(SGManager._instance.currentMap.zhujue.x, SGManager._instance.currentMap.zhujue.y);
                dd = dd.normalized;
                zhinanzhen.transform.eulerAngles = new Vector3(0, 0, GetXuanzhuan(new Vector2(dd.x, -dd.y)));
            }
        }
        else
        {
            zhinanzhen.transform.position = nextpos;
        }

        // Each arrow fades by one alpha per second after ShowArrow sets it to 1, and is cleared to
        // 0 once under 0.1, so it stays visible for about 0.9 seconds.
        if(uparrow.alpha > 0.1f)
        {
            uparrow.alpha -= Time.deltaTime;
        }
        else
        {
            uparrow.alpha = 0;
        }

        if (downarrow.alpha > 0.1f)
        {
            downarrow.alpha -= Time.deltaTime;
        }
        else
        {
            downarrow.alpha = 0;
        }

        if (leftarrow.alpha > 0.1f)
        {
            leftarrow.alpha -= Time.deltaTime;
        }
        else
        {
            leftarrow.alpha = 0;
        }

        if (rightarrow.alpha > 0.1f)
        {
            rightarrow.alpha -= Time.deltaTime;
        }
        else
        {
            rightarrow.alpha = 0;
        }

    }
    private void OnEnable()
    {
        if(SGManager._instance.userziyuan.lv < 50)
        {
            zhinanzhen.SetActive(false);
        }
        else
        {
            zhinanzhen.SetActive(false);

        }
        // Refreshes the round, podi and coordinate labels each time the object is enabled; it
        // reads currentMap, which must already be set.
        UpdateShow();
    }

    /// <summary>
    /// Any value other than "left", "right" or "down", including "up", shows uparrow.
    /// </summary>
    public void ShowArrow(string fangxaing)
    {
        UISprite uu = uparrow;
        if(fangxaing == "left")
        {
            uu = leftarrow;
        }
        else if(fangxaing == "right")
        {
            uu = rightarrow;
        }
        else if(fangxaing == "down")
        {
            uu = downarrow;
        }
        else
        {

        }
        uu.gameObject.SetActive(true);
        uu.alpha = 1f;
    }

    /// <summary>
    /// Destroys the old node views and creates one view per cell of currentMap.nodes, iterating the
    /// first index as x and the second as y.
    /// </summary>
    public void MapNodeInit()
    {
        // Iterating from the last child keeps every GetChild index valid. Destroy takes effect at
        // frame end, while newnodelist is cleared at once, so GetNode never returns a view being
        // destroyed.
        for(int i = nodegrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(nodegrid.transform.GetChild(i).gameObject);
        }
        newnodelist.Clear();

        MapInfo map = SGManager._instance.currentMap;

        Node n;
        Node[,] nodes = map.nodes;
        int xx = nodes.GetLength(0);
        int yy = nodes.GetLength(1);
        for(int i = 0; i < xx; i++)
        {
            for (int j = 0; j < yy; j++)
            {
                n = nodes[i, j];
                GameObject go = NGUITools.AddChild(nodegrid, nodepref);

                go.GetComponent<mapnodenewpref>().UpdateShow(n);
                // Isometric placement: each +x step moves 45 right and 30 down, and each +y step
                // moves 45 left and 30 down. Node (2,1) lands at (45, −90).
                go.transform.localPosition = new Vector3((n.x * 45) - (n.y * 45), -(n.x * 30) - (n.y * 30), 0);
                newnodelist.Add(go.GetComponent<mapnodenewpref>());
            }
        }

        // Nodes (0,0) and (0,1) are one +y step apart, a local offset of 45 left and 30 down,
        // which dis measures in world units.
        if(GetNode(0, 1) != null)
        {
            dis = (GetNode(0,0).transform.position - GetNode(0, 1).transform.position).magnitude;
        }
        
        // View standing under zhujue, used as the origin for dir; null if no node matches.
        currentnp = GetNode((int)SGManager._instance.currentMap.zhujue.x, (int)SGManager._instance.currentMap.zhujue.y);
    }

    /// <summary>
    /// Shifts nodegrid so the view of node (x,y) lands on centerpos; that node must exist, because
    /// the null returned by GetNode would be dereferenced.
    /// </summary>
    public void SetCenter(int x,int y)
    {
        Debug.Log(x + "|" + y);
        Debug.Log(nodegrid.transform.position + "-" + (centerpos.transform.position - new Vector3(GetNode(x, y).node.x, GetNode(x, y).node.y, 0)) + "-" + centerpos.transform.position + "-" + new Vector3(GetNode(x, y).node.x, GetNode(x, y).node.y, 0));
        nodegrid.transform.position += centerpos.transform.position - GetNode(x, y).transform.position;
    }

    /// <summary>
    /// Returns the first view whose node has these coordinates, or null.
    /// </summary>
    public mapnodenewpref GetNode(int x,int y)
    {
        foreach(mapnodenewpref nn in newnodelist)
        {
            if(nn.node.x == x && nn.node.y == y)
            {
                return nn;
            }
        }

        return null;
    }

    /// <summary>
    /// Converts a direction to a heading in degrees from 0 up to 360; atan2 results below zero are
    /// shifted by 360. For example, (0,−1) gives −90, returned as 270.
    /// </summary>
    public float GetXuanzhuan(Vector2 d)
    {
        float xx = Mathf.Atan2(d.y, d.x) * 180 / 3.1415927f;
        if(xx >= 0 && xx <= 180)
        {
        }
        else
        {
            xx = 360 + xx;
        }

        return xx;
    }

    /// <summary>
    /// Places the compass 0.3 world units from zhujue toward GetChengchiPos as seen from nnode,
    /// negating y to match screen orientation.
    /// </summary>
    public void GetZhinanzhenNextpos(Node nnode)
    {
        Vector3 nn = SGManager._instance.currentMap.GetChengchiPos() - (new Vector2(nnode.x, nnode.y));
        nn = new Vector3(nn.x, -nn.y, 0);
        nn = nn.normalized;
        nextpos = zhujue.transform.position + nn * 0.3f;
    }

    public void TeamWaitFighting()
    {
        SGGameManager._instance.SetAction2000("teamwaitfighting",string.Empty);
    }

    /// <summary>
    /// Each ParseDialogue call advances diaindex, so the loop reaches the end of the queue and runs
    /// the same end-of-dialogue work a final click would.
    /// </summary>
    public void Tiaoguo()
    {
        while (status == "dia")
        {
            ParseDialogue();
        }
    }

    /// <summary>
    /// Refreshes every node's data from the map before redrawing any view.
    /// </summary>
    public void UpdateMap()
    {
        MapInfo map = SGManager._instance.currentMap;

        foreach(mapnodenewpref nn in newnodelist)
        {
            map.Updatenode(nn.node);
        }
        foreach(mapnodenewpref nn in newnodelist)
        {
            nn.UpdateShow();
        }
    }

    /// <summary>
    /// Resets the screen for a new map. Old messages, nodelist views and dialogue state are
    /// cleared, then labels and the node grid are built and centered on zhujue, and the map's
    /// opening dialogue starts.
    /// </summary>
    public void MapInit()
    {
        for(int i = msggrid.transform.childCount - 1; i >=0; i--)
        {
            GameObject.Destroy(msggrid.transform.GetChild(i).gameObject);
        }
        for(int i = nodelist.Count - 1;i >= 0; i--)
        {
            GameObject.Destroy(nodelist[i].gameObject);
        }

        nodelist.Clear();

        dialogues.Clear();
        dialogues2.Clear(); 
        msgs.Clear();
        mapoverstr = string.Empty;
        status = string.Empty;
        diastatus = string.Empty;
        vicordef = string.Empty;

        Init();
        // MapNodeInit must precede SetCenter, which looks up the node view under zhujue.
        MapNodeInit();
        SetCenter((int)SGManager._instance.currentMap.zhujue.x, (int)SGManager._instance.currentMap.zhujue.y);
        diaindex = 0;

        // diaindex is reset and dialogues cleared beforehand, so the opening dialogue starts from
        // its first entry.
        SetDialogue(SGManager._instance.currentMap.startdia);
        ParseDialogue();
        restbtn.SetActive(false);

        ZhujueQuanshenUpdate();
    }

    /// <summary>
    /// Opens the item panel unless the friend interface is active or another status is set.
    /// </summary>
    public void OnClickDaoju()
    {
        if(FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }
        if (status != string.Empty)
        {
            return;
        }
        anzhi.SetActive(true);
        tiaoguo.SetActive(false);

        daoju.SetActive(true);
        daojudescg.SetActive(false);
        UpdateDaoju();
    }

    /// <summary>
    /// Rebuilds the item list after sorting. Entries with id "nomap" are neither counted nor shown;
    /// five other entries show "5/80".
    /// </summary>
    public void UpdateDaoju()
    {
        int xx = 0;
        foreach (MapDaoju daoj in SGManager._instance.daojus)
        {
            if(daoj.id != "nomap")
            {
                xx++;
            }
        }
        daojunum.text = xx + "/80";
        for (int i = daojuGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(daojuGrid.transform.GetChild(i).gameObject);
        }

        DaojuSort();
        // status becomes "daoju" only when the panel is visible, so a refresh while it is hidden
        // does not block other actions.
        if (daoju.activeInHierarchy)
        {
            status = "daoju";
        }
        foreach (MapDaoju daoj in SGManager._instance.daojus)
        {
            if(daoj.id == "nomap")
            {
                continue;
            }
            GameObject go = NGUITools.AddChild(daojuGrid, daojupref);
            go.GetComponent<MapDaojuClick>().UpdateShow(daoj);
        }
        daojuGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Reorders SGManager's shared item list in place in three passes. First, entries with either
    /// of the two compared names move ahead of other entries. Second, entries with the second name
    /// move ahead of those. Third, entries with the first name are ordered among themselves by
    /// lower zhangjieid, then lower x, then lower y.
    /// </summary>
    public void DaojuSort()
    {
        for(int i = 0; i < SGManager._instance.daojus.Count; i++)
        {
            for(int j = 0;j < i; j++)
            {
                // For [A, B, M] with M matching, i = 2 swaps with A, giving [M, B, A]. After the
                // swap the entry at i no longer matches, so it stays put.
                if(SGManager._instance.daojus[i].name == "藏宝图" || SGManager._instance.daojus[i].name == "高级藏宝图")
                {
                    if(!(SGManager._instance.daojus[j].name == "藏宝图" || SGManager._instance.daojus[j].name == "高级藏宝图"))
                    {
                        MapDaoju dd = SGManager._instance.daojus[i];
                        SGManager._instance.daojus[i] = SGManager._instance.daojus[j];
                        SGManager._instance.daojus[j] = dd;
                    }
                }
            }
        }

        for (int i = 0; i < SGManager._instance.daojus.Count; i++)
        {
            for (int j = 0; j < i; j++)
            {
                if (SGManager._instance.daojus[i].name == "高级藏宝图")
                {
                    if ((SGManager._instance.daojus[j].name != "高级藏宝图"))
                    {
                        MapDaoju dd = SGManager._instance.daojus[i];
                        SGManager._instance.daojus[i] = SGManager._instance.daojus[j];
                        SGManager._instance.daojus[j] = dd;
                    }
                }
            }
        }

        for (int i = 0; i < SGManager._instance.daojus.Count; i++)
        {
            for (int j = 0; j < i; j++)
            {
                // Tracing zhangjieids [3, 1, 2]: i = 1 swaps to [1, 3, 2], and i = 2 swaps with
                // the 3, giving [1, 2, 3].
                if (SGManager._instance.daojus[i].name == "藏宝图" && SGManager._instance.daojus[j].name == "藏宝图")
                {
                    if(SGManager._instance.daojus[i].zhangjieid < SGManager._instance.daojus[j].zhangjieid)
                    {
                        MapDaoju dd = SGManager._instance.daojus[i];
                        SGManager._instance.daojus[i] = SGManager._instance.daojus[j];
                        SGManager._instance.daojus[j] = dd;
                    }
                    else if(SGManager._instance.daojus[i].zhangjieid == SGManager._instance.daojus[j].zhangjieid)
                    {
                        if(SGManager._instance.daojus[i].x < SGManager._instance.daojus[j].x)
                        {
                            MapDaoju dd = SGManager._instance.daojus[i];
                            SGManager._instance.daojus[i] = SGManager._instance.daojus[j];
                            SGManager._instance.daojus[j] = dd;
                        }
                        else if(SGManager._instance.daojus[i].x == SGManager._instance.daojus[j].x)
                        {
                            if(SGManager._instance.daojus[i].y < SGManager._instance.daojus[j].y)
                            {
                                MapDaoju dd = SGManager._instance.daojus[i];
                                SGManager._instance.daojus[i] = SGManager._instance.daojus[j];
                                SGManager._instance.daojus[j] = dd;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Closes the item panel and returns to the idle status.
    /// </summary>
    public void DaojuBack()
    {
        status = string.Empty;
        daoju.SetActive(false);
        anzhi.SetActive(false);
    }

    /// <summary>
    /// Starts a dialogue: it clears the speaker lines, sets status "dia" and shows the panel before
    /// any check. When the player's chapter index is past this map's zhangjieId, nothing is queued;
    /// with an empty queue the next ParseDialogue ends the dialogue at once.
    /// </summary>
    public void SetDialogue(string s)
    {
        anzhi.SetActive(true);
        dialogues2.Clear();
        for (int i = diaGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(diaGrid.transform.GetChild(i).gameObject);
        }

        status = "dia";
        dia.SetActive(true);

        if (SGManager._instance.userziyuan.GetZhangjieIndex() > SGManager._instance.currentMap.zhangjieId)
        {
            return;
        }
        // The skip button is hidden for zhangjieId above 100.
        if(SGManager._instance.currentMap.zhangjieId > 100)
        {
            tiaoguo.SetActive(false);
        }
        else
        {
            tiaoguo.SetActive(true);
        }

        Debug.Log(SGManager._instance.userziyuan.GetZhangjieIndex() + "|" + SGManager._instance.currentMap.zhangjieId);

        // "a:hi;b:yo" queues two entries. A trailing semicolon adds an empty entry, which shows as
        // a line with an empty speaker.
        string[] dds = s.Split(';');
        foreach (string str in dds)
        {
            dialogues.Add(str);
        }
    }

    /// <summary>
    /// Handles only "vic" and "def": each clears the flag, calls MapOver and shows the result
    /// screen as a win or a loss. Any other value is left for ParseDialogue.
    /// </summary>
    public void CheckMapOver()
    {
        Debug.Log(mapoverstr);
        if(mapoverstr == "vic")
        {
            mapoverstr = string.Empty;
            //挑战成功
            SGManager._instance.MapOver();
            ZhandouResultManager._instance.UpdateShow(true, string.Empty);
        }
        else if(mapoverstr == "def")
        {
            mapoverstr = string.Empty;
            SGManager._instance.MapOver();
            mapoverstr = string.Empty;
            //挑战失败
            ZhandouResultManager._instance.UpdateShow(false, string.Empty);
        }
    }

    /// <summary>
    /// name:word;
    /// </summary>
    public void ParseDialogue()
    {
        // Does nothing outside the "dia" status, so stray clicks and Tiaoguo's loop stop once the
        // dialogue has ended.
        if(status != "dia")
        {
            return;
        }
        Debug.Log(diaindex + "|" + dialogues.Count);
        // End of queue: the panel closes first, then a pending fight starts, then the map-over
        // check runs. After that, "bdef" or a finished fight sends checknode, but only from the
        // team leader when in a team, or always when solo.
        if (diaindex >= dialogues.Count)
        {
            diaindex = 0;
            status = string.Empty;
            dialogues.Clear();
            dia.SetActive(false);
            if(diastatus == "fight")
            {
                DelayFight();
                diastatus = string.Empty;
            }
            anzhi.SetActive(false);

            CheckMapOver();

            if(mapoverstr == "bdef")
            {
                mapoverstr = string.Empty;
                isfightover = true;
            }
            Debug.Log(isfightover);
            if(isfightover)
            {
                isfightover = false;
                mapnodenewpref nn = GetCurrentNode();
                if(nn != null)
                {
                    Debug.Log(1);
                    if(SGManager._instance.currenTeam != null)
                    {
                        Debug.Log(11);
                        if (SGManager._instance.currenTeam.teamleaderUid == SGManager._instance.id)
                        {
                            Debug.Log(111);
                            SGGameManager._instance.SetAction2000("checknode", string.Empty);
                        }
                    }
                    else
                    {
                        SGGameManager._instance.SetAction2000("checknode", string.Empty);
                    }
                    
                }
                
            }
            return;
        }

        string s1 = dialogues[diaindex];
        // Only the text between the first and second colon is shown; "A:x:y" displays "x".
        string[] ss1 = s1.Split(':');
        // The shown lines are cleared when the speaker changes or dialogues2 holds more than two
        // entries.
        if(dialogues2.Count > 2 || ss1[0] != diaName.text)
        {
            dialogues2.Clear();
            for (int i = diaGrid.transform.childCount - 1; i >= 0; i--)
            {
                GameObject.Destroy(diaGrid.transform.GetChild(i).gameObject);
            }
        }

        diaName.text = ss1[0];
        // The portrait sprite name is the speaker text with "icon" appended.
        diatouxiang.spriteName = ss1[0] + "icon";
        dialabel.text = ss1.Length > 1 ? ss1[1] : string.Empty;
        dialabel.GetComponent<TypewriterEffect>().ResetToBeginning();
        diaindex++;
    }

    /// <summary>
    /// Adds a coloured log line. When ind reaches max, the last message of a batch, the oldest
    /// lines are removed while more than six remain. At most min(7, Count − max) are removed per
    /// pass. With ten messages and max 1, seven are removed and three remain, then the new line
    /// makes four.
    /// </summary>
    public void AddMsg(string s,string co = "w",int ind = 1,int max = 1)
    {
        int xx = 7;
        if(xx > msgs.Count - max)
        {
            xx = msgs.Count - max;
        }
        Debug.Log(xx + "...." + ind + "....." + max);
        if (ind >= max)
        {
            while (msgs.Count > 6 && xx > 0)
            {
                for (int i = xx - 1; i >= 0; i--)
                {
                    Destroy(msggrid.transform.GetChild(i).gameObject);
                    msgs.Remove(msgs[i]);
                }
            }
        }
        GameObject go = NGUITools.AddChild(msggrid, msgpref);
        go.GetComponent<UILabel>().text = s;
        // "w", "r" and "y" select white, red or yellow; any other code keeps the prefab's colour.
        if(co == "w")
        {
            go.GetComponent<UILabel>().color = Color.white;
        }
        else if(co == "r")
        {
            go.GetComponent<UILabel>().color = Color.red;
        }
        else if(co == "y")
        {
            go.GetComponent<UILabel>().color = Color.yellow;
        }
        msgs.Add(s);
        msggrid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void NodesMapOpen()
    {
        smallmapInter.SetActive(false);
        nodeInter.SetActive(true);
    }

    /// <summary>
    /// Switches to the small map, under the same friend-interface and status guards as the item
    /// panel.
    /// </summary>
    public void SmallMapOpen()
    {
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }
        if (status != string.Empty)
        {
            return;
        }
        nodeInter.SetActive(false);
        smallmapInter.SetActive(true);
        UpdateSmallmap();
    }

    /// <summary>
    /// Fills every map label, including the viccon and defcon texts that UpdateShow does not
    /// refresh.
    /// </summary>
    public void Init()
    {
        viccon.text = SGManager._instance.currentMap.viccon;
        defcon.text = SGManager._instance.currentMap.defcon;
        round.text = SGManager._instance.currentMap.round + "/" + SGManager._instance.currentMap.roundMax;
        podi.text = SGManager._instance.currentMap.podi + "/" + SGManager._instance.currentMap.podiMax;
        zuobiao.text = SGManager._instance.currentMap.zhujue.x + "," + SGManager._instance.currentMap.zhujue.y;
    }

    public void UpdateShow()
    {
        round.text = SGManager._instance.currentMap.round + "/" + SGManager._instance.currentMap.roundMax;
        podi.text = SGManager._instance.currentMap.podi + "/" + SGManager._instance.currentMap.podiMax;
        zuobiao.text = SGManager._instance.currentMap.zhujue.x + "," + SGManager._instance.currentMap.zhujue.y;
    }

    /// <summary>
    /// Rebuilds the small map, with nodes indexed [column j, row i]. A name is shown only for
    /// explored nodes or the three listed types; others show "??".
    /// </summary>
    public void UpdateSmallmap()
    {
        for(int i = smallmap.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(smallmap.transform.GetChild(i).gameObject);
        }

        MapInfo map = SGManager._instance.currentMap;
        GameObject man = null;
        for (int i = 0; i < map.hang;i++)
        {
            for(int j = 0; j < map.lie; j++)
            {
                GameObject go = NGUITools.AddChild(smallmap, smallmapnode);
                if(map.nodes[j,i].istansuo || map.nodes[j,i].type == "城池" || map.nodes[j, i].type == "村庄" || map.nodes[j, i].type == "营寨")
                {
                    go.GetComponent<UILabel>().text = map.nodes[j, i].name;
                }
                else
                {
                    go.GetComponent<UILabel>().text = "??";
                }

                // Integer halving centres odd sizes exactly. With lie = 5, columns sit at −0.32 to
                // 0.32; with lie = 4, (4−1)/2 is 1, so they run from −0.16 to 0.32. Rows are 0.04
                // apart.
                go.transform.position = smallmap.transform.position + new Vector3((j - (map.lie - 1) / 2) * 0.16f, ((map.hang - 1) / 2 - i) * 0.04f, 0);
                if(j == map.zhujue.x && i == map.zhujue.y)
                {
                    GameObject manman = NGUITools.AddChild(smallmap, smallmapman);
                    manman.transform.position = go.transform.position;
                    man = manman;
                }

                // Red markers flag nodes holding enemies, except the three excluded types.
                if(map.nodes[j,i].enemylist.Count != 0 && map.nodes[j, i].type != "城池" && map.nodes[j, i].type != "营寨" && map.nodes[j, i].type != "森林")
                {
                    GameObject manman = NGUITools.AddChild(smallmap, smallmapman);
                    manman.transform.position = go.transform.position;
                    manman.GetComponent<UISprite>().color = new Color(1, 0, 0);
                }
            }
        }
        // Moves the whole small map so the zhujue marker sits on smallmapcenter; zhujue must lie
        // inside the grid, or man stays null.
        smallmap.transform.position += smallmapcenter.transform.position - man.transform.position;
    }

    /// <summary>
    /// Starts the four-direction view: the current node sits at the nodes origin with zhujue on
    /// top, then its four neighbours are built around it.
    /// </summary>
    public void InitNodes()
    {
        nodelist.Clear();

        MapInfo map = SGManager._instance.currentMap;

        GameObject go = NGUITools.AddChild(nodes, pref);
        Node n = map.GetCurrentNode();
        go.GetComponent<MapNodePref>().UpdateShow(n);
        go.transform.position = nodes.transform.position;

        zhujue.transform.position = nodes.transform.position;

        nodelist.Add(go.GetComponent<MapNodePref>());
        Build4fangxiang();
    }

    public void Build4fangxiang()
    {
        BuildLeft();
        BuildRight();
        BuildUp();
        BuildDown();
    }

    /// <summary>
    /// Builds the neighbour view lrdis to the left of the current node view and marks that node
    /// explored; nothing happens at an edge. Views built after the initial setup play Chuxian. A
    /// current node view must exist in nodelist.
    /// </summary>
    public void BuildLeft(bool isinit = true)
    {
        MapInfo map = SGManager._instance.currentMap;
        Node n = map.GetCurrentLeftNode();

        if(n != null)
        {
            n.istansuo = true;
            GameObject go = NGUITools.AddChild(nodes, pref);
            go.GetComponent<MapNodePref>().UpdateShow(n);

            nodelist.Add(go.GetComponent<MapNodePref>());

            go.transform.position = GetCurrentNodePref().transform.position + Vector3.left * lrdis;

            if(!isinit)
            {
                go.GetComponent<MapNodePref>().Chuxian();
            }
        }
        
    }

    public void BuildRight(bool isinit = true)
    {
        MapInfo map = SGManager._instance.currentMap;
        Node n = map.GetCurrentRightNode();

        if (n != null)
        {
            n.istansuo = true;
            GameObject go = NGUITools.AddChild(nodes, pref);
            go.GetComponent<MapNodePref>().UpdateShow(n);

            nodelist.Add(go.GetComponent<MapNodePref>());

            go.transform.position = GetCurrentNodePref().transform.position + Vector3.right * lrdis;

            if (!isinit)
            {
                go.GetComponent<MapNodePref>().Chuxian();
            }
        }
    }

    public void BuildUp(bool isinit = true)
    {
        MapInfo map = SGManager._instance.currentMap;
        Node n = map.GetCurrentUpNode();

        if (n != null)
        {
            n.istansuo = true;
            GameObject go = NGUITools.AddChild(nodes, pref);
            go.GetComponent<MapNodePref>().UpdateShow(n);

            nodelist.Add(go.GetComponent<MapNodePref>());

            go.transform.position = GetCurrentNodePref().transform.position + Vector3.up * uddis;

            if (!isinit)
            {
                go.GetComponent<MapNodePref>().Chuxian();
            }
        }
    }

    public void BuildDown(bool isinit = true)
    {
        MapInfo map = SGManager._instance.currentMap;
        Node n = map.GetCurrentDownNode();

        if (n != null)
        {
            n.istansuo = true;
            GameObject go = NGUITools.AddChild(nodes, pref);
            go.GetComponent<MapNodePref>().UpdateShow(n);

            nodelist.Add(go.GetComponent<MapNodePref>());

            go.transform.position = GetCurrentNodePref().transform.position + Vector3.down * uddis;

            if (!isinit)
            {
                go.GetComponent<MapNodePref>().Chuxian();
            }
        }
    }

    /// <summary>
    /// True for the current node and its four orthogonal neighbours (Manhattan distance at most 1).
    /// </summary>
    public bool IsXianglin(Node n)
    {
        Node z = GetCurrentNodePref().node;
        int xx = z.x - n.x;
        int yy = z.y - n.y;
        if(Mathf.Abs(xx) + Mathf.Abs(yy) <= 1)
        {
            return true;
        }
        return false;
    }

    public mapnodenewpref GetCurrentNode()
    {
        foreach(mapnodenewpref nn in newnodelist)
        {
            if(nn.node.x == SGManager._instance.currentMap.zhujue.x && nn.node.y == SGManager._instance.currentMap.zhujue.y)
            {
                return nn;
            }
        }
        return null;
    }

    public MapNodePref GetCurrentNodePref()
    {
        foreach(MapNodePref mnp in nodelist)
        {
            if(mnp.node.x == SGManager._instance.currentMap.zhujue.x && mnp.node.y == SGManager._instance.currentMap.zhujue.y)
            {
                return mnp;
            }
        }
        return null;
    }

    /// <summary>
    /// Steps the four-direction view. Views not adjacent to the current node play Xiaoshi, and all
    /// views shift. New left, up and down neighbours are built, and those not already moving get
    /// the same shift in the second pass. Right, Up and Down follow the same order with their own
    /// sides.
    /// </summary>
    public void Left()
    {
        foreach(MapNodePref mnp in nodelist)
        {
            if(!IsXianglin(mnp.node))
            {
                mnp.Xiaoshi();
            }
            mnp.ToRight();
        }

        BuildLeft(false);
        BuildUp(false);
        BuildDown(false);

        foreach (MapNodePref mnp in nodelist)
        {
            if(!mnp.ismove)
            {
                mnp.ToRight();
            }
        }
    }

    public void Right()
    {
        foreach (MapNodePref mnp in nodelist)
        {
            if (!IsXianglin(mnp.node))
            {
                mnp.Xiaoshi();
            }
            mnp.ToLeft();
        }

        BuildRight(false);
        BuildUp(false);
        BuildDown(false);

        foreach (MapNodePref mnp in nodelist)
        {
            if (!mnp.ismove)
            {
                mnp.ToLeft();
            }
        }
    }

    public void Up()
    {
        foreach (MapNodePref mnp in nodelist)
        {
            if (!IsXianglin(mnp.node))
            {
                mnp.Xiaoshi();
            }
            mnp.ToDown();
        }

        BuildRight(false);
        BuildLeft(false);
        BuildUp(false);

        foreach (MapNodePref mnp in nodelist)
        {
            if (!mnp.ismove)
            {
                mnp.ToDown();
            }
        }
    }

    public void Down()
    {
        foreach (MapNodePref mnp in nodelist)
        {
            if (!IsXianglin(mnp.node))
            {
                mnp.Xiaoshi();
            }
            mnp.ToUp();
        }

        BuildRight(false);
        BuildLeft(false);
        BuildDown(false);

        foreach(MapNodePref mnp in nodelist)
        {
            if(!mnp.ismove)
            {
                mnp.ToUp();
            }
        }
    }

    /// <summary>
    /// delaypa is handed to OpenZhandou when the dialogue before a fight ends; delayaction is only
    /// stored here.
    /// </summary>
    public string delaypa = string.Empty;
    public string delayaction = string.Empty;

    public void DelayFight()
    {
        SGManager._instance.OpenZhandou(delaypa);
    }

    public string zhandouoverpa = string.Empty;
    /// <summary>
    /// After a fight, a pending after-fight dialogue is played and cleared, and nothing else
    /// happens. Otherwise a checknode request goes out, as in ParseDialogue's end-of-queue
    /// handling.
    /// </summary>
    public void ZhandouOverDia()
    {
        if(zhandouoverpa != string.Empty)
        {
            SetDialogue(zhandouoverpa);
            ParseDialogue();
            zhandouoverpa = string.Empty;
            return;
        }

        mapnodenewpref nn = GetCurrentNode();
        if (nn != null)
        {            
            if (SGManager._instance.currenTeam != null)
            {
                if (SGManager._instance.currenTeam.teamleaderUid == SGManager._instance.id)
                {
                    UnityEngine.Debug.Log("22");
                    SGGameManager._instance.SetAction2000("checknode", string.Empty);
                }
            }
            else
            {
                UnityEngine.Debug.Log("222");
                SGGameManager._instance.SetAction2000("checknode", string.Empty);
            }
        }

    }

    /// <summary>
    /// Requests rest only at the two listed node types and only when HP is not already full;
    /// otherwise a log line explains why. After the guards pass, the labels refresh and
    /// xiaoquanInter is hidden whatever the outcome.
    /// </summary>
    public void Rest()
    {
        if (status != string.Empty)
        {
            return;
        }
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }
        if (SGManager._instance.currentMap.GetCurrentNode().type == "营寨" || SGManager._instance.currentMap.GetCurrentNode().type == "城池")
        {
            if (!SGManager._instance.currentMap.IsMaxHp())
            {
                SGGameManager._instance.SetAction2000("rest", string.Empty);
            }
            else
            {
                AddMsg("士兵体力已经恢复最大", "w");
            }
        }
        else
        {
            AddMsg("城池，营寨和祠中休息可以让士兵恢复体力", "w");
        }
        UpdateShow();

        FriendsManager._instance.xiaoquanInter.SetActive(false);
    }

    /// <summary>
    /// Queues the pre-fight dialogue and stores the fight parameter. The fight opens only when that
    /// dialogue runs out; if SetDialogue queued nothing, the first ParseDialogue opens it at once.
    /// </summary>
    public void Fight(string d,string s,string ac)
    {
        Debug.Log(ac);
        SetDialogue(d);
        delaypa = s;
        diastatus = "fight";
        delayaction = ac;
        ParseDialogue();
    }

    /// <summary>
    /// Sends the retreat request and hides the confirmation prompt, under the usual idle-status and
    /// friend-interface guards.
    /// </summary>
    public void Chetui()
    {
        if (status != string.Empty)
        {
            return;
        }
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }
        SGGameManager._instance.SetAction2000("chetui", string.Empty);
        chetuitipinter.SetActive(false);
    }

    /// <summary>
    /// Only the two named item kinds are sent for use; any other item shows a tip. The description
    /// panel closes either way, and currentdaoju must already be set.
    /// </summary>
    public void UseDaoju()
    {
        if (currentdaoju.name == "藏宝图" || currentdaoju.name == "高级藏宝图")
        {
            SGGameManager._instance.SetAction2000("usedaoju", currentdaoju.id);
            _instance.daojudescg.SetActive(false);
        }
        else
        {
            GameSTipManager._intance.Add("此道具不可使用");
            _instance.daojudescg.SetActive(false);
        }
    }

    public void DropDaoju()
    {
        SGGameManager._instance.SetAction2000("dropdaoju", currentdaoju.id);
        _instance.daojudescg.SetActive(false);
    }

    /// <summary>
    /// While this prompt is active, Update ignores taps on the map.
    /// </summary>
    public GameObject chetuitipinter;
    public void OnClickChetui()
    {
        chetuitipinter.SetActive(true);
    }

    public void CloseChetuiTip()
    {
        chetuitipinter.SetActive(false);
    }

    
}
