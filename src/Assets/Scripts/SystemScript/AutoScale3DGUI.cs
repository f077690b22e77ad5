/*
 * Resizes and repositions an object once, in Start, so it follows the GUI camera's target
 * resolution. A per-axis ratio of target to native resolution is computed. The x and y of the
 * world or local position are multiplied by that ratio, or by its smaller or larger component. All
 * three local scale components are multiplied by the smaller or larger component, while position z
 * is kept.
 */
using UnityEngine;

public class AutoScale3DGUI : MonoBehaviour
{
	[SerializeField]
	private tk2dCamera viewCamera;

	public enum ScalingMode
	{
		UseMin,
		UseMax,
	}
	
	[SerializeField]
	private ScalingMode scalingMode = ScalingMode.UseMin;
	
	public enum PositionScalingMode
	{
		Global,
		Local,
	}
	
	[SerializeField]
	private PositionScalingMode positionScalingMode = PositionScalingMode.Global;
	
	public enum PositioningMode
	{
		UseMin,
		UseResolution,
		UseMax,
	}
	
	[SerializeField]
	private PositioningMode positioningMode = PositioningMode.UseResolution;

	// Use this for initialization
	private void Start()
	{
		if(viewCamera == null){
			GameObject go = GameObject.Find("GUICamera");
			viewCamera = go.GetComponent<tk2dCamera>();
		}
		
		Vector2 resolution;
		// Per-axis stretch; for example native 640x960 and target 800x1440 give 1.25 by 1.5.
		resolution.x = viewCamera.TargetResolution.x/viewCamera.NativeResolution.x;
		resolution.y = viewCamera.TargetResolution.y/viewCamera.NativeResolution.y;
		
		Vector2 positionResolution;
		// UseMin and UseMax apply one factor to both axes (1.25 or 1.5 in the example), while
		// UseResolution moves x and y independently.
		if(positioningMode == PositioningMode.UseMin){
			positionResolution.x = Mathf.Min(resolution.x, resolution.y);
			positionResolution.y = Mathf.Min(resolution.x, resolution.y);
		} else if(positioningMode == PositioningMode.UseMax){
			positionResolution.x = Mathf.Max(resolution.x, resolution.y);
			positionResolution.y = Mathf.Max(resolution.x, resolution.y);
		} else {
			positionResolution = resolution;
		}

		Vector3 vec;
		if(positionScalingMode == PositionScalingMode.Global){
			vec = transform.position;
		}else{
			vec = transform.localPosition;
		}

		vec.x *= positionResolution.x;
		vec.y *= positionResolution.y;
		
		if(positionScalingMode == PositionScalingMode.Global){
			transform.position = vec;
		}else{
			transform.localPosition = vec;
		}
		
		float sacleResolution;
		if(scalingMode == ScalingMode.UseMin){
			sacleResolution = Mathf.Min(resolution.x, resolution.y);
		}else{
			sacleResolution = Mathf.Max(resolution.x, resolution.y);
		}
		
		Vector3 localScale = transform.localScale;
		transform.localScale = new Vector3(localScale.x*sacleResolution, localScale.y*sacleResolution, localScale.z*sacleResolution);
	}
}
