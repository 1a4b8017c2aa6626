using UnityEngine;

/// <summary>
/// One stat row of the PvP soul adjustment screen: the general's own value and the PvP points put
/// into it, which FriendsManager.PvpJHTZSure sends from adshuxingpoint.
/// </summary>
public class pvpjianghuntiaozhengshuxingpref : MonoBehaviour {

	public UILabel shuxing;
	public UILabel adshuxingpoint;

	/// <summary>
	/// Shows the general's value n and the PvP points p. The PvP soul sets jh are shown once for
	/// the whole screen (FriendsManager.pvpjhtztaozhuang), so the row does not repeat them.
	/// </summary>
	public void UpdateShuxing(int n, int p, string jh) {
		shuxing.text = n + string.Empty;
		adshuxingpoint.text = p + string.Empty;
	}
}
