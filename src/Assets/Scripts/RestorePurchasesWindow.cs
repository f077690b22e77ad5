/*
 * Toggles its own GameObject's visibility; OK starts a restore through the purchase manager
 * singleton, and Complete hides the window.
 */
using UnityEngine;

public class RestorePurchasesWindow : MonoBehaviour
{
	public void Open ()
	{
		this.gameObject.SetActive (true);
	}
	
	public void Close ()
	{
		this.gameObject.SetActive (false);
	}
	
	public void OK()
	{	
		PurchaseManager.Instance.StartRestore ();
	}
	
	public void Complete()
	{
		Debug.Log ("Complete Display");
		Close ();
	}

	public void Cancel()
	{
	}
}
