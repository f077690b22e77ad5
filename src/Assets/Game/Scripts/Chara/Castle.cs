using UnityEngine;


public class Castle : MonoBehaviour
{
    //アニメーター取得用
    private Animator mAnimator;
    //壊れている判定
    private bool mBreakFlag;

    // Use this for initialization
    void Awake()
    {
        //アニメーター取得
        mAnimator = GetComponentInChildren<Animator>();
        //壊れている判定初期化
        mBreakFlag = false;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //城壊した
    public bool CastleBreak()
    {
        if (mBreakFlag)
        { return false; }

        mBreakFlag = true;

        //SE再生
        SoundManager.Instance.PlaySE("SE_Castle");

        Debug.Log("CastleBreak");
        mAnimator.SetBool("IsCastleBreak", true);
        mAnimator.Play("Start");

        return true;
    }

    //城壊れてる判定のゲッター
    public bool BreakFlg { get { return mBreakFlag; } }
}
