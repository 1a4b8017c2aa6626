using System;
using System.Collections.Generic;

//战斗中的武将
public class ZhandouWujiang
{
    public string id;
    public string name;
    public int poscode;
    public int teamcode;
    // hp is the full-bar value, hpmaxnow the current upper limit (it can drop below hp) and hpnow
    // the soldiers left.
    public int hp;
    public int hpnow;
    public int hpmaxnow;
    public int str;
    public int def;
    public int spd;
    public int crt;
    public int crtd;
    public int hit;
    public int resist;
    public string pro = string.Empty;
    public int cp;
    // Action bar out of 1,000,000.
    public int atbar;
    public string status = "normal";
    public bool isboss;
    public string jianghun = string.Empty;
    public ZhandouSkill skill1;
    public ZhandouSkill skill2;
    public ZhandouSkill skill3;
    public ZhandouSkill skillsp;
    public List<Buff> buffs = new List<Buff>();

    /// <summary>
    /// Record is id,name,poscode,teamcode,hp,hpnow,hpmaxnow,str,def,spd,crt,crtd,hit,resist,pro,cp,
    /// atbar,status,isboss,jianghun,skill1,skill2,skill3,skillsp[,buffs], as ZdwjToString writes it.
    /// isboss is 1 or 0; each skill is a ZhandouSkill record (empty for no skill); buffs are Buff
    /// records joined by '|'. No field may hold ',', '_', '=', '#' or '$', which the battle and map
    /// records around it split on. A record of fewer than 24 fields is the short form name,key,level
    /// read as the two-string constructor reads it with no suffix.
    /// </summary>
    public ZhandouWujiang(string info)
    {
        string[] ss = info.Split(',');
        if (ss.Length < 24)
        {
            InitByName(ss, string.Empty);
            return;
        }
        id = ss[0];
        name = ss[1];
        poscode = int.Parse(ss[2]);
        teamcode = int.Parse(ss[3]);
        hp = int.Parse(ss[4]);
        hpnow = int.Parse(ss[5]);
        hpmaxnow = int.Parse(ss[6]);
        str = int.Parse(ss[7]);
        def = int.Parse(ss[8]);
        spd = int.Parse(ss[9]);
        crt = int.Parse(ss[10]);
        crtd = int.Parse(ss[11]);
        hit = int.Parse(ss[12]);
        resist = int.Parse(ss[13]);
        pro = ss[14];
        cp = int.Parse(ss[15]);
        atbar = int.Parse(ss[16]);
        status = ss[17];
        isboss = ss[18] == "1";
        jianghun = ss[19];
        skill1 = new ZhandouSkill(ss[20]);
        skill2 = new ZhandouSkill(ss[21]);
        skill3 = new ZhandouSkill(ss[22]);
        skillsp = new ZhandouSkill(ss[23]);
        if (ss.Length > 24)
        {
            foreach (string b in ss[24].Split('|'))
            {
                if (b != string.Empty)
                {
                    AddBuff(new Buff(b));
                }
            }
        }
    }

    /// <summary>
    /// Short form name,key,level (the map's own parties and enemies, e.g. "曹操,曹操1,50"). The unit is
    /// looked up as key + houzhui in the enemy table (sgenemyinfo, lines
    /// key,pro,hp,str,def,spd,crt,crtd,hit,resist,skill1,skill2,skill3,skillsp,jianghun,isboss, the
    /// stats of level 50) and its skills by name in the skill table (sgskillinfo, ZhandouSkill
    /// records). hp, str and def scale with level: level 25 has half the table's values. The unit
    /// starts at full soldiers with no position or team; the caller sets those.
    /// </summary>
    public ZhandouWujiang(string info, string houzhui)
    {
        InitByName(info.Split(','), houzhui);
    }

