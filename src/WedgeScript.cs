using UnityEngine;

/*
    楔(くさび)の回転.
*/
public class WedgeScript : MonoBehaviour
{
    /// <summary>
    /// ルート.
    /// </summary>
    public GameObject Root;

    /// <summary>
    /// 回転スピード.
    /// </summary>
    public float RotetaSpeed = 0.0f;
    
    // Update is called once per frame
    void Update()
    {
        // 楔を回す.
        Root.transform.Rotate(RotetaSpeed * 6.0f * Time.deltaTime, 0, RotetaSpeed * Time.deltaTime);
    }
}
