using UnityEngine;

public class CameraBillboard : MonoBehaviour {
	
	[SerializeField]
	private bool positionInFrontOfCamera = false;
	
	private Camera mTargetCamera;
	public Camera TargetCamera
	{
		get
		{
			return mTargetCamera;
		}
			
		set
		{
			mTargetCamera = value;
		}
	}
	
	[SerializeField]
	private float offset = 0.001f;
	
	// Update is called once per frame
	void Update ()
	{
		// カメラの情報を取得
		// カメラから placeHolder への向きと placeHolder の forward 方向とが同じになるように positionInFrontOfCamera が true の場合は placeHolder の Transform を変更
				
		Vector3 forward = mTargetCamera.transform.forward;
		forward.Normalize();
				
		if(positionInFrontOfCamera == true){
			transform.position = mTargetCamera.transform.position + forward * (mTargetCamera.nearClipPlane + offset);
		}
				
        transform.LookAt(transform.position + mTargetCamera.transform.rotation * new Vector3(0,0,-1), mTargetCamera.transform.rotation * new Vector3(0,1,0));
    }
}