    private void InitByName(string[] ss, string houzhui)
    {
        name = ss[0];
        id = (ss.Length > 1 ? ss[1] : ss[0]) + houzhui;
        int level = 50;
        if (ss.Length > 2 && ss[2] != string.Empty)
        {
            level = int.Parse(ss[2]);
        }
        skill1 = new ZhandouSkill(string.Empty);
        skill2 = new ZhandouSkill(string.Empty);
        skill3 = new ZhandouSkill(string.Empty);
        skillsp = new ZhandouSkill(string.Empty);

        string line = SGManager._instance != null ? SGManager._instance.GetEnemyinfoByName(id).Trim() : string.Empty;
        string[] e = line.Split(',');
        if (e.Length >= 16)
        {
            pro = e[1];
            hp = int.Parse(e[2]) * level / 50;
            str = int.Parse(e[3]) * level / 50;
            def = int.Parse(e[4]) * level / 50;
            spd = int.Parse(e[5]);
            crt = int.Parse(e[6]);
            crtd = int.Parse(e[7]);
            hit = int.Parse(e[8]);
            resist = int.Parse(e[9]);
            skill1 = SkillByName(e[10]);
            skill2 = SkillByName(e[11]);
            skill3 = SkillByName(e[12]);
            skillsp = SkillByName(e[13]);
            jianghun = e[14];
            isboss = e[15] == "1";
        }
        hpnow = hp;
        hpmaxnow = hp;
    }

    private static ZhandouSkill SkillByName(string n)
    {
        if (n == string.Empty || SGManager._instance == null)
        {
            return new ZhandouSkill(string.Empty);
        }
        return new ZhandouSkill(SGManager._instance.GetSkillinfoByName(n).Trim());
    }

    // Buffs of one type are kept once with a stack count, as the battle screen keeps them.
    private void AddBuff(Buff b)
    {
        foreach (Buff bf in buffs)
        {
            if (bf.type == b.type)
            {
                bf.num++;
                return;
            }
        }
        b.num = 1;
        buffs.Add(b);
    }

    // A buff counts once per stack; a buff that was never counted is one stack.
    private static int Cengshu(Buff b)
    {
        return b.num > 1 ? b.num : 1;
    }

    /// <summary>
    /// Attack with buffs: percentage buffs add up (str, sstr, zuiwo, strsp, longqi, juesi, xiliang,
    /// jibian, xiaoji, shelie, yunchou, danqi, 阵营 raise; destr, desstr lower; zhanyi raises by its
    /// level: 5, 7, 9, 11, 15%), then yzyy adds flat attack. Never below 0. E.g. 200 with str 20 and
    /// destr 10 gives 220.
    /// </summary>
    public int GetStr()
    {
        int per = 0;
        int flat = 0;
        foreach (Buff b in buffs)
        {
            int n = b.str * Cengshu(b);
            switch (b.type)
            {
                case "str": case "sstr": case "zuiwo": case "strsp": case "longqi": case "juesi":
                case "xiliang": case "jibian": case "xiaoji": case "shelie": case "yunchou":
                case "danqi": case "阵营":
                    per += n;
                    break;
                case "destr": case "desstr":
                    per -= n;
                    break;
                case "yzyy":
                    flat += n;
                    break;
                case "zhanyi":
                    per += ZhanyiAttup(b.str);
                    break;
            }
        }
        return Math.Max(0, str * (100 + per) / 100 + flat);
    }

    // The attack raise of a zhanyi buff of the given level, as its description shows it.
    private static int ZhanyiAttup(int level)
    {
        if (level == 2) return 7;
        if (level == 3) return 9;
        if (level == 4) return 11;
        if (level == 5) return 15;
        return 5;
    }

    /// <summary>
    /// Defence with buffs: def, sdef, defwz and 阵营 raise and dedef, desdef lower it by percent;
    /// shenwei adds flat defence. Never below 0.
    /// </summary>
    public int GetDef()
    {
        int per = 0;
        int flat = 0;
        foreach (Buff b in buffs)
        {
            int n = b.str * Cengshu(b);
            switch (b.type)
            {
                case "def": case "sdef": case "defwz": case "阵营":
                    per += n;
                    break;
                case "dedef": case "desdef":
                    per -= n;
                    break;
                case "shenwei":
                    flat += n;
                    break;
            }
        }
        return Math.Max(0, def * (100 + per) / 100 + flat);
    }

