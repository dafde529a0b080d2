/*
 * Spawns "Ui/UI__5_policy" at the origin on Start and destroys it along with this component.
 */
using UnityEngine;

public class UsePolicyScroll : MonoBehaviour {

    private GameObject textScroll;
	void Start () {
        textScroll = Instantiate(Resources.Load<GameObject>("Ui/UI__5_policy"), Vector3.zero, Quaternion.identity) as GameObject;
    }

    private void OnDestroy()
    {
        Destroy(textScroll);
    }
}
