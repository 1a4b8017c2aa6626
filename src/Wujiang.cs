/*
 * Holds one character record parsed from delimited strings and derives values from it: an
 * effective level, two stacked ranking values, training experience, a level-up preview, skill-rank
 * checks, a score built from level, star and special-skill rank, and sprite names. The main
 * constructor splits on underscores into fixed positions, resolves six slot ids through SGManager,
 * then lets the matching WujiangInfoSkill merge its templates into the skill strings, so
 * SGManager._instance must be ready first. The colon-separated constructor instead builds the
 * slots from embedded Jianghun strings. Skill strings are '='-separated with the current rank at
 * index 1, which IsSkillMan and GetWcd both read.
 */
using System;
using UnityEngine;

//武将类
public class Wujiang
{
    //武将id
    public string id;
    //武将名
    public string name;
    public int level;
    public int star;
    /// <summary>
    /// Treated as a count: IsSkillMan checks it against 0, and GetJiaquan multiplies it by 500000.
    /// </summary>
    public int isJuexing;
    public int exp;
    //武将品阶 ur sr n sp
    public string ur;
    //武将属性
    public int str;
    public int def;
    public int hp;
    public int spd;
    public int crt;
    public int crtd;
    public int hit;
    public int resist;
    //武将绝技，还是武将技能
    public string skill1;
    public string skill2;
    public string skill3;
    public string skillsp;
    public int wujiangid;
    public int islocked;
    public string pro;
    public string zhenying;
    public int zhandouli;
    /// <summary>
    /// Six slots filled by the parsing constructors; a slot may stay null, which IsEquipedJianghun
    /// checks.
    /// </summary>
    public Jianghun[] jianghunlist=new Jianghun[6];

    /// <summary>
    /// Separate per-stat values read from fields 24–31, kept apart from the base stats above.
    /// </summary>
    public int jhstr;
    public int jhdef;
    public int jhhp;
    public int jhspd;
    public int jhcrt;
    public int jhcrtd;
    public int jhhit;
    public int jhresist;

    public string jianghun; //给将魂脚本赋值名字用的
    public bool isfan;
    public string juexinginfo;
    public bool isSelect;


    /// <summary>
    /// GetJiaquan adds 10,000,000 when this is above 0.
    /// </summary>
    public int ischangyong;
    /// <summary>
    /// 高爵等级
    /// </summary>
    public int gaojuelv;


    /// <summary>
    /// Filled from fields 42 and 43 only when the record has at least 44 fields.
    /// </summary>
    public string wuqiid;
    public string fangjuid;
    
    /// <summary>
    /// Kept as raw text, not parsed as numbers.
    /// </summary>
    public string pjstr;
    public string pjdef;
    public string pjhp;
    public string pjspd;

    /// <summary>
    /// Filled only when the record has more than 48 fields; otherwise these stay 0 or null.
    /// </summary>
    public int pvpstr;
    public int pvpdef;
    public int pvphp;
    public int pvpspd;
    public int pvpcrt;
    public int pvpcrtd;
    public int pvphit;
    public int pvpresist;
    public string pvpjianghun;

    public Wujiang() {
    }
        
    /// <summary>
    /// Sets only name and isfan; every other field keeps its default.
    /// </summary>
    public Wujiang(string n,bool b,string n3) {
        name = n;
        isfan = b;
    }

    /// <summary>
    /// Builds an entry from a label alone; ur is set only for three exact labels and stays null for
    /// any other.
    /// </summary>
    public Wujiang(string info,bool isjh) {
        name = info;
        if (name == "金魂x50") {
            ur = "SSR";
        }
        if (name == "原魂x50") {
            ur = "SP";
        }
        if (name == "残魂x5") {
            ur = "SR";
        }
    }

