/*
 * Fades a tk2dSprite's alpha back and forth between 0 and 1, keeping its RGB.
 */
using UnityEngine;

public class Tk2dAlphaSet : MonoBehaviour {

	[SerializeField]
	private tk2dSprite	sprite;
	[SerializeField]
	private float		AlphaRate = 1.0f;
	
	void Start () {
		sprite = GetComponent<tk2dSprite> ();
	}
	

	void Update () {
		// With AlphaRate 2, alpha climbs from 0 to 1 in 0.5 s, then falls back.
		sprite.color = new Color ( sprite.color.r , sprite.color.g , sprite.color.b , Mathf.PingPong ( Time.time * AlphaRate, 1.0f ) );
	}
}
