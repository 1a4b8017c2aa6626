/*
 * Parses a status effect from '+'-separated text, writes it back in the same format, and produces
 * a display description. The description is either the stored desc or a text chosen by type, with
 * str inserted where a branch uses it. Feeding BuffToString output back to the constructor
 * restores the same type, str, time, icon and flag. When no desc was set, desc comes back empty
 * rather than null, and GetDesc treats both cases the same way.
 */
using System;

public class Buff
{
    /// <summary>
    /// Key that GetDesc matches against its branch list; a key with no branch gives an empty
    /// description.
    /// </summary>
    public string type;
    /// <summary>
    /// Magnitude shown by GetDesc; whether it reads as a percent or a flat value depends on the
    /// branch, e.g. "str" gives a percent attack rise while "yzyy" gives a flat one.
    /// </summary>
    public int str;
    /// <summary>
    /// Read and written back as an integer, but GetDesc does not use it.
    /// </summary>
    public int time;
    /// <summary>
    /// Passed through unchanged by the constructor and BuffToString.
    /// </summary>
    public string icon;
    /// <summary>
    /// Set true only when the fifth field is exactly "1", and written back as "1" or "0".
    /// </summary>
    public bool iscannoqusan;

    /// <summary>
    /// When non-empty, GetDesc returns it unchanged and skips the type table.
    /// </summary>
    public string desc;
    public int num;

    public Buff(string info)
    {
        // At least four fields are required (type, str, time, icon), and str and time must be
        // integers or int.Parse throws.
        string[] strs = info.Split('+');
        type = strs[0];
        str = int.Parse(strs[1]);
        time = int.Parse(strs[2]);
        icon = strs[3];
        // The flag and desc are optional, so four-field text leaves iscannoqusan false and desc
        // null.
        if (strs.Length > 4)
        {
            iscannoqusan = (strs[4] == "1" ? true : false);
            if (strs.Length > 5)
            {
                desc = strs[5];
            }
        }

    }