    /// <summary>
    /// Speed with buffs, all flat: spd, sspd, spdlw and 阵营 add, despd and dehuchispd subtract.
    /// Never below 0.
    /// </summary>
    public int GetSpd()
    {
        int flat = 0;
        foreach (Buff b in buffs)
        {
            int n = b.str * Cengshu(b);
            switch (b.type)
            {
                case "spd": case "sspd": case "spdlw": case "阵营":
                    flat += n;
                    break;
                case "despd": case "dehuchispd":
                    flat -= n;
                    break;
            }
        }
        return Math.Max(0, spd + flat);
    }

    /// <summary>
    /// Critical rate in percent with buffs: crt, crtsp, zhiming and biyue add points, decrt takes
    /// them away. Kept within 0 to 100.
    /// </summary>
    public int GetCrt()
    {
        int flat = 0;
        foreach (Buff b in buffs)
        {
            int n = b.str * Cengshu(b);
            switch (b.type)
            {
                case "crt": case "crtsp": case "zhiming": case "biyue":
                    flat += n;
                    break;
                case "decrt":
                    flat -= n;
                    break;
            }
        }
        return Math.Min(100, Math.Max(0, crt + flat));
    }

    /// <summary>
    /// Critical damage in percent with buffs: yongguan and crtd add points, decrtd takes them away.
    /// Never below 0.
    /// </summary>
    public int GetCrd()
    {
        int flat = 0;
        foreach (Buff b in buffs)
        {
            int n = b.str * Cengshu(b);
            switch (b.type)
            {
                case "yongguan": case "crtd":
                    flat += n;
                    break;
                case "decrtd":
                    flat -= n;
                    break;
            }
        }
        return Math.Max(0, crtd + flat);
    }

    /// <summary>
    /// Strategy hit in percent with hit buffs added. dehit is a chance to miss, not a loss of
    /// strategy hit, so it is not counted. Never below 0.
    /// </summary>
    public int GetHit()
    {
        int flat = 0;
        foreach (Buff b in buffs)
        {
            if (b.type == "hit")
            {
                flat += b.str * Cengshu(b);
            }
        }
        return Math.Max(0, hit + flat);
    }

    /// <summary>
    /// Strategy resistance in percent: resist buffs add, deresist buffs subtract. Never below 0.
    /// </summary>
    public int GetResist()
    {
        int flat = 0;
        foreach (Buff b in buffs)
        {
            int n = b.str * Cengshu(b);
            if (b.type == "resist")
            {
                flat += n;
            }
            else if (b.type == "deresist")
            {
                flat -= n;
            }
        }
        return Math.Max(0, resist + flat);
    }

    /// <summary>
    /// The power points the unit can spend: cp kept within the three pips the screen shows (0 to 3).
    /// </summary>
    public int GetCp()
    {
        return Math.Min(3, Math.Max(0, cp));
    }

    /// <summary>
    /// Adds n soldiers (a negative n takes them away), keeping hpnow within 0 and hpmaxnow, and
    /// returns the change actually made. E.g. hpnow 700 of hpmaxnow 800 healed by 200 becomes 800
    /// and returns 100.
    /// </summary>
    public int AdHp(int n)
    {
        int old = hpnow;
        hpnow += n;
        if (hpnow > hpmaxnow)
        {
            hpnow = hpmaxnow;
        }
        if (hpnow < 0)
        {
            hpnow = 0;
        }
        return hpnow - old;
    }

    /// <summary>
    /// Applies an attribute change "poscode+field+value[+field+value…]": each named field takes the
    /// new value (hp, hpnow, hpmaxnow, str, def, spd, crt, crtd, hit, resist, cp, atbar are numbers;
    /// pro, status, jianghun are text; isboss is 1 or 0). The poscode and unknown fields are skipped.
    /// </summary>
    public void UpdateShuxing(string info)
    {
        string[] ss = info.Split('+');
        for (int i = 1; i + 1 < ss.Length; i += 2)
        {
            string v = ss[i + 1];
            switch (ss[i])
            {
                case "hp": hp = int.Parse(v); break;
                case "hpnow": hpnow = int.Parse(v); break;
                case "hpmaxnow": hpmaxnow = int.Parse(v); break;
                case "str": str = int.Parse(v); break;
                case "def": def = int.Parse(v); break;
                case "spd": spd = int.Parse(v); break;
                case "crt": crt = int.Parse(v); break;
                case "crtd": crtd = int.Parse(v); break;
                case "hit": hit = int.Parse(v); break;
                case "resist": resist = int.Parse(v); break;
                case "cp": cp = int.Parse(v); break;
                case "atbar": atbar = int.Parse(v); break;
                case "pro": pro = v; break;
                case "status": status = v; break;
                case "jianghun": jianghun = v; break;
                case "isboss": isboss = v == "1"; break;
            }
        }
    }

