/*
 * Keeps a single shared registry of up to eight Player2 characters in insertion order, and every
 * per-character call uses the index that SetCharaData returned. GetCharaModel only spawns a prefab
 * copy and does not store it; the array fills only through SetCharaData, which parents the
 * character under this object and turns its two camera children on or off. The MenuCamera and
 * GameCamera flags must be set before the first character is registered, because only index 0
 * reads them. ResetData destroys all registered characters and clears the count and flags. It also
 * turns one light object around from an angle captured in Awake.
 */
using UnityEngine;

public class CharacterModelManager : Singleton<CharacterModelManager>
{
    [SerializeField]
    private GameObject charaModel00;                        //キャラモデル

    [SerializeField]
    private GameObject charaModel01;                        //キャラモデル

    [SerializeField]
    private GameObject charaModel02;                        //キャラモデル

    [SerializeField]
    private GameObject charaModel03;                        //キャラモデル

    [SerializeField]
    private GameObject charaModel04;                        //キャラモデル

    [SerializeField]
    private GameObject charaModel05;                        //キャラモデル

    [SerializeField]
    private GameObject charaModel06;                        //キャラモデル

    [SerializeField]
    private GameObject charaModel07;                        //キャラモデル

    [SerializeField]
    private GameObject lightObj;                            //ライトオブジェクト

    /// <summary>
    /// Sets the size of charaData and caps the count that GetCharaModel allows.
    /// </summary>
    private const int charaMaxNum = 8;                      //キャラモデルの最大値

    /// <summary>
    /// Slots from 0 to charaNowNum - 1 are live. Slots past that may still hold references to
    /// destroyed objects left by ResetData.
    /// </summary>
    protected Player2[] charaData = new Player2[charaMaxNum];         //キャラデータ

    /// <summary>
    /// Holds both the live count and the next free slot for SetCharaData.
    /// </summary>
    private int charaNowNum;                                //キャラデータ数

    private bool menuCamera;                                //メニュー用カメラ

    private bool gameCamera;                                //ゲーム用カメラ

    /// <summary>
    /// Base angle that every light rotation is built from, so angle changes never add up across
    /// calls.
    /// </summary>
    private Vector3 lightDefAngle;

