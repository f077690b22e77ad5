/*
 * Passes the analog pad's movement values to other scripts, with y as the vertical value and x as
 * the horizontal value.
 */
using UnityEngine;

public class ControlManager : MonoBehaviour {
	[SerializeField]
	private AnalogKey Anlogpad;//移動キー
	
	//@Start
	void Start()
	{
	}
	
	//@Update
	void Update()
	{
	}
	
	//縦方向
	public float HighPercentage()
	{
		return Anlogpad.MovePos.y;
	}
	
	//横方向
	public float WidthPercentage()
	{
		return Anlogpad.MovePos.x;
	}
}
