using Xunit;

/// <summary>Deploying and fighting, duels and appointments (jobs 9 and 26), and the battle unit's rules.</summary>
public class BattleTests
{
	// id,name,poscode,teamcode,hp,hpnow,hpmaxnow,str,def,spd,crt,crtd,hit,resist,pro,cp,atbar,status,isboss,
	// jianghun,skill1,skill2,skill3,skillsp,buffs
	static ZhandouWujiang Unit(string buffs = "", int teamcode = 1) => new ZhandouWujiang(
		"w1,关羽,1," + teamcode + ",1000,700,800,200,100,120,30,150,40,20,枪,2,0,normal,0,,突击+dantidmg+wuli+冲锋+0,,,," + buffs);

	[Theory]
	[InlineData("", "str", 200)]
	[InlineData("str+20+2+a|destr+10+2+b", "str", 220)]
	[InlineData("str+20+2+a|str+20+2+a", "str", 280)]
	[InlineData("zhanyi+5+2+a|yzyy+15+2+b", "str", 245)]
	[InlineData("destr+150+2+a", "str", 0)]
	[InlineData("def+50+2+a|shenwei+10+2+b", "def", 160)]
	[InlineData("spd+30+2+a|despd+10+2+b", "spd", 140)]
	[InlineData("crt+90+2+a", "crt", 100)]
	[InlineData("decrt+50+2+a", "crt", 0)]
	[InlineData("yongguan+20+2+a|decrtd+5+2+b", "crtd", 165)]
	[InlineData("hit+10+2+a|dehit+30+2+b", "hit", 50)]
	[InlineData("resist+5+2+a|deresist+40+2+b", "resist", 0)]
	public void Buffs_change_the_stats(string buffs, string stat, int expected)
	{
		var u = Unit(buffs);
		int got = stat switch
		{
			"str" => u.GetStr(), "def" => u.GetDef(), "spd" => u.GetSpd(), "crt" => u.GetCrt(),
			"crtd" => u.GetCrd(), "hit" => u.GetHit(), _ => u.GetResist(),
		};
		Assert.Equal(expected, got);
	}

	[Fact]
	public void Soldiers_stay_within_zero_and_the_upper_limit()
	{
		var u = Unit();
		Assert.Equal(100, u.AdHp(200));
		Assert.Equal(800, u.hpnow);
		Assert.Equal(-800, u.AdHp(-900));
		Assert.Equal(0, u.hpnow);
	}

	[Fact]
	public void A_change_of_attributes_sets_the_named_fields_and_power_stays_within_three_pips()
	{
		var u = Unit();
		u.UpdateShuxing("1+hpnow+50+pro+骑+isboss+1+nosuch+9+cp+5");
		Assert.Equal((50, "骑", true, 3), (u.hpnow, u.pro, u.isboss, u.GetCp()));
		u.UpdateShuxing("1+cp+-2");
		Assert.Equal(0, u.GetCp());
	}

	[Fact]
	public void A_unit_written_out_reads_back_the_same_with_its_stacks()
	{
		var u = Unit("str+20+2+a|str+20+2+a|def+5+1+b");
		string s = u.ZdwjToString();
		var back = new ZhandouWujiang(s);
		Assert.Equal(s, back.ZdwjToString());
		Assert.Equal(280, back.GetStr());
	}

	[Theory]
	[InlineData("pve", 1, 2, true)]
	[InlineData("pve", 1, 10, false)]
	[InlineData("pvpjjc", 1, 2, false)]
	[InlineData("pvpjjc", 2, 2, true)]
	public void Sides_follow_the_battle_kind(string kind, int a, int b, bool mates)
	{
		using var h = new Harness();
		ZhandouManager._instance.zhandoutype = kind;
		Assert.Equal(mates, Unit("", a).IsTeamMate(Unit("", b)));
	}

	[Fact]
	public void A_named_enemy_takes_the_table_stats_scaled_by_level()
	{
		using var h = new Harness();
		var u = new ZhandouWujiang("孙策,孙策,25", "1");
		Assert.Equal(("孙策1", "骑", 1500, 1500, 210, 130), (u.id, u.pro, u.hp, u.hpnow, u.str, u.spd));
		Assert.Equal(("突击", "dantidmg", "鼓舞"), (u.skill1.skillname, u.skill1.type, u.skill3.skillname));
	}
}
