/*
 * Scales a 2D Toolkit sprite and its sprite descendants once to the GUI camera's target
 * resolution. Only the topmost sprite in a hierarchy does the work: Scaling returns if any
 * ancestor has a sprite. It multiplies its own world position by the per-axis resolution ratio and
 * its sprite scale by the smaller ratio, or per axis when mScaleXY is set, and then SetChildScale
 * walks every descendant. The mIsScaling flag marks an object as done, so each one is scaled at
 * most once by whichever path reaches it first.
 */
using UnityEngine;

public class AutoScaleSprite : MonoBehaviour
{
	[SerializeField]
	private tk2dCamera viewCamera;

	[SerializeField]
	private bool mScaleXY = false;

	private bool mIsScaling = false;

	private Vector2 mScale;
	public Vector2 Scale { get { return mScale; }}

	// Use this for initialization
	private void Start()
	{
		Scaling();
	}

	public void Scaling()
	{
		if (mIsScaling)
		{
			return;
		}

		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if (sprite == null)
		{
			return;
		}

		// Nested sprites are left to the ancestor's SetChildScale pass, which scales their local
		// position instead of their world position.
		for (Transform parent = transform.parent; parent != null; parent = parent.transform.parent)
		{
			tk2dSprite s = parent.gameObject.GetComponent<tk2dSprite>();
			if (s != null)
			{
				return;
			}
		}

		if(viewCamera == null){
			GameObject go = GameObject.Find("GUICamera");
			viewCamera = go.GetComponent<tk2dCamera>();
		}

		Vector2 resolution;
		resolution.x = viewCamera.TargetResolution.x / viewCamera.NativeResolution.x;
		resolution.y = viewCamera.TargetResolution.y / viewCamera.NativeResolution.y;
		
		Vector3 vec = sprite.transform.position;
		vec.x *= resolution.x;
		vec.y *= resolution.y;
		sprite.transform.position = vec;
			
		Vector3 currentScale = sprite.scale;
		float scale = Mathf.Min(resolution.x, resolution.y);
		if(!mScaleXY){
			sprite.scale = new Vector3(currentScale.x*scale, currentScale.y*scale, currentScale.z);
		}else{
			sprite.scale = new Vector3(currentScale.x*resolution.x, currentScale.y*resolution.y, currentScale.z);
		}

		this.mIsScaling = true;
		this.mScale = resolution;

		for (int i = 0; i < transform.childCount; i++)
		{
			SetChildScale(transform.GetChild(i), scale);
		}
	}

	public void SetChildScale(Transform child, float scale)
	{
		tk2dSprite childSprite = child.gameObject.GetComponent<tk2dSprite>();
		AutoScaleSprite childAutoScaleSprite = child.gameObject.GetComponent<AutoScaleSprite>();
		// Children always get the uniform smaller ratio, even when this object uses mScaleXY;
		// descendants without both components stay unchanged but are still searched below.
		if (childSprite != null && childAutoScaleSprite != null && !childAutoScaleSprite.mIsScaling)
		{
			Vector3 vec = child.transform.localPosition;
			vec.x *= scale;
			vec.y *= scale;
			child.transform.localPosition = vec;

			Vector3 currentScale = childSprite.scale;
			childSprite.scale = new Vector3(
				currentScale.x*scale,
				currentScale.y*scale,
				currentScale.z);

			Vector2 resolution;
			resolution.x = viewCamera.TargetResolution.x / viewCamera.NativeResolution.x;
			resolution.y = viewCamera.TargetResolution.y / viewCamera.NativeResolution.y;
			
			childAutoScaleSprite.mIsScaling = true;
			childAutoScaleSprite.mScale = new Vector2(resolution.x, resolution.y);
		}

		for (int i = 0; i < child.transform.childCount; i++)
		{
			SetChildScale(child.GetChild(i), scale);
		}
	}
}
