/*
 * Plays a sound effect when the button is pressed or released by subscribing to its down and up
 * events at start. If no button is assigned or found, the component destroys itself.
 */
using UnityEngine;

public class ButtonSoundEvent : MonoBehaviour
{
	[SerializeField]
	private	tk2dButton		parent;

	public string			buttonDownSoundName;
	public string			buttonUpSoundName;

	private void Start()
	{
		if (parent == null) {
			parent = GetComponent<tk2dButton>();
			if (parent == null) {
				Destroy(this);
				return;
			}
		}

		parent.ButtonDownEvent += ButtonDownSound;
		parent.ButtonUpEvent += ButtonUpSound;
	}

	public void ButtonDownSound(tk2dButton source)
	{
		// An unset or empty name means no sound for this event.
		if (buttonDownSoundName != null && buttonDownSoundName.Length > 0) {
            SoundManager.Instance.PlaySE(buttonDownSoundName);
		}
	}

	public void ButtonUpSound(tk2dButton source)
	{
		if (buttonUpSoundName != null && buttonUpSoundName.Length > 0) {
			SoundManager.Instance.PlaySE(buttonUpSoundName);
		}
	}
}
