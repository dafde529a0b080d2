/*
 * Empty Unity component that defines no fields, methods or behavior.
 */
using UnityEngine;

public class CameraRange : MonoBehaviour {

}