    /// <summary>
    /// Needs at least 40 underscore-separated fields; fewer fields throw on indexing, and a
    /// non-numeric value in a numeric position throws in int.Parse.
    /// </summary>
    public Wujiang(string info) {
        string[] ss = info.Split('_');
        //武将基础信息
        id = ss[0];
        name = ss[1];
        level = int.Parse(ss[2]);
        star = int.Parse(ss[3]);
        exp = int.Parse(ss[4]);
        isJuexing = int.Parse(ss[5]);
        str= int.Parse(ss[6]);
        def= int.Parse(ss[7]);
        hp= int.Parse(ss[8]);
        spd= int.Parse(ss[9]);
        crt= int.Parse(ss[10]);
        crtd = int.Parse(ss[11]);
        hit = int.Parse(ss[12]);
        resist = int.Parse(ss[13]);
        skill1 = ss[14];
        skill2 = ss[15];
        skill3 = ss[16];
        skillsp = ss[17];

        //将魂信息
        jianghunlist[0] = SGManager._instance.GetJianghunById(ss[18], false);
        jianghunlist[1] = SGManager._instance.GetJianghunById(ss[19], false);
        jianghunlist[2] = SGManager._instance.GetJianghunById(ss[20], false);
        jianghunlist[3] = SGManager._instance.GetJianghunById(ss[21], false);
        jianghunlist[4] = SGManager._instance.GetJianghunById(ss[22], false);
        jianghunlist[5] = SGManager._instance.GetJianghunById(ss[23], false);
        jhstr = int.Parse(ss[24]);
        jhdef = int.Parse(ss[25]);
        jhhp = int.Parse(ss[26]);
        jhspd = int.Parse(ss[27]);
        jhcrt = int.Parse(ss[28]);
        jhcrtd= int.Parse(ss[29]);
        jhhit = int.Parse(ss[30]);
        jhresist = int.Parse(ss[31]);

        jianghun = ss[32];

        juexinginfo= ss[33];


        ur = ss[34];

        islocked = int.Parse(ss[35]);
        wujiangid = int.Parse(ss[36]);

        pro = ss[37];
        zhenying = ss[38];
        zhandouli= int.Parse(ss[39]);

        // Trailing fields are optional and read in nested groups: 41 fields add ischangyong, 42
        // add gaojuelv, 44 add the weapon and armor ids, 48 add the four pj strings, and more than
        // 48 read the pvp stats through field 56. A shorter record leaves the rest at 0 or null.
        if (ss.Length>40) {
            ischangyong = int.Parse(ss[40]);
            if (ss.Length>41) {
                gaojuelv= int.Parse(ss[41]);

                if (ss.Length>43) {
                    wuqiid = ss[42];
                    fangjuid = ss[43];
                    if (ss.Length>47) {
                        pjstr = ss[44];
                        pjdef = ss[45];
                        pjhp = ss[46];
                        pjspd = ss[47];
                        if (ss.Length>48) {
                            pvpstr = int.Parse(ss[48]);
                            pvpdef = int.Parse(ss[49]);
                            pvphp = int.Parse(ss[50]);
                            pvpspd = int.Parse(ss[51]);
                            pvpcrt = int.Parse(ss[52]);
                            pvpcrtd = int.Parse(ss[53]);
                            pvphit = int.Parse(ss[54]);
                            pvpresist = int.Parse(ss[55]);
                            pvpjianghun = ss[56];
                        }
                    }
                }
            }
        }

        // Runs last because the merge reads skill1–skillsp and zhenying, which must already be
        // parsed; with no template for wujiangid the parsed skill strings stay as they are.
        WujiangInfoSkill skillinfo= SGManager._instance.GetWujiangskillInfoByWujiangid(wujiangid);
        if (skillinfo!=null) {
            skillinfo.GetWujiangByWujiang(this);
        }
    }

