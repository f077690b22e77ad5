// Stand-in for tk2d's tk2dButton: a press of its object raises the button events and sends messageName to targetObject.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	// Where the press goes when the button is released.
	public GameObject targetObject;
	public string messageName = "";

	// Press look (kept as set; nothing is drawn).
	public float targetScale = 1.1f;
	public float scaleTime = 0.05f;
	public float pressedWaitTime = 0.3f;

	public event ButtonHandlerDelegate ButtonAutoFireEvent;
	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;

	private bool held = false;

	// Sent by the touch on this object (works while Time.timeScale is 0, as tk2d's buttons do).
	private void OnMouseDown()
	{
		held = true;
		if (ButtonDownEvent != null) {
			ButtonDownEvent(this);
		}
	}

	private void OnMouseUp()
	{
		if (!held) {
			return;
		}
		held = false;
		if (ButtonUpEvent != null) {
			ButtonUpEvent(this);
		}
		if (targetObject != null && messageName != null && messageName.Length > 0) {
			targetObject.SendMessage(messageName);
		}
	}

	// While held, the button fires every frame.
	private void Update()
	{
		if (held && ButtonAutoFireEvent != null) {
			ButtonAutoFireEvent(this);
		}
	}

	private void OnDisable()
	{
		held = false;
	}
}
