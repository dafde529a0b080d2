/*
 * Spawns the "Ui/UI__12_tokutei" prefab at the origin on Start, and destroys that copy when this
 * component is destroyed.
 */
using UnityEngine;

public class TokuteiScroll : MonoBehaviour {

    private GameObject textScroll;
	void Start () {
        textScroll = Instantiate(Resources.Load<GameObject>("Ui/UI__12_tokutei"), Vector3.zero, Quaternion.identity) as GameObject;
    }

    private void OnDestroy()
    {
        Destroy(textScroll);
    }

    // Update is called once per frame
    void Update () {
    }
}
