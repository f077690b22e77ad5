using UnityEngine;

public class Flag : MonoBehaviour
{
    private int flagIndex;                                  //自分のフラグの番号

    private bool mCatchFlag;                                //キャッチした判定


    // Use this for initialization
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        mCatchFlag = false;

        //フラグ登録
        flagIndex = FlagManager.Instance.SetFlagData(this);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool CatchFlag
    {
        get { return mCatchFlag; }
        set { mCatchFlag = value; }
    }
}
