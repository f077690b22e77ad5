using UnityEngine;

/// <summary>
/// プライバシーポリシー画面
/// </summary>
public class PrivacyPolicyGUI : MonoBehaviour
{
  /// <summary>
  /// ボタンスプライト
  /// </summary>
  [SerializeField]
  [Header ("ボタンスプライト")]
  private tk2dSprite m_ButtonSprite;

  /// <summary>
  /// タイトルスプライト
  /// </summary>
  [Header ("タイトルスプライト")]
  [SerializeField]
  private tk2dSprite m_TitleSprite;

  /// <summary>
  /// Use this for initialization
  /// </summary>
  void Start ()
  {
    
  }

  /// <summary>
  /// 初期化
  /// </summary>
  void Awake ()
  {
    // 現状、日本語と英語で分岐しているので日本語以外は英語の素材を適用
    if (Application.systemLanguage != SystemLanguage.Japanese) {
      // Only non-Japanese languages change the sprites here, so Japanese keeps the sprites
      // assigned in the inspector.
      this.m_ButtonSprite.SetSprite ("button_agree_en");
      this.m_TitleSprite.SetSprite ("privacy_title_en");
    }
  }

  /// <summary>
  /// Update is called once per frame
  /// </summary>
  void Update ()
  {
    
  }

  /// <summary>
  /// 閉じる
  /// </summary>
  private void Close ()
  {
    // Deactivating hides the screen without destroying it.
    this.gameObject.SetActive (false);
  }
}
