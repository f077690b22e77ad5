/*
 * A horizontal slider for either BGM or SE volume. The value is shown by scaling a bar sprite and
 * moving a cursor between MinPosX and MaxPosX. Start hooks the button's down and auto-fire events
 * to touch handling, computes mResolutionScale from the GUI camera, and restores the volume saved
 * in Game. Both SetVolume and SetVolumeFromPosition end in SetTargetVolume, which writes the value
 * to both Game and SoundManager.
 */
using UnityEngine;

public class VolumeController : MonoBehaviour
{
	public enum VolumeType{BGM = 0,SE}
	[SerializeField] private VolumeType volumeType;
	[SerializeField] private tk2dSprite barSprite;
	[SerializeField] private GameObject cursorSprite;
	
	[SerializeField] private float minPosX = -200.0f;
	[SerializeField] private float maxPosX = 200.0f;
	/// <summary>
	/// These bounds and MaxBarScale are multiplied by mResolutionScale. That value is 0 until Start
	/// sets it, so reads before Start return 0.
	/// </summary>
	public float MinPosX {get{return minPosX * mResolutionScale;}}
	public float MaxPosX {get{return maxPosX * mResolutionScale;}}
	
	[SerializeField] private float maxBarScale = 25.0f;

	public float MaxBarScale{get{return maxBarScale * mResolutionScale;}}
	float mResolutionScale;
	
	// Use this for initialization
	void Start ()
	{
		tk2dButton button = gameObject.GetComponent<tk2dButton>();
		button.ButtonDownEvent += ButtonDownController;
		button.ButtonAutoFireEvent += ButtonAutoFireController;
		
		GameObject cameraObj = GameObject.Find("GUICamera");
		tk2dCamera camera = cameraObj.GetComponent<tk2dCamera>();
		// Ratio of target to native width. For example, a target width of 1920 with a native width
		// of 960 gives 2, doubling the bounds to -400 and 400.
		mResolutionScale = camera.TargetResolution.x / camera.NativeResolution.x;
		
		if(volumeType == VolumeType.BGM)
			SetVolume(Singleton<Game>.Instance.BGMVolume);
		else
			SetVolume(Singleton<Game>.Instance.SEVolume);
	}
	
	public void ButtonDownController(tk2dButton source)
	{
		SetVolumeFromPosition(Game.GetTouchPosition().x);
	}
	
	public void ButtonAutoFireController(tk2dButton sorce)
	{
		SetVolumeFromPosition(Game.GetTouchPosition().x);
	}
	
	/// <summary>
	/// Expects a volume in 0..1 and does not clamp it. A bar scale of MaxBarScale × volume and a
	/// cursor at MinPosX + length × volume keep the two visuals aligned.
	/// </summary>
	public void SetVolume(float volume)
	{
		barSprite.scale = new Vector3(MaxBarScale * volume,1.0f,1.0f);
		
		float posLength = Mathf.Abs(MaxPosX - MinPosX);
		
		Vector3 pos = cursorSprite.transform.localPosition;
		cursorSprite.transform.localPosition = new Vector3(MinPosX + posLength * volume,pos.y,pos.z);

		SetTargetVolume(volume);
	}
	
	public void SetVolumeFromPosition(float posX)
	{
		// Converts the screen-space touch x to an offset from the screen center so it can be
		// compared with the slider bounds. For example, with width 960, scale 1 and bounds
		// -200..200, a touch at 580 gives posX 100 and volume (100 + 200) / 400 = 0.75. The bar
		// scale is then 18.75 and the cursor sits at 100.
		posX -= Screen.width * 0.5f;
		
		float posLength = Mathf.Abs(MaxPosX - MinPosX);
		float volume = (posX - MinPosX) / posLength;
		
		// Touches beyond either end clamp the volume to 0 or 1, so the cursor never leaves the
		// bar.
		if(posX > MaxPosX)
			volume = 1.0f;
		else if(posX < MinPosX)
			volume = 0.0f;
		
		Vector3 pos = cursorSprite.transform.localPosition;
		barSprite.scale = new Vector3(MaxBarScale *volume,1.0f,1.0f);
		cursorSprite.transform.localPosition = new Vector3(MinPosX + posLength * volume,pos.y,pos.z);
		
		SetTargetVolume(volume);
	}
	
	public void SetTargetVolume(float volume)
	{
		// Game holds the stored setting and SoundManager applies it. Both are updated so they stay
		// in step.
		if(volumeType == VolumeType.BGM) {
			Singleton<Game>.Instance.BGMVolume = volume;
	
			Singleton<SoundManager>.Instance.BGMVolume = volume;
		}
		else {
			Singleton<Game>.Instance.SEVolume = volume;
		
			Singleton<SoundManager>.Instance.SEVolume = volume;
		}
	}
}