    /// <summary>
    /// Only the second parameter's type selects this overload; its value is never read. The part
    /// before the first colon uses the main layout, and the next six colon parts each hold a whole
    /// Jianghun record or are empty. Fields 18–23 of the first part are skipped, and no optional
    /// fields or template merge happen here.
    /// </summary>
    public Wujiang(string info,string ismingpian) {
        Debug.Log(info);
        string[] ss = info.Split(':');
        string[] ss2 = ss[0].Split('_');
        //武将基础信息
        id = ss2[0];
        name = ss2[1];
        level = int.Parse(ss2[2]);
        star = int.Parse(ss2[3]);
        exp = int.Parse(ss2[4]);
        isJuexing = int.Parse(ss2[5]);
        str = int.Parse(ss2[6]);
        def = int.Parse(ss2[7]);
        hp = int.Parse(ss2[8]);
        spd = int.Parse(ss2[9]);
        crt = int.Parse(ss2[10]);
        crtd = int.Parse(ss2[11]);
        hit = int.Parse(ss2[12]);
        resist = int.Parse(ss2[13]);
        skill1 = ss2[14];
        skill2 = ss2[15];
        skill3 = ss2[16];
        skillsp = ss2[17];

        //将魂信息
        if (ss[1] == string.Empty) {
            jianghunlist[0] = null;
        } else {
            jianghunlist[0] = new Jianghun(ss[1]);
        }
        if (ss[2] == string.Empty) {
            jianghunlist[1] = null;
        } else {
            jianghunlist[1] = new Jianghun(ss[2]);
        }
        if (ss[3] == string.Empty) {
            jianghunlist[2] = null;
        } else {
            jianghunlist[2] = new Jianghun(ss[3]);
        }
        if (ss[4] == string.Empty) {
            jianghunlist[3] = null;
        } else {
            jianghunlist[3] = new Jianghun(ss[4]);
        }
        if (ss[5] == string.Empty) {
            jianghunlist[4] = null;
        } else {
            jianghunlist[4] = new Jianghun(ss[5]);
        }
        if (ss[6] == string.Empty) {
            jianghunlist[5] = null;
        } else {
            jianghunlist[5] = new Jianghun(ss[6]);
        }
        jhstr = int.Parse(ss2[24]);
        jhdef = int.Parse(ss2[25]);
        jhhp = int.Parse(ss2[26]);
        jhspd = int.Parse(ss2[27]);
        jhcrt = int.Parse(ss2[28]);
        jhcrtd = int.Parse(ss2[29]);
        jhhit = int.Parse(ss2[30]);
        jhresist = int.Parse(ss2[31]);

        jianghun = ss2[32];

        juexinginfo = ss2[33];


        ur = ss2[34];

        islocked = int.Parse(ss2[35]);
        wujiangid = int.Parse(ss2[36]);

        pro = ss2[37];
        zhenying = ss2[38];
        zhandouli = int.Parse(ss2[39]);
    }

    /// <summary>
    /// Returns true at the first non-null slot and false when all six are null.
    /// </summary>
    public bool IsEquipedJianghun() {
        bool b = false;
        foreach (Jianghun jh in jianghunlist) {
            if (jh != null) {
                b = true;
                break;
            }
        }
        return b;
    }

    /// <summary>
    /// Star 2 is the baseline: level 10 at star 4 gives 10 + 2*5 = 20, and a star below 2 lowers
    /// the result.
    /// </summary>
    public int GetTureLv() {
        int lv = level + (star - 2) * 5;
        return lv;
    }

