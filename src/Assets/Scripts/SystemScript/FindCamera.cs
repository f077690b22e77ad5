using UnityEngine;

public class FindCamera : MonoBehaviour {

	[SerializeField]
	string cameraName;

	// Use this for initialization
	void Awake ()
	{
		transform.GetComponent<Canvas>().worldCamera = GameObject.Find(cameraName).GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