    // Use this for initialization
    void Awake()
    {
        // Needs lightObj to be assigned in the Inspector before Awake runs.
        lightDefAngle = lightObj.transform.localEulerAngles;
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    //データリセット
    public void ResetData()
    {
        // Only the first charaNowNum slots are destroyed. The array itself is not cleared.
        for(int i = 0; i < charaNowNum; i++)
        {
            Destroy(charaData[i].gameObject);
        }

        // Setting the count to zero makes the next SetCharaData overwrite slot 0.
        charaNowNum = 0;
        menuCamera = false;
        gameCamera = false;
    }
    //キャラモデルの取得
    public void GetCharaModel(Player2.ModelNum modelNum, Vector3 pos, float angle)
    {
        //キャラ数が最大数以上だったら生成しない
        if (charaNowNum >= charaMaxNum)
        {
            return;
        }

        // The spawned copy is neither returned nor stored, so it only enters charaData if
        // something later passes its Player2 to SetCharaData.
        switch (modelNum)
        {
            case Player2.ModelNum.Model00:
                Instantiate(charaModel00, pos, Quaternion.Euler(0, angle, 0));
                break;
            case Player2.ModelNum.Model01:
                Instantiate(charaModel01, pos, Quaternion.Euler(0, angle, 0));
                break;
            case Player2.ModelNum.Model02:
                Instantiate(charaModel02, pos, Quaternion.Euler(0, angle, 0));
                break;
            case Player2.ModelNum.Model03:
                Instantiate(charaModel03, pos, Quaternion.Euler(0, angle, 0));
                break;
            case Player2.ModelNum.Model04:
                Instantiate(charaModel04, pos, Quaternion.Euler(0, angle, 0));
                break;
            case Player2.ModelNum.Model05:
                Instantiate(charaModel05, pos, Quaternion.Euler(0, angle, 0));
                break;
            case Player2.ModelNum.Model06:
                Instantiate(charaModel06, pos, Quaternion.Euler(0, angle, 0));
                break;
            case Player2.ModelNum.Model07:
                Instantiate(charaModel07, pos, Quaternion.Euler(0, angle, 0));
                break;
            default:
                // Any value outside Model00 to Model07 spawns the Model00 prefab.
                Instantiate(charaModel00, pos, Quaternion.Euler(0, angle, 0));
                break;
        }

    }

    //メニュー用カメラのセッター
    public bool MenuCamera
    {
        get { return menuCamera; }
        set { menuCamera = value; }
    }

    //ゲーム用カメラのセッター
    public bool GameCamera
    {
        get { return gameCamera; }
        set { gameCamera = value; }
    }

    //キャラデータのセット
    public int SetCharaData(Player2 chara)
    {
        // There is no capacity check here. With eight characters already stored, charaData[8]
        // throws IndexOutOfRangeException.
        charaData[charaNowNum] = chara;
        charaData[charaNowNum].transform.parent = this.transform;
        // PlayerのMenuとGame用カメラチェックフラグをオフ
        charaData[charaNowNum].transform.Find("PlayerMenuCamera").gameObject.SetActive(false);
        charaData[charaNowNum].transform.Find("PlayerGameCamera").gameObject.SetActive(false);
        // Both camera children are first turned off on every character. Only the character in slot
        // 0 then gets the MenuCamera and GameCamera flags, so at most one character's cameras are
        // on.
        if (charaNowNum == 0)
        {
            charaData[charaNowNum].transform.Find("PlayerMenuCamera").gameObject.SetActive(menuCamera);
            charaData[charaNowNum].transform.Find("PlayerGameCamera").gameObject.SetActive(gameCamera);
        }
        // The index is saved before the increment, so the first character gets 0, the second gets
        // 1, and so on.
        int ind = charaNowNum;
        charaNowNum++;
        return ind;
    }

    //キャラデータのゲット
    public Player2 GetCharaData(int index)
    {
        // Not bounds-checked. The index must be below CharaNowNum, or the slot may be empty or
        // hold a stale reference.
        return charaData[index];
    }

    //アクティブ設定
    public void SetActive(int index, bool active)
    {
        // Out-of-range indexes are ignored here, but the unchecked getters below throw or return
        // stale data instead.
        if(index >= charaNowNum || index < 0)
        {
            return;
        }
        charaData[index].transform.gameObject.SetActive(active);
    }

    //全モデルのアクティブ設定
    public void SetAllActive(bool active)
    {
        for (int i = 0; i < charaNowNum; i++)
        {
            charaData[i].transform.gameObject.SetActive(active);
        }
    }

    //カメラを変更
    public void SetCameraActive(int index, string child, bool active)
    {
        // child must name a direct or nested path under the character. Transform.Find returns null
        // for a missing name, which then throws on .gameObject.
        charaData[index].transform.Find(child).gameObject.SetActive(active);
    }

    //キャラクター座標ゲット
    public Vector3 GetCharaPos(int index)
    {
        return charaData[index].transform.localPosition;
    }

    //座標移動
    public void Run(int index, float speed)
    {
        // Passes the speed straight to Player2.Accele with no range check.
        charaData[index].Accele(speed);
    }

    //回転
    public void SetAngle(int index, float angle)
    {
        if (index >= charaNowNum || index < 0)
        {
            return;
        }

        // Sets both the current and the target angle, so the character faces the new direction at
        // once.
        charaData[index].SetAngle(angle);
        charaData[index].SetNewAngle(angle);
    }

    //全モデル回転
    public void SetAllAngle(float angle)
    {
        for (int i = 0; i < charaNowNum; i++)
        {
            charaData[i].SetAngle(angle);
            charaData[i].SetNewAngle(angle);
        }
    }

    //角度追加
    public void AddAngle(int index, float angle)
    {
        if (index >= charaNowNum || index < 0)
        {
            return;
        }

        // Slot 0 uses SetNewAnglePlayer and every other slot uses SetNewAngle, while AddAllAngle
        // below uses SetNewAngle for all of them, slot 0 included.
        if (index != 0)
        {
            charaData[index].SetNewAngle(angle);
        }
        else
        {
            charaData[index].SetNewAnglePlayer(angle);
        }
    }

    //全モデル角度追加
    public void AddAllAngle(float angle)
    {
        for (int i = 0; i < charaNowNum; i++)
        {
            charaData[i].SetNewAngle(angle);
        }
    }

    //ジャンプ
    public void JumpStart(int index)
    {
        charaData[index].JumpStart();
    }

    //ジャンプしているキャラが旗を取得する為の当たり判定
    public void JumpCatchCheck(int index)
    {
        charaData[index].JumpCatchCheck();
    }

    //走破しているキャラが旗を取得する為の当たり判定
    public void RunningCatchCheck(int index)
    {
        charaData[index].RunningCatchCheck();
    }

    //ステート変更
    public void ChangeState(int index, Player2.PlayerState state)
    {
        if (index >= charaNowNum || index < 0)
        {
            return;
        }

        charaData[index].ChangeState(state);
    }

    //アニメスピードセット
    public void SetAnimtorSpeed(int index, float speed)
    {
        if (index >= charaNowNum || index < 0)
        {
            return;
        }

        charaData[index].SetAnimatorSpeed(speed);
    }

    //アニメスピード加算
    public void AddAnimtorSpeed(int index, float add)
    {
        if (index >= charaNowNum || index < 0)
        {
            return;
        }

        charaData[index].AddAnimtorSpeed(add);
    }

    //現在のステートゲット
    public Player2.PlayerState GetNowState(int index)
    {
        return charaData[index].NowState;
    }

    //アニメーションの設定
    public void SetMotion(string play)
    {
        // This overload applies the motion to every registered character; the one below affects a
        // single index.
        for (int i = 0; i < charaNowNum; i++)
        {
            charaData[i].SetMotion(play);
        }
    }

    //アニメーションの設定
    public void SetMotion(int index, string play)
    {
        charaData[index].SetMotion(play);
    }

    //ライトの角度加算
    public void AddLightAngle(float angleY)
    {
        // Copies the base angle on each call. For example, a base of (50, -30, 0) with angleY 90
        // gives (50, 60, 0), and calling it again with 90 still gives (50, 60, 0).
        Vector3 angle = lightDefAngle;
        angle.y += angleY;
        // Slerp with t = 1.0 returns the target exactly, so the rotation is set at once rather
        // than eased.
        lightObj.transform.rotation = Quaternion.Slerp(lightObj.transform.rotation, Quaternion.Euler(angle), 1.0f);
    }

    //ライトの角度をデフォルトに
    public void ResetLightAngle()
    {
        // Returns the light to the angle captured in Awake, again as an instant set.
        lightObj.transform.rotation = Quaternion.Slerp(lightObj.transform.rotation, Quaternion.Euler(lightDefAngle), 1.0f);
    }

    //TargetFlagをセットする
    public void NPCSetTargetFlag(int index, int flag)
    {
        if (index >= charaNowNum || index < 0)
        {
            return;
        }

        // The change has to be detected before TargetFlagNum is overwritten on the next lines.
        bool targetChanged = false; //ターゲットが違うフラグ通す

        //前のターゲットと違うなら通す
        if (charaData[index].TargetFlagNum != flag)
        {
            targetChanged = true;
        }

        charaData[index].TargetFlagNum = flag;
        // The NPC's move target becomes the flag's position from FlagManager.
        charaData[index].NPCTargetPos = FlagManager.Instance.GetFlagPos(flag);
        charaData[index].LookFlag = true;

        //ターゲットが変わったので走破開始地点更新
        if (targetChanged)
        {
            // The dash start point is reset only when the target flag changes. For example, if the
            // stored flag is 2, passing 2 again leaves the start point alone, while passing 3
            // resets it.
            NPCSetDushStartPos(index);
        }
    }

    //TargetPointをセットする
    public void NPCSetTargetPoint(int index, int point)
    {
        if (index >= charaNowNum || index < 0)
        {
            return;
        }

        // Setting -1 here means the next NPCSetTargetFlag call with any flag of 0 or more counts
        // as a change and resets the dash start point.
        charaData[index].TargetFlagNum = -1;
        charaData[index].TargetPointNum = point;
        charaData[index].NPCTargetPos = FlagManager.Instance.GetCandidatePos(point);
        charaData[index].LookFlag = false;
    }

    //走破開始地点セット
    public void NPCSetDushStartPos(int index)
    {
        if (index >= charaNowNum || index < 0)
        {
            return;
        }
        //走破開始地点セット
        charaData[index].NPCSetDushStartPos();
    }

    //TargetFlagをGetする
    public int NPCGetTargetFlag(int index)
    {
        // Returns -1 after NPCSetTargetPoint has run, until a flag target is set again.
        return charaData[index].TargetFlagNum;
    }

    //旗取得状況ゲット
    public bool NPCGetCatchFlagSuccess(int index)
    {
        return charaData[index].FlagCatchSuccess;
    }


    //キャラモデルの現在格納数ゲット
    public int CharaNowNum
    {
        // This is also the index that the next SetCharaData call will assign.
        get { return charaNowNum; }
    }
}