    /// <summary>
    /// Overwrites the skills and jianghun with fixed sample strings; skill3 and skillsp reuse
    /// skill1's string.
    /// </summary>
    public void Init() {
        skill1 = "大义|1|dantidmg+1duan+0+100+对单体目标造成攻击100%的伤害+0+|dantidmg+1duandestr205+0+100+对单体目标造成攻击100%的伤害并50%几率降低目标20%攻击持续2回合+0+50%几率降低目标20%攻击持续2回合|dantidmg+1duandestr20+0+100+对单体目标造成攻击100%的伤害并降低目标20%攻击持续2回合+0+几率提升为100%|dantidmg+1duandestr40+0+100+对单体目标造成攻击100%的伤害并降低目标40%攻击持续2回合+0+降低目标攻击提升为40%|dantidmg+1duandestr40+0+120+对单体目标造成攻击120%的伤害并降低目标40%攻击持续2回合+0+技能伤害提升20%";
        skill2 = "真龙护体|2|beidong+zhenlong+0+100+受到攻击时有10％几率触发对敌方全体造成攻击100%的伤害+0+|beidong+zhenlong2+0+100+受到攻击时有10％几率触发对敌方全体造成攻击100%的伤害并有10%概率眩晕敌人一回合+0+造成伤害时有10%几率眩晕敌人一回合|beidong+zhenlong2+0+110+受到攻击时有10％几率触发对敌方全体造成攻击110%的伤害并有10%概率眩晕敌人一回合+0+技能伤害提升10%|beidong+zhenlong2+0+120+受到攻击时有10％几率触发对敌方全体造成攻击120%的伤害并有10%概率眩晕敌人一回合+0+技能伤害提升10%|beidong+zhenlong3+0+120+受到攻击时有10％几率触发对敌方全体造成攻击120%的伤害并有20%概率眩晕敌人一回合+0+眩晕几率提升至20%";
        skill3 = skill1;
        skillsp = skill1;
        jianghun = "应龙";
    }
    /// <summary>
    /// 获取武将的价格,ps这个价格不要轻易改动
    /// </summary>
    /// <returns></returns>
    public int GetJiaquan(bool isjiaquan = false,string jiaquanpro="") {

        // Builds the value in stacked tiers: rarity adds 100000–400000, ischangyong above 0 adds
        // 10,000,000, and a pro equal to jiaquanpro with non-empty zhenying adds 100,000,000.
        // Level, star, awakening and a smaller wujiangid then add finer amounts, and isjiaquan is
        // never read. Example: SR, level 20, star 3, not awakened, wujiangid 10, no bonuses gives
        // 300000 + (19+15)*2000 + (100-10)*100 = 377000.
        int rt = 0;
        if (ur == "SSR") {
            rt = 400000;
        } else if (ur == "SR") {
            rt = 300000;
        } else if (ur == "R") {
            rt = 200000;
        } else if (ur == "N") {
            rt = 100000;
        }
        if (ischangyong > 0) {
            rt += 10000000;
        }
        if (pro==jiaquanpro&&zhenying!=string.Empty) {
            rt += 100000000;
        }
        
        rt += (level - 1 + star * 5) * 2000;
        rt += isJuexing * 500000;
        rt += (100-wujiangid) * 100;
        return rt;
    }

    /// <summary>
    /// 晋升模块不同价格
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public int GetJiaquan(string s) {
        // Rarity order is the reverse of the other overload, so a lower rarity scores higher.
        // Example: N, level 1, star 1, wujiangid 5 gives 400000 + 5*2000 + 5*100 = 410500 before
        // the name rules.
        int rt = 0;
        if (ur == "SSR") {
            rt = 100000;
        } else if (ur == "SR") {
            rt = 200000;
        } else if (ur == "R") {
            rt = 300000;
        } else if (ur == "N") {
            rt = 400000;
        }
        rt += (level - 1 + star * 5) * 2000;
        rt += wujiangid * 100;
        // Only the first matching branch applies. A name equal to s adds 1,000,000 unless every
        // skill passes IsAllskillMan. Two fixed names add 10000, and one is forced to 0. One more
        // becomes 0 when skill1–skill3 are all maxed and gets 900000 added otherwise.
        if (s == name) {
            if (IsAllskillMan()) {

            } else {
                rt += 1000000;
            }
        } else if (name == "校尉") {
            rt += 10000;
        } else if (name == "年迈校尉") {
            rt += 10000;
        } else if (name == "精英校尉") {
            rt = 0;
        } else if (name == "百炼校尉") {
            if (IsAllskillNoSPMan()) {
                rt = 0;
            } else {
                rt += 900000;
            }
        }

        return rt;
    }

