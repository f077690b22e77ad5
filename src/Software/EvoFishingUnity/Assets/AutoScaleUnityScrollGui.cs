/*
 * Rescales a UI object once, in Awake, by the ratio between the tk2dCamera's target and native
 * resolutions; the camera comes from the field or else from the GameObject named "GUICamera". The
 * position is scaled per axis, in world or local space, about the object's centre or about its
 * left or right edge. The RectTransform's sizeDelta is then scaled by the smaller, larger or
 * per-axis ratio, chosen by scalingMode. Because the width can grow by a different factor than the
 * position, a final offset keeps the chosen edge in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoScaleUnityScrollGui : MonoBehaviour {
	public enum ScalingMode
	{
		UseMin,
		UseMax,
		UseBoth,
		UseMin3D,
		UseMax3D,
	};
	public enum PositionScalingMode
	{
		Global,
		Local,
	};

	private enum ScalingCenter
	{
		Left,
		Center,
		Right,
	};
	[SerializeField]
	private tk2dCamera viewCamera;

	[SerializeField]
	private ScalingMode scalingMode;

	[SerializeField]
	private ScalingCenter scalingCenter;

	[SerializeField]
	private PositionScalingMode positionScalingMode = PositionScalingMode.Local;

	private void Awake()
	{
		if (viewCamera == null) {
			GameObject obj = GameObject.Find("GUICamera");
			viewCamera = obj.GetComponent<tk2dCamera>();
		}
		// Per-axis ratio, for example native 960x640 and target 1920x960 give (2, 1.5).
		Vector2	scaleRate;
		scaleRate.x = viewCamera.TargetResolution.x / viewCamera.NativeResolution.x;
		scaleRate.y = viewCamera.TargetResolution.y / viewCamera.NativeResolution.y;

        Vector3 pos;

        Rect rect;
        
        rect = this.gameObject.GetComponent<RectTransform>().rect;
        // Half of the width before resizing; the resize further down does not change this value.
        float halfWidth = rect.width / 2.0f;

        if (positionScalingMode == PositionScalingMode.Global)
        {
            pos = transform.position;
        }
        else
        {
            pos = transform.localPosition;
        }

        // Moving to the chosen edge before scaling makes that edge, not the centre, land at the
        // scaled position.
        if (scalingCenter == ScalingCenter.Left )
        {
            pos.x -= halfWidth;
        }
        else if(scalingCenter == ScalingCenter.Right)
        {
            pos.x += halfWidth;
        }
        
        pos.x *= scaleRate.x;
        pos.y *= scaleRate.y;
		if (scalingMode == ScalingMode.UseMin3D || scalingMode == ScalingMode.UseMax3D) {
			pos.z *= scaleRate.x;
		} else {
			pos.z *= 1.125f;
		}

        // Example with rate x 2, Left, halfWidth 100 and x 300: the edge at 200 scales to 400,
        // then the centre goes to 400 + 200 = 600.
        if (scalingCenter == ScalingCenter.Left)
        {
            pos.x += halfWidth * scaleRate.x;
        }
        else if (scalingCenter == ScalingCenter.Right)
        {
            pos.x -= halfWidth * scaleRate.x;
        }

        if (positionScalingMode == PositionScalingMode.Global)
        {
            transform.position = pos;
        }
        else
        {
            transform.localPosition = pos;
        }

        float	scaleX;
        float	scaleY;
        float	scaleZ;
        if ((scalingMode == ScalingMode.UseMin) || (scalingMode == ScalingMode.UseMin3D)) {
			scaleX = Mathf.Min(scaleRate.x, scaleRate.y);
			scaleY = Mathf.Min(scaleRate.x, scaleRate.y);
			scaleZ = 1.125f;
        } else if(scalingMode == ScalingMode.UseBoth) {
			scaleX = scaleRate.x;
			scaleY = scaleRate.y;
			scaleZ = 1.125f;
        }
        else {
			scaleX = Mathf.Max(scaleRate.x, scaleRate.y);
			scaleY = Mathf.Max(scaleRate.x, scaleRate.y);
			scaleZ = 4.0f / 3.0f;
        }
		if (scalingMode == ScalingMode.UseMin3D) {
			scaleZ = Mathf.Min(scaleRate.x, scaleRate.y);
		} else if (scalingMode == ScalingMode.UseMax3D) {
			scaleZ = Mathf.Max(scaleRate.x, scaleRate.y);
		}

		RectTransform trans = GetComponent<RectTransform>();

		if (trans) {
			Vector2 size = trans.sizeDelta;
			trans.sizeDelta = new Vector2 (size.x * scaleX, size.y * scaleY);

			// 左右基準は新しい幅の半分で端の位置を保つ
			Vector3 scalingOffset = Vector3.zero;
			// Continuing the example under UseMin, scaleX is 1.5, so the offset is 100 * (1.5 - 2)
			// = -50 and the centre ends at 550, which is 150 right of the edge at 400.
			if (scalingCenter == ScalingCenter.Left) {
				scalingOffset.x = halfWidth * (scaleX - scaleRate.x);
			} else if (scalingCenter == ScalingCenter.Right) {
				scalingOffset.x = halfWidth * (scaleRate.x - scaleX);
			}
			if (positionScalingMode == PositionScalingMode.Global) {
				transform.position += scalingOffset;
			} else {
				transform.localPosition += scalingOffset;
			}
		}
	}
}
