/*
 * Each frame, after all Update calls, sets the object's world rotation to zero so its parent's
 * rotation does not turn it.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {
    private Camera targetCamera;

	private void Start () {
	}	

	private void Update () {
	}

	private void LateUpdate(){
		transform.localEulerAngles = new Vector3(0, 0, 0);
		transform.eulerAngles = new Vector3(0, 0, 0);
	}
}
