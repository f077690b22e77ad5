/*
 * Keeps up to four Flag objects spawned from FlagModel, plus three per-round arrays: candidate
 * positions, selected flag numbers and opened flags. CreateFlag spawns a model, and the new Flag
 * registers itself through SetFlagData(Flag) when its Start runs, which reparents it here and
 * returns its slot index or -1. The other accessors take that slot index and treat -1 as no flag.
 * The three arrays stay null until their Initialize method sets their size, so that call has to
 * come before any Set or Get on them.
 */
using UnityEngine;

public class FlagManager : Singleton<FlagManager>
{
    [SerializeField]
    private GameObject FlagModel;                           //フラグモデル

    /// <summary>
    /// This limit caps both CreateFlag and SetFlagData, and it also sets the size of flagData.
    /// </summary>
    private const int flagMaxNum = 4;                       //フラグの最大数

    private int flagNowNum;                                 //現在存在しているフラグの数

    private int[] mSelectFlagNum;                           //プレイセレクトの旗番号保存用
    private bool[] mFlagOpenFlag;                           //旗開けた判定
    private Vector3[] mCandidatePos;                        //候補地点


    /// <summary>
    /// Slots fill in the order flags register. ResetData resets the count but leaves the old
    /// references in place until they are overwritten.
    /// </summary>
    protected Flag[] flagData = new Flag[flagMaxNum];       //フラグデータ

    // Use this for initialization
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The check counts only flags that have already registered, and registration waits for the new
    /// Flag's Start. Several calls in one frame can all pass, and SetFlagData then destroys the
    /// extras.
    /// </summary>
    public void CreateFlag(Vector3 pos)
    {
        //現在設定されている数より多かったら生成しない

        if (flagNowNum >= flagMaxNum)
        {
            return;
        }

        Instantiate(FlagModel, pos, Quaternion.identity);
    }

    public void ResetData()
    {
        // Only the registered slots from 0 to flagNowNum-1 are destroyed.
        for(int i = 0; i < flagNowNum; i++)
        {
            Destroy(flagData[i].gameObject);  
        }

        flagNowNum = 0;
    }

    /// <summary>
    /// The slot index returned here is the value every index-based accessor expects. The parent is
    /// set to this manager.
    /// </summary>
    public int SetFlagData(Flag flag)
    {
        //最大数を超えて生成されたフラグは登録せずに消す
        if (flagNowNum >= flagMaxNum)
        {
            Destroy(flag.gameObject);
            return -1;
        }

        flagData[flagNowNum] = flag;
        flagData[flagNowNum].transform.parent = this.transform;
        int ind = flagNowNum;
        flagNowNum++;
        return ind;
    }

    //選択スロットの地点初期化
    public void InitializeCandidate(int num)
    {
        // The size fixes which indexes are valid for SetCandidatePos and GetCandidatePos.
        mCandidatePos = new Vector3[num];
    }

    public void SetCandidatePos(int index, Vector3 pos)
    {
        mCandidatePos[index] = pos;
    }

    public Vector3 GetCandidatePos(int index)
    {
        return mCandidatePos[index];
    }

    public int GetCandidatePosNum()
    {
        return mCandidatePos.Length;
    }

    //プレイヤーが選択した旗を保存する用
    public void InitializeSelectFlagNum(int num)
    {
        // Entries hold candidate indexes; NPCAIManager uses them to index both the opened flags
        // and a character's visited points.
        mSelectFlagNum = new int[num];
    }

    public void SetSelectFlagNum(int index, int num)
    {
        mSelectFlagNum[index] = num;
    }

    public int GetSelectFlagNum(int index)
    {
        return mSelectFlagNum[index];
    }

    public int GetSelectFlagNumLength()
    {
        return mSelectFlagNum.Length;
    }

    //開いた判定初期化
    public void InitializeFlagOpenFlg(int num)
    {
        // Indexed by candidate index, like mCandidatePos.
        mFlagOpenFlag = new bool[num];
    }

    public void SetFlagOpenFlg(int index, bool open)
    {
        mFlagOpenFlag[index] = open;
    }

    public bool GetFlagOpenFlg(int index)
    {
        return mFlagOpenFlag[index];
    }

    public int GetFlagOpenFlgLength()
    {
        return mFlagOpenFlag.Length;
    }

    //フラッグのデータをゲット
    public Flag GetFlagData(int index)
    {
        // -1 is the index a Flag gets when registration is refused, so it maps to null instead of
        // an array access.
        if (index == -1)
        {
            return null;
        }

        return flagData[index];
    }

    //フラッグのデータをセット
    public void SetFlagData(int index, Flag flag)
    {
        if(index == -1)
        {
            return;
        }

        flagData[index] = flag;
    }

    //フラッグの座標をゲット
    public Vector3 GetFlagPos(int index)
    {
        if(index == -1)
        {
            return new Vector3(0, 0, 0);
        }

        return flagData[index].transform.position;
    }

    //キャッチフラッグのセット
    public void SetCatchFlag(int index, bool flag)
    {
        if(index == -1)
        {
            return;
        }

        flagData[index].CatchFlag = flag;
    }

    //キャッチフラッグのゲット
    public bool GetCatchFlag(int index)
    {
        if (index == -1)
        {
            return false;
        }

        return flagData[index].CatchFlag;
    }

    //現在フラグ数のゲッター
    public int FlagNowNum
    {
        get { return flagNowNum; }
    }
}
