/*
 * Parses a '_'-separated record: id, name, nandu, starnum, ','-separated stars, '='-separated
 * ZhuxianJiangli entries and ','-separated baozangs. Its methods answer reward and progress
 * queries from these fields.
 */
using System.Collections.Generic;

public class ZhuxianPian {

	public int id;
	public string name;
	public string nandu;
	public int starnum;
	public List<int> stars=new List<int>();
	public List<ZhuxianJiangli> jianglis=new List<ZhuxianJiangli>();
	public List<int> baozangs=new List<int>();

	public ZhuxianPian(string info){
		string[] strs=info.Split('_');
		id=int.Parse(strs[0]);
		name=strs[1];
		nandu=strs[2];
		starnum=int.Parse(strs[3]);
		string[] starstrs=strs[4].Split(',');
		foreach(string s in starstrs){
			stars.Add(int.Parse(s));
		}
		string[] jianglistrs=strs[5].Split('=');
		foreach(string s in jianglistrs){
			jianglis.Add(new ZhuxianJiangli(s));
		}
		string[] baozangstrs=strs[6].Split(',');
		foreach(string s in baozangstrs){
			baozangs.Add(int.Parse(s));
		}
	}

	/// <summary>
	/// Returns the first reward whose needstar exceeds starnum. If none does, it returns the last
	/// reward.
	/// </summary>
	public string GetNextJiangli(){
		for(int a=0;a<jianglis.Count;a++){
			if(starnum<jianglis[a].needstar){
				return jianglis[a].neirong;
			}
		}
		return jianglis[jianglis.Count-1].neirong;
	}

	public string GetNextJiangliNeedStar(){
		for(int a=0;a<jianglis.Count;a++){
			// When starnum equals three per entry in stars, starnum itself is returned.
			if(starnum==stars.Count*3){
				return starnum+string.Empty;
			}
			if(starnum<jianglis[a].needstar){
				return jianglis[a].needstar+string.Empty;
			}
		}
		// This fallback returns the last reward's neirong, not a star count.
		return jianglis[jianglis.Count-1].neirong;
	}

	/// <summary>
	/// Returns the 1-based index of the first zero in stars, or stars.Count if there is none. Stars
	/// 3,2,0 give 3.
	/// </summary>
	public int GetNowZhangIndex(){
		for(int a=0;a<stars.Count;a++){
			if(stars[a]==0){
				return a+1;
			}
		}
		return stars.Count;
	}
}
