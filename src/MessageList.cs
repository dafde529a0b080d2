/*
 * Serializable pair of a list id and a type, both stored as strings.
 */
using UnityEngine;

[System.Serializable]
public struct MessageList
{
	public string listId;
	public string type;
}
