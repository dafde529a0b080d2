// Stand-in for 2D Toolkit's tk2dSpriteCollectionData: only the type is used (as a parameter of ISpriteCollectionForceBuild).
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
