/*
 * Adjusts a UI element that has a RectTransform once, in Awake, to the GUI camera's target
 * resolution. Position x and y are multiplied by the per-axis target/native ratio, and z by either
 * that x ratio or a fixed 1.125. Local scale x and y use the smaller, larger or per-axis ratio,
 * and scale z uses a mode-dependent factor. A final x offset based on half the rect width shifts
 * the element for Left or Right scaling centres and is zero for Center.
 */
using UnityEngine;

public class AutoScaleUnityGui : MonoBehaviour
{
	[SerializeField]
	private tk2dCamera viewCamera;

	public enum ScalingMode
	{
		UseMin,
		UseMax,
		UseMin3D,
		UseMax3D,
		Expend,
	}

	[SerializeField]
	private ScalingMode scalingMode = ScalingMode.UseMin;

	private enum ScalingCenter
	{
		Left,
		Center,
		Right,
	}

	[SerializeField]
	private ScalingCenter scalingCenter = ScalingCenter.Left;

	public enum PositionScalingMode
	{
		Global,
		Local,
	}

	[SerializeField]
	private PositionScalingMode positionScalingMode = PositionScalingMode.Local;

	// Use this for initialization
	private void Awake()
	{
		if(viewCamera == null){
			GameObject go = GameObject.Find("GUICamera");
			viewCamera = go.GetComponent<tk2dCamera>();
		}

		Vector2 resolution;
		resolution.x = viewCamera.TargetResolution.x / viewCamera.NativeResolution.x;
		resolution.y = viewCamera.TargetResolution.y / viewCamera.NativeResolution.y;

		Vector3 vec;
		Rect rc = this.gameObject.GetComponent<RectTransform>().rect;
		float offsetX = rc.width/2.0f;

		if(positionScalingMode == PositionScalingMode.Global){
			vec = transform.position;
		}else{
			vec = transform.localPosition;
		}

		if (scalingCenter == ScalingCenter.Left)
		{
			vec.x -= offsetX;
		}
		else if (scalingCenter == ScalingCenter.Right)
		{
			vec.x += offsetX;
		}

		vec.x *= resolution.x;
		vec.y *= resolution.y;
		// Only the 3D modes tie position z to the resolution; all other modes multiply it by
		// 1.125.
		if(scalingMode == ScalingMode.UseMin3D || scalingMode == ScalingMode.UseMax3D)
		{
			vec.z *= resolution.x;
		}
		else
		{
			vec.z *= 1.125f;
		}

		if (scalingCenter == ScalingCenter.Left)
		{
			vec.x += offsetX * resolution.x;
		}
		else if (scalingCenter == ScalingCenter.Right)
		{
			vec.x -= offsetX * resolution.x;
		}

		if(positionScalingMode == PositionScalingMode.Global){
			transform.position = vec;
		}else{
			transform.localPosition = vec;
		}
		
		float sacleResolution;
		float zResolution;
		// Scale z factor is 1.125 for UseMin, and 4/3 for UseMax and Expend; the 3D variants
		// replace it below with the smaller or larger ratio.
		if(scalingMode == ScalingMode.UseMin || scalingMode == ScalingMode.UseMin3D)
		{
			sacleResolution = Mathf.Min(resolution.x, resolution.y);
			zResolution = 1.125f;
		}
		else
		{
			sacleResolution = Mathf.Max(resolution.x, resolution.y);
			zResolution = 4.0f/3.0f;
		}
		if (scalingMode == ScalingMode.UseMin3D)
		{
			zResolution = Mathf.Min(resolution.x, resolution.y);
		}
		else if (scalingMode == ScalingMode.UseMax3D)
		{
			zResolution = Mathf.Max(resolution.x, resolution.y);
		}

		Vector3 localScale = transform.localScale;
		if (scalingMode == ScalingMode.Expend)
		{
			//縦横比を維持しないスケーリング
			transform.localScale = new Vector3(localScale.x*resolution.x, localScale.y*resolution.y, localScale.z*zResolution);
		}
		else
		{
			transform.localScale = new Vector3(localScale.x*sacleResolution, localScale.y*sacleResolution, localScale.z*zResolution);
		}

		Vector3 scalingOffset = Vector3.zero;
		// For a 200-wide rect with ratios 1.25 by 1.5, UseMax and scale 1: offsetX is 100 and the
		// new x scale is 1.5, so 150 - 125 = 25 is added for Left and subtracted for Right.
		scalingOffset.x = offsetX*transform.localScale.x - offsetX*resolution.x;
		if (scalingCenter == ScalingCenter.Right)
		{
			scalingOffset.x *= -1.0f;
		}
		else if (scalingCenter == ScalingCenter.Center)
		{
			scalingOffset.x = 0.0f;
		}

		if(positionScalingMode == PositionScalingMode.Global){
			transform.position += scalingOffset;
		}else{
			transform.localPosition += scalingOffset;
		}
	}
}
