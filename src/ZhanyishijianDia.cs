/*
 * Splits info on '_'. Field 0 becomes showl and the rest become chooses, so "a_b_c" gives two
 * choices.
 */
using System.Collections.Generic;

public class ZhanyishijianDia {

	public string showl;
	public List<string> chooses=new List<string>();

	public ZhanyishijianDia(string info){
		string[] strs=info.Split('_');
		showl=strs[0];
		chooses=new List<string>();
		for(int a=1;a<strs.Length;a++){
			chooses.Add(strs[a]);
		}
	}
}
