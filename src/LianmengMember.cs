public class LianmengMember {

	public string id;
	public string name;
	public int lv;
	public int star;
	//"normal", otherwise defeated in a siege
	public string status;
	//盟主, 副盟主 or 成员
	public string zhiwu;
	//the two defence lineups, '.'-separated
	public string zhenrong;
	public int zhougongxian;
	public int zonggongxian;

	/// <summary>
	/// Record is id,name,lv,star,status,zhiwu,zhenrong,zhougongxian,zonggongxian; zhenrong holds the
	/// two defence lineups as "first.second".
	/// </summary>
	public LianmengMember (string info) {
		string[] strs = info.Split(',');
		id = strs[0];
		name = strs[1];
		lv = int.Parse(strs[2]);
		star = int.Parse(strs[3]);
		status = strs[4];
		zhiwu = strs[5];
		zhenrong = strs[6];
		zhougongxian = int.Parse(strs[7]);
		zonggongxian = int.Parse(strs[8]);
	}
}
