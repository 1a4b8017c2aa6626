using UnityEngine;

/// <summary>
/// One server in the server list; clicking it makes it the server in use.
/// </summary>
public class ServerListPref : MonoBehaviour {

	public ServerInfo serverinfo;
	public UILabel servername;
	public UILabel serverstatus;

	void Start () {
	
	}

	void Update () {
	
	}

	public void UpdateShow(ServerInfo s){
		serverinfo = s;
		servername.text = s.name;
		serverstatus.text = s.status;
	}

	/// <summary>
	/// Closes the list and shows the start screen with this server, as getnowserver does.
	/// </summary>
	public void OnClick(){
		SGStartManager._instance.serverInter.SetActive (false);
		SGStartManager._instance.InitMain (serverinfo);
	}
}
