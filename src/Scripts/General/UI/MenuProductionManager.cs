/*
 * Plays the staggered drop-in animations for the main menu and for the game type selection screen.
 * Each element gets its scale from its AutoScaleSprite, is shifted along x by a fixed offset times
 * that scale, and then has its FallBouncingAnimation started with the same scale. The second
 * element of each screen is handled in a coroutine that waits 0.1 seconds before starting it, so
 * the elements enter one after another. The type selection path also switches the description
 * sprites to English variants when the system language is not Japanese. After the hunt animations
 * start, it starts the character select coroutine again. Coroutines are started by their method
 * name as a string, so renaming either coroutine breaks those calls.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// メニュー演出
/// </summary>
public class MenuProductionManager : Singleton<MenuProductionManager>
{
  /// <summary>
  /// ゲーム選択アニメーション
  /// </summary>
  [SerializeField]
  private FallBouncingAnimation GameSelectAnimation;

  /// <summary>
  /// キャラ選択アニメーション
  /// </summary>
  [SerializeField]
  private FallBouncingAnimation CharaSelectAnimation;

  /// <summary>
  /// ゲーム選択スタンダードアニメーション
  /// </summary>
  [SerializeField]
  private FallBouncingAnimation StandardAnimation;

  /// <summary>
  /// ゲーム選択スタンダード説明アニメーション
  /// </summary>
  [SerializeField]
  private FallBouncingAnimation StandardDecAnimation;

  /// <summary>
  /// ゲーム選択フラッグハントアニメーション
  /// </summary>
  [SerializeField]
  private FallBouncingAnimation HuntAnimation;

  /// <summary>
  /// ゲーム選択フラッグハント説明アニメーション
  /// </summary>
  [SerializeField]
  private FallBouncingAnimation HuntDecAnimation;

  /// <summary>
  /// メインメニュー演出開始
  /// </summary>
  public void BeginMainMenuAnimation ()
  {
    { // ゲームモード選択
      AutoScaleSprite autoScaler = this.GameSelectAnimation.gameObject.GetComponent<AutoScaleSprite> ();
      // Scaling is called before Scale is read, so the x offset and StartAnimation both use the
      // scale as it stands after this call.
      autoScaler.Scaling ();

      // オートスケーラーによってアニメーションの位置もずらす
      var pos = this.GameSelectAnimation.gameObject.transform.localPosition;
      // This assigns an absolute x rather than adding to the current one: with Scale.x at 0.5 the
      // object is placed at 343, wherever it sat before.
      pos.x = 686.0f * autoScaler.Scale.x;
      this.GameSelectAnimation.gameObject.transform.localPosition = pos;

      // The animation receives the same scale that was used for the offset, so position and size
      // stay consistent.
      this.GameSelectAnimation.StartAnimation (autoScaler.Scale);
    }

    // 0.1秒タイミングをずらしてキャラ選択
    this.StartCoroutine ("CharaSelectAnimationWait");
  }

  /// <summary>
  /// キャラ選択演出タイミングを0.1秒遅らせる
  /// </summary>
  IEnumerator CharaSelectAnimationWait ()
  {
    AutoScaleSprite autoScaler = this.CharaSelectAnimation.gameObject.GetComponent<AutoScaleSprite> ();
    autoScaler.Scaling ();

    // オートスケーラーによってアニメーションの位置もずらす
    var pos = this.CharaSelectAnimation.gameObject.transform.localPosition;
    pos.x = 686.0f * autoScaler.Scale.x;
    this.CharaSelectAnimation.gameObject.transform.localPosition = pos;

    // The position is set before the wait, so the object has already moved when the 0.1 second
    // delay begins; only the start of the animation is delayed.
    yield return new WaitForSeconds (0.1f);
    this.CharaSelectAnimation.StartAnimation (autoScaler.Scale);
  }

  /// <summary>
  /// タイプ選択演出開始
  /// </summary>
  public void BeginTypeSelectAnimation ()
  {
    {
      // オートスケールファイルを取得
      var autoScaler = this.StandardAnimation.gameObject.GetComponent<AutoScaleSprite> ();
      autoScaler.Scaling ();

      // オートスケーラーによってアニメーションの位置もずらす
      var pos = this.StandardAnimation.gameObject.transform.localPosition;
      // Unlike the main menu, the offset is added to the current x: with x at 0 and Scale.x at 0.5
      // the result is 262.5.
      pos.x += 525.0f * autoScaler.Scale.x;
      this.StandardAnimation.gameObject.transform.localPosition = pos;

      this.StandardAnimation.StartAnimation (autoScaler.Scale);
    }
    {
      // オートスケールファイルを取得
      var autoScaler = this.StandardDecAnimation.gameObject.GetComponent<AutoScaleSprite> ();
      autoScaler.Scaling ();

      // オートスケーラーによってアニメーションの位置もずらす
      var pos = this.StandardDecAnimation.gameObject.transform.localPosition;
      pos.x += 525.0f * autoScaler.Scale.x;
      this.StandardDecAnimation.gameObject.transform.localPosition = pos;

      this.StandardDecAnimation.StartAnimation (autoScaler.Scale);
      var sprite = this.StandardDecAnimation.gameObject.GetComponent<tk2dSprite> ();

      // Japanese keeps the base sprite name, and any other system language loads
      // gamesel_standard_01_en.
      string file = "gamesel_standard_01";
      if ( Application.systemLanguage != SystemLanguage.Japanese ) {
        file += "_en";
      }
      // The name is resolved to an id within the sprite's own collection before it is assigned.
      sprite.spriteId = sprite.GetSpriteIdByName (file);
    }

    // スタンダード選択、フラッグハント選択のタイミングをずらす
    this.StartCoroutine ("HuntTypeAnimationWait");
  }

  /// <summary>
  /// ハント演出タイミングを0.1秒遅らせる
  /// </summary>
  IEnumerator HuntTypeAnimationWait ()
  {
    AutoScaleSprite autoScaler = this.HuntAnimation.gameObject.GetComponent<AutoScaleSprite> ();
    autoScaler.Scaling ();

    // オートスケーラーによってアニメーションの位置もずらす
    var pos = this.HuntAnimation.gameObject.transform.localPosition;
    pos.x = pos.x + (525.0f * autoScaler.Scale.x);
    this.HuntAnimation.gameObject.transform.localPosition = pos;

    // The description object has its own scaler, so the two hunt objects can be offset and started
    // with different scales.
    AutoScaleSprite decAutoScaler = this.HuntDecAnimation.gameObject.GetComponent<AutoScaleSprite> ();
    decAutoScaler.Scaling ();

    // オートスケーラーによってアニメーションの位置もずらす
    var decPos = this.HuntDecAnimation.gameObject.transform.localPosition;
    decPos.x = decPos.x + (525.0f * decAutoScaler.Scale.x);
    this.HuntDecAnimation.gameObject.transform.localPosition = decPos;

    var sprite = this.HuntDecAnimation.gameObject.GetComponent<tk2dSprite> ();

    string file = "gamesel_flaghunt_01";
    if (Application.systemLanguage != SystemLanguage.Japanese) {
      file += "_en";
    }
    sprite.spriteId = sprite.GetSpriteIdByName (file);

    // Both hunt animations start together, 0.1 seconds after the standard ones started in
    // BeginTypeSelectAnimation.
    yield return new WaitForSeconds (0.1f);
    this.HuntAnimation.StartAnimation (autoScaler.Scale);
    // The character select coroutine is launched again next and adds its own 0.1 second delay.
    this.HuntDecAnimation.StartAnimation (decAutoScaler.Scale);

    // キャラ選択フェードアウトと同じタイミングで行う
    this.StartCoroutine ("CharaSelectAnimationWait");
  }
}
