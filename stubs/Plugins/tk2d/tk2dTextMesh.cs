// Stand-in for tk2d's tk2dTextMesh: keeps the text it is given (nothing drawn).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField]
	private string _text = "";

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}
}
