/*
 * Spawns the "Ui/UI__7_privacy" prefab at the origin on Start, and destroys that copy when this
 * component is destroyed.
 */
using UnityEngine;

public class PrivacyScroll : MonoBehaviour {

    private GameObject textScroll;
	void Start () {
        textScroll = Instantiate(Resources.Load<GameObject>("Ui/UI__7_privacy"), Vector3.zero, Quaternion.identity) as GameObject;
    }

    private void OnDestroy()
    {
        Destroy(textScroll);
    }

    // Update is called once per frame
    void Update () {
    }
}
