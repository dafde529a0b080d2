// Stand-in for 2D Toolkit's tk2dTextMesh: keeps the text and colour a view or the code gives it (nothing is drawn).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] private string _text = "";
	[SerializeField] private Color _color = Color.white;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}
}
