/*
 * Opens and closes the retry and retire windows by toggling whether their GameObjects are active,
 * with one open method and one close method for each window.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

  #region variables
  [SerializeField]
  private GameObject retryWindow;

  [SerializeField]
  private GameObject retireWindow;
  #endregion


  public void OpenRetryWindow ()
  {
    this.retryWindow.SetActive (true);
  }

  public void CloseRetryWindow ()
  {
    this.retryWindow.SetActive (false);
  }

  public void OpenRetireWindow ()
  {
    this.retireWindow.SetActive (true);
  }

  public void CloseRetireWindow ()
  {
    this.retireWindow.SetActive (false);
  }
}