    /// <summary>
    /// The first buff of that type, or null.
    /// </summary>
    public Buff GetBuffByType(string type)
    {
        foreach (Buff b in buffs)
        {
            if (b.type == type)
            {
                return b;
            }
        }
        return null;
    }

    /// <summary>
    /// The buffs as Buff records joined by '|', a stacked buff written once per stack, so the battle
    /// screen counts the same stacks when it reads them back. Empty when there are none.
    /// </summary>
    public string BuffsToString()
    {
        string result = string.Empty;
        foreach (Buff b in buffs)
        {
            for (int i = 0; i < Cengshu(b); i++)
            {
                if (result != string.Empty)
                {
                    result += "|";
                }
                result += b.BuffToString();
            }
        }
        return result;
    }

    /// <summary>
    /// Writes the full record in the order the one-string constructor reads it.
    /// </summary>
    public string ZdwjToString()
    {
        return id + "," + name + "," + poscode + "," + teamcode + "," + hp + "," + hpnow + "," + hpmaxnow + ","
            + str + "," + def + "," + spd + "," + crt + "," + crtd + "," + hit + "," + resist + ","
            + pro + "," + cp + "," + atbar + "," + status + "," + (isboss ? "1" : "0") + "," + jianghun + ","
            + SkillToStr(skill1) + "," + SkillToStr(skill2) + "," + SkillToStr(skill3) + "," + SkillToStr(skillsp) + ","
            + BuffsToString();
    }

    // A skill in the form ZhandouSkill reads, its attacks included; empty for no skill.
    private static string SkillToStr(ZhandouSkill zs)
    {
        if (zs == null || zs.skillname == string.Empty)
        {
            return string.Empty;
        }
        string s = zs.SkillToString();
        for (int i = 0; i < zs.attacks.Count; i++)
        {
            s += (i == 0 ? "+" : ".") + zs.attacks[i].shiji;
            foreach (string x in zs.attacks[i].xiaoguos)
            {
                s += "*" + x;
            }
        }
        return s;
    }

    /// <summary>
    /// The sprite key of a general who has no art of his own: the profession's portrait.
    /// </summary>
    public string GetIcon()
    {
        return Wujiang.GetIcons(pro, name);
    }

    /// <summary>
    /// The full-body sprite key: the general's own name when he has his own art, else the icon.
    /// </summary>
    public string GetQuanshen()
    {
        return IsSp() ? name : GetIcon();
    }

    /// <summary>
    /// True for the generals who have art of their own, the same list as Wujiang.IsSp.
    /// </summary>
    public bool IsSp()
    {
        return Wujiang.IsSps(name);
    }

    /// <summary>
    /// True when w fights on the same side (the unit itself included). Units of one teamcode are
    /// always on one side. In player-versus-player battles (modes starting with "pvp") every
    /// teamcode is its own side; otherwise all teamcodes below 10 are the players' side and 10 and
    /// above the enemy's.
    /// </summary>
    public bool IsTeamMate(ZhandouWujiang w)
    {
        if (w == null)
        {
            return false;
        }
        if (w.teamcode == teamcode)
        {
            return true;
        }
        if (ZhandouManager._instance != null && ZhandouManager._instance.zhandoutype != null
            && ZhandouManager._instance.zhandoutype.StartsWith("pvp", StringComparison.Ordinal))
        {
            return false;
        }
        return (teamcode < 10) == (w.teamcode < 10);
    }
}
