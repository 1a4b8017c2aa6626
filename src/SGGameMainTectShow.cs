/*
 * Each time this component is enabled, it has the game manager refresh the main display and check
 * for new tips.
 */
using UnityEngine;


public class SGGameMainTectShow : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }
    private void OnEnable()
    {
        // Skipped while sggame is inactive in the hierarchy or no SGGameManager instance exists
        // yet.
        if (SGManager._instance.sggame.activeInHierarchy && SGGameManager._instance != null)
        {
            SGGameManager._instance.UpdateShowsgmain();
            SGGameManager._instance.CheckNewTip();
        }
    }
}
