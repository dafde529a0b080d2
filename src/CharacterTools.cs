/*
 * Holds a serialized list of MonsterScript components in Enemy.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterTools : MonoBehaviour
{
    public List<MonsterScript> Enemy;
}
