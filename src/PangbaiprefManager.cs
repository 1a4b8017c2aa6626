/*
 * Shows a text line whose height grows with its length, and fades it in each frame from
 * transparent to opaque.
 */
using UnityEngine;

public class PangbaiprefManager : MonoBehaviour {

   
	void Start () {
		
	}
	
	void Update () {
        if(GetComponent<UILabel>().alpha < 0.9f){
            GetComponent<UILabel>().alpha += Time.deltaTime;
        } else if(GetComponent<UILabel>().alpha < 1){
            GetComponent<UILabel>().alpha = 1;
        }
	}

    public void UpdateShow(string s){
        UILabel ul = GetComponent<UILabel>();
        ul.text = s;
        // Allows one 18-unit row per 20 characters, so 41 characters gives 18 * 2 + 18 = 54, and 1
        // to 20 characters give 18.
        ul.height = 18 * ((s.Length - 1) / 20) + 18;
        ul.alpha = 0;
    }
}
