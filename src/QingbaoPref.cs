using UnityEngine;

/// <summary>
/// One unit in the battle intelligence list; a click shows that unit's details.
/// </summary>
public class QingbaoPref : MonoBehaviour {

	public int poscode;
	public UILabel wjname;

	public void UpdateShow(int pos, string n){
		poscode = pos;
		wjname.text = n;
	}

	public void OnClick(){
		ZhandouWujiangManager zwm = ZhandouManager._instance.GetZDWJMByPoscode(poscode);
		if (zwm != null) {
			EnemyInfoDescManager._instance.UpdateShow(zwm.zdwj);
		}
	}
}
