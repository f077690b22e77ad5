/*
 * Scales a topmost 2D Toolkit sprite and its sprite descendants once to the GUI camera's target
 * resolution, stretching x and y independently. Scaling skips objects that have a sprite ancestor
 * and multiplies world position and sprite scale by the per-axis target/native ratio. It then
 * marks itself done through mIsScaling and hands the same two factors to SetChildScale, which
 * recurses through all descendants.
 */
using UnityEngine;

public class AutoScaleSpriteXY : MonoBehaviour
{
	[SerializeField]
	private tk2dCamera viewCamera;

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
		// Sprite z scale is kept; with native 640x960 and target 800x1440, a scale of (1,1,1)
		// becomes (1.25,1.5,1).
		sprite.scale = new Vector3(currentScale.x*resolution.x, currentScale.y*resolution.y, currentScale.z);

		this.mIsScaling = true;
		this.mScale = resolution;

		for (int i = 0; i < transform.childCount; i++)
		{
			SetChildScale(transform.GetChild(i), resolution.x, resolution.y);
		}
	}

	public void SetChildScale(Transform child, float scaleX, float scaleY)
	{
		tk2dSprite childSprite = child.gameObject.GetComponent<tk2dSprite>();
		AutoScaleSpriteXY childAutoScaleSprite = child.gameObject.GetComponent<AutoScaleSpriteXY>();
		// Only children that carry both a sprite and this component and are not yet scaled are
		// changed; their local offset from the parent is stretched by the same two factors.
		if (childSprite != null && childAutoScaleSprite != null && !childAutoScaleSprite.mIsScaling)
		{
			Vector3 vec = child.transform.localPosition;
			vec.x *= scaleX;
			vec.y *= scaleY;
			child.transform.localPosition = vec;

			Vector3 currentScale = childSprite.scale;
			childSprite.scale = new Vector3(
				currentScale.x*scaleX,
				currentScale.y*scaleY,
				currentScale.z);
			
			childAutoScaleSprite.mIsScaling = true;
			childAutoScaleSprite.mScale = new Vector2(scaleX, scaleY);
		}

		for (int i = 0; i < child.transform.childCount; i++)
		{
			SetChildScale(child.GetChild(i), scaleX, scaleY);
		}
	}
}
