/// <summary>
/// A story task of the main scene. overtiaojian is its completion condition, '_'-separated with
/// the kind first ("14": clear a main-line stage, which marks the march button).
/// </summary>
public class SGTask {

	public int id;
	public string name;
	public string desc;
	public string overtiaojian;

	/// <summary>
	/// Record is id,name,desc,overtiaojian.
	/// </summary>
	public SGTask(string info){
		string[] strs = info.Split (',');
		id = int.Parse (strs [0]);
		name = strs [1];
		desc = strs [2];
		overtiaojian = strs [3];
	}
}