    /// <summary>
    /// Inverse of the constructor: fields are joined with '+' in the order the constructor reads
    /// them.
    /// </summary>
    public string BuffToString()
    {
        string result = string.Empty;
        // Always emits six fields, and a null desc concatenates as an empty string, so
        // "str+10+2+a" parses and writes back as "str+10+2+a+0+".
        result = type + "+" + str + "+" + time + "+" + icon + "+" + (iscannoqusan ? "1" : "0") + "+" + desc;
        return result;
    }
    /// <summary>
    /// Never returns null: every path ends either in a non-empty desc or in the result string,
    /// which starts empty and is only assigned literals or concatenations.
    /// </summary>
    public string GetDesc()
    {
        // Null and empty both count as no stored text, which covers the empty sixth field produced
        // by BuffToString.
        if (desc != null && desc != string.Empty)
        {
            return desc;
        }
        // Stays empty when no branch matches, so a type that has no branch yields an empty string.
        string result = string.Empty;
        // Branches are tested top to bottom and the first match wins; every key in this group gets
        // the same percent-attack text.
        if (type == "str" || type == "sstr" || type == "zuiwo" || type == "strsp" || type == "longqi" || type == "juesi" || type == "xiliang" || type == "jibian" || type == "xiaoji" || type == "shelie" || type == "yunchou")
        {
            result = "增加" + str + "%攻击";
        }
        else if (type == "danqi")
        {
            // Same percent-attack rise as the first group, plus a damage-reduction note.
            result = "增加" + str + "%攻击且减免部分伤害";
        }
        else if (type == "shenwei")
        {
            // Flat defense, unlike the percent defense group further down.
            result = "增加" + str + "防御";
        }
        else if (type == "yzyy")
        {
            result = "增加" + str + "攻击";
        }
        else if (type == "destr" || type == "desstr")
        {
            result = "减少" + str + "%攻击";

        }
        else if (type == "def" || type == "sdef" || type == "defwz")
        {
            result = "增加" + str + "%防御";

        }
        else if (type == "dedef" || type == "desdef")
        {
            result = "减少" + str + "%防御";

        }
        else if (type == "spd" || type == "sspd" || type == "spdlw")
        {
            // Speed branches use flat values, so str 10 reads as 10 speed, not 10 percent.
            result = "增加" + str + "速度";

        }
        else if (type == "despd" || type == "dehuchispd")
        {
            result = "减少" + str + "速度";

        }
        else if (type == "crt" || type == "crtsp" || type == "zhiming")
        {
            result = "增加" + str + "%暴击率";

        }
        else if (type == "decrt")
        {
            result = "减少" + str + "%暴击率";

        }
        else if (type == "yongguan" || type == "crtd")
        {
            result = "增加" + str + "%暴击伤害";

        }
        else if (type == "decrtd")
        {
            result = "减少" + str + "%暴击伤害";

        }
        else if (type == "hit")
        {
            result = "增加" + str + "%谋略命中";

        }
        else if (type == "dehit")
        {
            // Despite the "de" prefix, this text says the miss chance rises by str percent.
            result = "增加" + str + "%未击中概率";

        }
        else if (type == "resist")
        {
            result = "增加" + str + "%谋略抵抗";

        }
        else if (type == "deresist")
        {
            result = "减少" + str + "%谋略抵抗";

        }
        else if (type == "derest" || type == "derest2")
        {
            // Both keys produce the same heal-reduction percentage text.
            result = "治疗量减少" + str + "%";

        }
        else if (type == "fuhuo")
        {
            // Fixed texts like this one ignore str entirely.
            result = "即将复活";

        }
        else if (type == "huwei")
        {
            result = "替队友承担所有剑枪骑弓伤害";

        }
        else if (type == "zaiqi")
        {
            result = "集齐四层标记死亡后立即复活并反扑";

        }
        else if (type == "bugan")
        {
            result = "集齐四层标记死亡后立即复活";

        }
        else if (type == "nuqi")
        {
            result = "受到伤害减少5%让方天画戟多一段伤害";

        }
        else if (type == "xinli")
        {
            result = "让压制射击多一段伤害";

        }
        else if (type == "taiping")
        {
            result = "再次行动时会复活";

        }
        else if (type == "dun" || type == "dun1")
        {
            // The shield text states no amount; str is not shown.
            result = "吸收伤害的护盾";

        }
        else if (type == "pohuwei")
        {
            result = "无法替友军承担伤害";

        }
        else if (type == "pohuwei2")
        {
            // The variants ending in 2 add only the non-dispellable note to the base text.
            result = "无法替友军承担伤害无法反击(无法驱散)";

        }
        else if (type == "hunluan")
        {
            result = "无法控制并会向友军攻击";

        }
        else if (type == "hunluan2")
        {
            result = "无法控制并会向友军攻击(无法驱散)";

        }
        else if (type == "xuanyun")
        {
            result = "无法行动";

        }
        else if (type == "shuimian")
        {
            result = "无法行动,受到伤害会立刻解除";

        }
        else if (type == "huchi")
        {
            // Gives the same reduced-damage-taken text as the dedmg group further down.
            result = "受到伤害减少" + str + "%";
        }
        else if (type == "getdmg")
        {
            result = "受到伤害增加" + str + "%";

        }
        else if (type == "getaoedmg")
        {
            result = "受到群体伤害增加" + str + "%";

        }
        else if (type == "getdantidmg")
        {
            result = "受到单体伤害增加" + str + "%";

        }
        else if (type == "dmg" || type == "pangudmg")
        {
            result = "造成伤害增加" + str + "%";

        }
        else if (type == "dedmg" || type == "dedmg2" || type == "胡笳十八")
        {
            result = "受到伤害减少" + str + "%";

        }
        else if (type == "sdmg")
        {
            // Same text as the dmg branch above.
            result = "造成伤害增加" + str + "%";

        }
        else if (type == "jiangji")
        {
            result = "使用谋略点后会被张辽攻击";

        }
        else if (type == "援军")
        {
            // The key is a Chinese-character string, compared exactly like the ASCII keys; str is
            // the percentage in the restore text.
            result = "下次行动前会回复" + str + "%士兵";

        }
        else if (type == "jiuzhu")
        {
            result = "受到伤害后典韦会攻击伤害来源";

        }
        else if (type == "bawang")
        {
            result = "免疫一次攻击的护盾";

        }
        else if (type == "shipo")
        {
            result = "免疫一次行动控制的护盾";

        }
        else if (type == "tongxin")
        {
            result = "会与所有其他带此状态的队友分摊伤害";
            
        }
        else if (type == "guixin")
        {
            result = "无法被驱散天下归心状态";
        }
        else if (type == "wudi")
        {
            result = "免疫行动控制与任何伤害";
        }
        else if (type == "mianyi")
        {
            result = "免疫一切减益状态";

        }
        else if (type == "免疫")
        {
            // A second key with the same text as mianyi.
            result = "免疫一切减益状态";
        }
        else if (type == "douzhi")
        {
            // The 20% is fixed in the text and does not depend on str.
            result = "攻击前和被单体攻击后会回复20%士兵";
        }
        else if (type == "wuyan")
        {
            result = "可以额外一段无言之策并几率抵档队友控制";

        }
        else if (type == "jianxiong")
        {
            result = "每层增加25%伤害叠到四层触发反击";

        }
        else if (type == "niepan")
        {
            // A flat str amount with no percent sign.
            result = "被单体攻击后回复" + str + "士兵";

        }
        else if (type == "biyue")
        {
            // str is inserted twice, once for crit rate and once for damage dealt, while the
            // damage-taken reduction is fixed at 30%.
            result = "暴击率增加" + str + "%造成伤害增加" + str + "%受到伤害减少30%";

        }
        else if (type == "noup")
        {
            result = "无法接受增益效果";
        }
        else if (type == "fengyin")
        {
            result = "谋略2和将魂4件套效果失效";
        }
        else if (type == "chenmo")
        {
            result = "谋略3失效";
        }
        else if (type == "dishi")
        {
            result = "不会死亡且免疫行动控制持续到回合结束";
        }
        else if (type == "pangu")
        {
            // Here str appears as an accumulated damage count, not as a percentage.
            result = "累计了" + str + "点伤害，若累计达到最大士兵一定比例则立即行动";
        }
        else if (type == "qiangzhen")
        {
            result = "反弹部分伤害";
        }
        else if (type == "shensuan")
        {
            result = "每次暴击增加" + str + "%行动条，造成伤害时若目标没有增益则额外增加15%伤害";
        }
        else if (type == "mianyinoup")
        {
            result = "免疫禁止强化效果";
        }
        else if (type == "miaoji")
        {
            result = "友军行动前有" + str + "%几率获得1点谋略";
        }
        else if (type == "qinglonghuixin")
        {
            result = "攻击时直接击杀被眩晕的敌人";
        }
        else if (type == "qinglongxuanyun")
        {
            result = "眩晕几率提升为100%";
        }
        else if (type == "qinglongbizhong")
        {
            result = "眩晕效果无法被免疫和抵抗";
        }
        else if (type == "baihuhuixin")
        {
            result = "攻击时直接击杀兵力上限最低的目标";
        }
        else if (type == "baihumiejue")
        {
            result = "造成伤害时同时减少目标伤害量50%兵力上限";
        }
        else if (type == "zhuquehuixin")
        {
            result = "攻击时直接击杀所有拥有灼烧状态的敌人";
        }
        else if (type == "zhuqueniepan")
        {
            result = "被攻击时有35%几率反击";
        }
        else if (type == "zhuquezaidong")
        {
            result = "回合结束时额外获得一个回合";
        }
        else if (type == "灼烧")
        {
            result = "回合开始前减少5%的最大兵力";
        }
        else if (type == "xuanwuhuixin")
        {
            result = "攻击时直接击杀所有拥有减疗状态的敌人";
        }
        else if (type == "xuanwufantan")
        {
            result = "被攻击时反弹100%的伤害";
        }
        else if (type == "xuanwujinliao")
        {
            result = "施加减疗状态的概率增至100%";
        }
        else if (type == "guilai")
        {
            result = "归来状态";
        }
        else if (type == "fanji")
        {
            result = "受到攻击后会立即反击";
        }
        else if (type == "无视")
        {
            result = "无视护盾,不受兵力下降减伤影响，免疫反击反弹禁止强化";
        }
        else if (type == "破釜沉舟")
        {
            result = "兵力越低伤害越高";
        }
        else if (type == "愈战愈勇")
        {
            result = "回合结束时增加10%攻击";
        }
        else if (type == "势如破竹")
        {
            result = "击杀目标后攻击提升100%并再次获得一个回合";
        }
        else if (type == "疑心计")
        {
            result = "敌人使用谋略后谋略减2";
        }
        else if (type == "料敌先机")
        {
            result = "造成伤害后清空行动条";
        }
        else if (type == "将计就计")
        {
            result = "受到伤害后50%几率封印攻击来源三技能2回合，无法驱散";
        }
        else if (type == "落井下石")
        {
            result = "回合结束后对敌军兵力最低的目标进行一次无法护卫和分摊的攻击且禁疗2回合，无法被驱散";
        }
        else if (type == "全军突击")
        {
            result = "回合结束进行一次群体伤害，50%几率眩晕目标2回合";
        }
        else if (type == "神算鬼谋")
        {
            result = "行动后所有敌军降低30%攻击防御和30速度并禁疗2回合";
        }
        else if (type == "神机妙算")
        {
            result = "行动前驱散所有敌军的增益";
        }
        else if (type == "后发制人")
        {
            result = "单个回合受到5次伤害会立即造成群体伤害";
        }
        else if (type == "诱敌深入")
        {
            result = "每次受到伤害会叠加一层标记，回合开始前会根据标记数造成群体伤害";
        }
        else if (type == "暗杀计")
        {
            result = "按上阵顺序秒杀目标冷却5回合";
        }
        else if (type == "溃逃")
        {
            result = "持续减少兵力";
        }
        else if (type == "阵营")
        {
            result = "攻防速提升";
        }
        else if (type == "mianyiderest")
        {
            result = "免疫减疗效果";
        }
        else if (type == "jiezhong")
        {
            result = "为兵力最低的友军分担部分伤害";
        }
        else if (type == "zhanyi")
        {
            // Maps str to a level table; 1 and any value outside 2 to 5 keep the base values 5 and
            // 5.
            int attup = 5;
            int dmgdown = 5;
            // Example: str 3 gives attup 9 and dmgdown 7, producing "攻击增加9%，受到伤害减少7%".
            if (str == 2)
            {
                attup = 7;
                dmgdown = 6;
            }
            else if (str == 3)
            {
                attup = 9;
                dmgdown = 7;
            }
            else if (str == 4)
            {
                attup = 11;
                dmgdown = 8;
            }
            else if (str == 5)
            {
                attup = 15;
                dmgdown = 10;
            }
            // Both numbers come from the table above, not from str directly.
            result = "攻击增加" + attup + "%，受到伤害减少" + dmgdown + "%";
        }
        return result;
    }
}