    /// <summary>
    /// The base is level*515 + 5920, so level 10 gives 11070. One name multiplies it by 15, two
    /// names take it as is, and every other name gets two thirds with integer division (11070*2/3 =
    /// 7380).
    /// </summary>
    public int GetPeiyangExp() {
        if (name == "校尉") {
            return level * 515 + 5920;
        } else if (name == "年迈校尉") {
            return (level * 515 + 5920)*15;
        } else if (name == "精英校尉") {
            return level * 515 + 5920;
        } else {
            return (level * 515 + 5920)*2/3;
        }
    }
    
    /// <summary>
    /// 用来处理示例的升级数
    /// </summary>
    /// <returns></returns>
    public int WillLvupNum(int ex) {
        // Spends ex level by level using SGManager's requirement for this name. It stops once ex
        // can't cover the next level or the level passes 40, then caps at star*5 + 10. Example:
        // star 3 caps the result at 25 even if ex would reach 30. ex is a value copy, so the
        // caller's amount is unchanged.
        int rt = level;
        while (ex >= SGManager._instance.GetExpByLevel(rt, name)) {
            ex -= SGManager._instance.GetExpByLevel(rt, name);
            rt++;
            if (rt > 40) {
                Debug.Log("break");
                break;
            }
        }
        if (rt > star * 5 + 10) {
            rt = star * 5 + 10;
        }
        return rt;
    }

