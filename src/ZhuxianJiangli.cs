/// <summary>
/// Parses "needstar,neirong,status", where needstar comes first and is parsed as an integer.
/// </summary>
public class ZhuxianJiangli {

	public string neirong;
	public string status;
	public int needstar;

	public ZhuxianJiangli(string info){
		string[] strs=info.Split(',');
		neirong=strs[1];
		status=strs[2];
		needstar=int.Parse(strs[0]);
	}
}