    /// <summary>
    /// 检查技能是否满技能
    /// </summary>
    /// <returns></returns>
    public bool IsSkillMan(string skill) {
        // An empty skill counts as maxed; before awakening, a string equal to skill2 or skillsp
        // also counts as maxed, compared as a whole string.
        if (skill==string.Empty) {
            return true;
        }
        if (isJuexing==0) {
            if (skill2==skill||skillsp==skill) {
                return true;
            }
        }
        
        // Index 1 is the current rank and the part count minus 2 is the top rank: "a=3=x=y=z" has
        // 5 parts, so rank 3 is maxed. A string with no '=' or a non-numeric rank throws here.
        string[] ss= skill.Split('=');
        int len=ss.Length-2;
        if (int.Parse(ss[1])>=len) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// All four skills, skillsp included, must pass IsSkillMan; checking stops at the first that
    /// fails.
    /// </summary>
    public bool IsAllskillMan() {
        if (!IsSkillMan(skill1)) {
            return false;
        }
        if (!IsSkillMan(skill2)) {
            return false;
        }
        if (!IsSkillMan(skill3)) {
            return false;
        }
        if (!IsSkillMan(skillsp)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same check as IsAllskillMan without skillsp.
    /// </summary>
    public bool IsAllskillNoSPMan() {
        if (!IsSkillMan(skill1)) {
            return false;
        }
        if (!IsSkillMan(skill2)) {
            return false;
        }
        if (!IsSkillMan(skill3)) {
            return false;
        }
        return true;
    }

    public int GetWcd(string _pro) {
        // Starts from the GetTureLv value divided by 3, minus 5 for rarity R. Example: level 20 at
        // star 4 gives 30/3 = 10.
        int wcd = (level + (star - 2) * 5) / 3;
        if  (ur == "R") {
            wcd -= 5;
        }
        // Each skillsp rank above 1 adds 3, and rank 4 adds 1 more; a skillsp without '=' counts
        // as rank 1. A pro other than _pro halves the total with integer division. Continuing the
        // example, rank 4 gives 10 + 9 + 1 = 20, or 10 for another pro.
        if (skillsp != string.Empty) {
            int spp = 1;
            string[] ss = skillsp.Split('=');
            if (ss.Length > 1) {
                spp = int.Parse(ss[1]);
            }
            wcd += (spp - 1) * 3;
            if (spp == 4) {
                wcd++;
            }
        }
        if (pro != _pro) {
            wcd /= 2;
        }
        return wcd;
    }

    /// <summary>
    /// 获取武将头像路径
    /// </summary>
    /// <returns></returns>
    public  string GetWJSprite() {
        // Names on the IsSp list use their own name as the sprite; all others fall back to the
        // shared sprite from GetIcon.
        if (IsSp()) {
            return name;
            
        } else {
            return GetIcon();
        }
    }

    public  string GetWJIcon() {
        if (IsSp()) {
            return name + "icon";

        } else {
            return GetIcon()+ "icon";
        }
    }

    /// <summary>
    /// Static counterpart of GetWJIcon for callers holding only a name and pro; IsSps and GetIcons
    /// repeat the instance lists, so a change must be made in both places.
    /// </summary>
    public static string GetWJIcons(string _name,string _pro) {
        if (IsSps(_name)) {
            return _name + "icon";

        } else {
            return GetIcons(_pro, _name) + "icon";
        }
    }

    /// <summary>
    /// Checks a fixed set of names; any other name, null included, returns false.
    /// </summary>
    public bool IsSp() {
        string str = "于禁,徐庶,贾诩,陈到,张燕,李儒,华佗,袁绍,荀彧";
        string[] ss = str.Split(',');
        foreach (string sps in ss) {
            if (sps == name) {
                return true;
            }
        }
        if (name == "曹操" || name == "曹仁" || name == "蚩尤" || name == "典韦"
            || name == "董卓" || name == "高顺" || name == "关羽" || name == "郭嘉"
            || name == "华雄" || name == "刘备" || name == "吕布" || name == "张郃"
            || name == "青龙" || name == "白虎" || name == "朱雀" || name == "玄武") {
            return true;
        }
        if (name == "女娲" || name == "盘古" || name == "庞统" || name == "孙策"
             || name == "孙坚" || name == "夏侯惇" || name == "许褚" || name == "袁术"
             || name == "张飞" || name == "张辽" || name == "赵云" || name == "周瑜"
             || name == "诸葛亮" || name == "祝融") {
            return true;
        }
        if (name == "张角" || name == "张梁" || name == "张宝") {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The default is pro plus a fixed suffix, with two pro values mapped to other sprite names;
    /// eight specific names override that with a fixed sprite name.
    /// </summary>
    public string GetIcon() {
        string icon = pro+"将";
        if (pro=="骑") {
            icon = "戟将";
        }else if (pro=="策") {
            icon = "策士";
        }
        if (name=="上古英雄") {
            icon = "刘备";
        }
        if (name == "上古悍将") {
            icon = "赵云";
        }
        if (name == "上古元帅") {
            icon = "马超";
        }
        if (name == "上古莽汉") {
            icon = "张飞";
        }
        if (name == "上古勇者") {
            icon = "吕布";
        }
        if (name == "上古奸雄") {
            icon = "曹操";
        }
        if (name == "上古贤者") {
            icon = "诸葛亮";
        }
        if (name == "上古巫师") {
            icon = "张角";
        }
        return icon;
    }

    public static bool IsSps(string name) {
        string str = "于禁,徐庶,贾诩,陈到,张燕,李儒,华佗,袁绍,荀彧";
        string[] ss = str.Split(',');
        foreach (string sps in ss) {
            if (sps == name) {
                return true;
            }
        }
        if (name == "曹操" || name == "曹仁" || name == "蚩尤" || name == "典韦"
            || name == "董卓" || name == "高顺" || name == "关羽" || name == "郭嘉"
            || name == "华雄" || name == "刘备" || name == "吕布" || name == "张郃"
            || name == "青龙" || name == "白虎" || name == "朱雀" || name == "玄武") {
            return true;
        }
        if (name == "女娲" || name == "盘古" || name == "庞统" || name == "孙策"
             || name == "孙坚" || name == "夏侯惇" || name == "许褚" || name == "袁术"
             || name == "张飞" || name == "张辽" || name == "赵云" || name == "周瑜"
             || name == "诸葛亮" || name == "祝融") {
            return true;
        }
        if (name == "张角" || name == "张梁" || name == "张宝") {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same rules as GetIcon, with pro and name passed in.
    /// </summary>
    public static string GetIcons( string pro,string name) {
        string icon = pro + "将";
        if (pro == "骑") {
            icon = "戟将";
        } else if (pro == "策") {
            icon = "策士";
        }
        if (name == "上古英雄") {
            icon = "刘备";
        }
        if (name == "上古悍将") {
            icon = "赵云";
        }
        if (name == "上古元帅") {
            icon = "马超";
        }
        if (name == "上古莽汉") {
            icon = "张飞";
        }
        if (name == "上古勇者") {
            icon = "吕布";
        }
        if (name == "上古奸雄") {
            icon = "曹操";
        }
        if (name == "上古贤者") {
            icon = "诸葛亮";
        }
        if (name == "上古巫师") {
            icon = "张角";
        }
        return icon;
    }
}

/// <summary>
/// Skill template for one wujiangid, parsed from five comma-separated fields; SGManager supplies it
/// while Wujiang parses.
/// </summary>
public class WujiangInfoSkill {
    public int wujiangid;
    public string skill1;
    public string skill2;
    public string skill3;
    public string skillsp;

    public WujiangInfoSkill(string info) {
        string[] ss = info.Split(',');
        wujiangid = int.Parse(ss[0]);
        skill1 = ss[1];
        skill2 = ss[2];
        skill3 = ss[3];
        skillsp = ss[4];
    }

    /// <summary>
    /// For each skill, rebuilds the template with part 1 replaced by the character's whole current
    /// string for that skill, keeping the other parts. Example: template "a=1=b" with current "2"
    /// gives "a=2=b". A template without '=' replaces the skill with the template unchanged.
    /// </summary>
    public void GetWujiangByWujiang(Wujiang wj) {
        //处理武将技能1
        string[] skill = skill1.Split('=');
        string skillsx = string.Empty;
        for (int i = 0; i < skill.Length; i++) {
            if (skillsx == string.Empty) {
                skillsx = skill[i];
            } else {
                if (i == 1) {
                    skillsx = skillsx + "=" + wj.skill1;
                } else {
                    skillsx = skillsx + "=" + skill[i];
                }
                
            }
        }
        wj.skill1 = skillsx;
        //处理武将技能3
        string[] skillx = skill3.Split('=');
        string skillsx2 = string.Empty;
        for (int i = 0; i < skillx.Length; i++) {
            if (skillsx2 == string.Empty) {
                skillsx2 = skillx[i];
            } else {
                if (i == 1) {
                    skillsx2 = skillsx2 + "=" + wj.skill3;
                } else {
                    skillsx2 = skillsx2 + "=" + skillx[i];
                }

            }
        }
        wj.skill3 = skillsx2;

        // skill2 and skillsp are merged only when zhenying is non-empty; otherwise they keep the
        // parsed values.
        if (wj.zhenying!=string.Empty) {
            //处理武将技能2
            string[] skills2 = skill2.Split('=');
            string skillsx2s = string.Empty;
            for (int i = 0; i < skills2.Length; i++) {
                if (skillsx2s == string.Empty) {
                    skillsx2s = skills2[i];
                } else {
                    if (i == 1) {
                        skillsx2s = skillsx2s + "=" + wj.skill2;
                    } else {
                        skillsx2s = skillsx2s + "=" + skills2[i];
                    }

                }
            }
            wj.skill2 = skillsx2s;

            //处理武将特技
            string[] skillsxs = skillsp.Split('=');
            string skillsx2s2 = string.Empty;
            for (int i = 0; i < skillsxs.Length; i++) {
                if (skillsx2s2 == string.Empty) {
                    skillsx2s2 = skillsxs[i];
                } else {
                    if (i == 1) {
                        skillsx2s2 = skillsx2s2 + "=" + wj.skillsp;
                    } else {
                        skillsx2s2 = skillsx2s2 + "=" + skillsxs[i];
                    }

                }
            }
            wj.skillsp = skillsx2s2;
        }
    }
}
