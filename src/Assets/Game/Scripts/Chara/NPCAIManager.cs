/*
 * Drives every non-player character each frame while a game runs. For both the Standard and
 * FlagHunt cups it accelerates them, turns them to their target, tests jump catches, retargets
 * them and checks obstacle collisions, in that order. Character index 0 is skipped everywhere and
 * is the reference character for the MarkPoint AI. Targets come from FlagManager's flag and
 * candidate data combined with each character's data in CharacterModelManager. NPCStart sets the
 * first targets and staggered start dashes. The state filters rely on the order of PlayerState:
 * values from Dush up to, but not including, JumpCatch count as active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCAIManager : Singleton<NPCAIManager>
{

    /// <summary>
    /// Both managers are cached once in Awake from their singleton instances.
    /// </summary>
    private CharacterModelManager charaManager;
    private FlagManager flagManager;

    //NPC
    private bool mGameTypeLook;                                 //ゲーム種類の旗を見る

    /// <summary>
    /// Passed each frame as the time argument of LookToTarget.
    /// </summary>
    [SerializeField]
    private float LookTargetTime = 0.3f;            //目標視線時間

    // Use this for initialization
    void Awake()
    {
        charaManager = CharacterModelManager.Instance;
        flagManager = FlagManager.Instance;

        mGameTypeLook = true;
    }

    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        // Outside a game no pass runs. Start-wait coroutines already begun by NPCStart still
        // finish, because they don't depend on Update.
        if (!Game.Instance.IsGame)
        {
            return;
        }

        // Both cups run the same five passes. The cup type changes only how NPCSetTarget and
        // NPCNextTarget choose flags. Any other cup type gets no NPC updates.
        switch(Game.Instance.SelectCupType)
        {
            case Mission.CupType.Standard:     //スタンダードカップ
                NPCAccele();
                NPCLookToTarget();
                NPCJumpCatchCheck();
                NPCNextTarget();
                NPCCheckCollision();
                break;
            case Mission.CupType.FlagHunt:     //フラッグハントカップ
                NPCAccele();
                NPCLookToTarget();
                NPCJumpCatchCheck();
                NPCNextTarget();
                NPCCheckCollision();
                break;
            default:
                break;
        }
    }

    //NPCスタート
    public void NPCStart()
    {
        for (int i = 0; i < charaManager.CharaNowNum; i++)
        {
            if(i == 0)
            {
                continue;           //NPC以外通さない
            }

            // The coroutine is started by name with i as its argument. The dash waits for a random
            // delay, but the target is chosen right away.
            StartCoroutine("NPCStartWait", i);

            NPCSetTarget(i);
        }

        // One immediate turn pass. NPCs still below Dush are filtered out by its state check.
        NPCLookToTarget();
    }

    //NPCスタートコルーチン
    private IEnumerator NPCStartWait(int index)
    {
        // Each NPC draws its own delay between its StartWaitMin and StartWaitMax, so start dashes
        // are staggered.
        yield return new WaitForSeconds(Random.Range(charaManager.GetCharaData(index).StartWaitMin, charaManager.GetCharaData(index).StartWaitMax));

        charaManager.ChangeState(index, Player2.PlayerState.StartDush);
    }

    //NPC加速
    public void NPCAccele()
    {
        for (int i = 0; i < charaManager.CharaNowNum; i++)
        {
            if (i == 0)
            {
                continue;           //NPC以外通さない
            }

            // There is no lower state bound here, unlike the look and catch passes, so an NPC with
            // a target is accelerated before reaching Dush too.
            if(charaManager.GetNowState(i) >= Player2.PlayerState.JumpCatch)
            {
                continue;            //倒れてる場合以下を弾く
            }

            if(charaManager.NPCGetTargetFlag(i) == -1)
            {
                continue;           //ターゲットがないのはじく
            }

            charaManager.GetCharaData(i).NPCAccele();
        }
    }

    //ターゲットを見る
    public void NPCLookToTarget()
    {
        for (int i = 0; i < charaManager.CharaNowNum; i++)
        {
            if(i == 0)
            {
                continue;           //NPC以外通さない
            }

            // Together with the next check, this lets only states in the range from Dush up to
            // JumpCatch through.
            if (charaManager.GetNowState(i) < Player2.PlayerState.Dush)
            {
                continue;            //通常状態以外弾く
            }

            if (charaManager.GetNowState(i) >= Player2.PlayerState.JumpCatch)
            {
                continue;            //倒れてる場合以下を弾く
            }

            // After a successful catch the NPC stops turning.
            if(charaManager.GetCharaData(i).FlagCatchSuccess)
            {
                continue;           //獲得状態なら見ない
            }

            if (charaManager.NPCGetTargetFlag(i) == -1)
            {
                continue;           //ターゲットがないのはじく
            }

            // Once the target flag is marked caught, turning stops until NPCNextTarget gives a new
            // target.
            if(flagManager.GetCatchFlag(charaManager.NPCGetTargetFlag(i)))
            {
                continue;           //旗取られてたら弾く
            }


            // The position comes from the character's NPCTargetPos, not from the flag directly.
            charaManager.GetCharaData(i).LookToTarget(charaManager.GetCharaData(i).NPCTargetPos, LookTargetTime);
        }
    }

    
    /// <summary>
    /// Runs the character's own jump-catch test only for active NPCs whose target flag exists and
    /// is not yet caught.
    /// </summary>
    public void NPCJumpCatchCheck()
    {
        for(int i = 0; i < charaManager.CharaNowNum; i++)
        {
            if(i == 0)
            {
                continue;           //NPC以外通さない
            }

            if (charaManager.NPCGetTargetFlag(i) == -1)
            {
                continue;           //ターゲット以外はじく
            }

            if (charaManager.GetNowState(i) < Player2.PlayerState.Dush)
            {
                continue;            //通常状態以外弾く
            }

            if (charaManager.GetNowState(i) >= Player2.PlayerState.JumpCatch)
            {
                continue;            //倒れてる場合以下を弾く
            }

            if (flagManager.GetCatchFlag(charaManager.NPCGetTargetFlag(i)))
            {
                continue;           //旗取られてたら弾く
            }


            charaManager.GetCharaData(i).JumpCatchCheck();
        }
    }

    //ターゲットチェイススタート
    public void NPCSetTarget(int index)
    {
        // -1 means no target. nearFlag has meaning only once targetFlag is set.
        int targetFlag = -1;        //ターゲット
        float nearFlag = 0;         //一番近い旗
        int flagNum = 0;            //候補旗数

        // First pass only counts uncaught flags, so numData can be sized exactly.
        for (int f = 0; f < flagManager.FlagNowNum; f++)
        {
            if (flagManager.GetCatchFlag(f))
            {
                continue;           //取ってある旗は除外
            }

            flagNum++;              //候補旗をカウント
        }

        // With every flag caught, no new target is stored and the NPC keeps its old one.
        if(flagNum == 0)
        {
            return;                 //0の場合終了
        }
        int[] numData = new int[flagNum];       //候補旗の容量をつくる
        int numIndex = 0;                       //格納位置(実際の候補旗数)

        //ゲームタイプ別処理
        for (int f = 0; f < flagManager.FlagNowNum; f++)
        {
            if (flagManager.GetCatchFlag(f))
            {
                continue;           //取ってある旗は除外
            }

            // Distance is measured in the XZ plane and height is ignored; an offset of (3, 5, 4)
            // gives 5.
            Vector3 dis = charaManager.GetCharaData(index).transform.localPosition - flagManager.GetFlagPos(f);
            float travelingDis = Mathf.Sqrt((dis.x * dis.x) + (dis.z * dis.z));

            //スタンダードカップ
            if (Game.Instance.SelectCupType == Mission.CupType.Standard)
            {
                //一番近い旗と比較をし代入
                if (nearFlag >= travelingDis || targetFlag == -1)
                {
                    // >= lets a later flag at an equal distance win. targetFlag == -1 accepts the
                    // first candidate whatever nearFlag holds.
                    nearFlag = travelingDis;        //距離の値を更新
                    targetFlag = f;                 //ターゲットの旗を最新に更新
                }
            }
            //フラッグハントカップ
            else if(Game.Instance.SelectCupType == Mission.CupType.FlagHunt)
            {
                //共通で使う配列にソートする
                if(numIndex == 0)
                {
                    numData[numIndex] = f;                  //距離が一番近い旗を代入
                }
                else
                {
                    // The new flag is put at the end first, then moved in front of the first
                    // sorted flag that lies farther away, so numData ends up ordered by distance,
                    // nearest first. Equal distances keep scan order. With distances f0=5, f1=3
                    // and f2=4, numData goes [0], then [1,0], then [1,2,0].
                    numData[numIndex] = f;                  //一番遠ければ末尾のまま
                    //候補の数分比較(容量は決まっているので問題ない)
                    for(int n = 0; n < numIndex; n++)
                    {
                        // The distances of the sorted flags are worked out again at every
                        // comparison.
                        dis = charaManager.GetCharaData(index).transform.localPosition - flagManager.GetFlagPos(numData[n]);
                        float checkFlagDis = Mathf.Sqrt((dis.x * dis.x) + (dis.z * dis.z));

                        //比較する
                        if(travelingDis < checkFlagDis)
                        {
                            //ソートした隙間に入れる為にずらす
                            for(int nnnn = numIndex; nnnn > n; nnnn--)
                            {
                                // Shifts entries from n up to numIndex one place right to free
                                // slot n. numIndex stays below flagNum, so the last write fits.
                                numData[nnnn] = numData[nnnn - 1];
                            }
                            //比較した旗を入れ替える
                            numData[n] = f;
                            break;
                        }

                    }
                }
                // numIndex grows only in FlagHunt. In Standard, numData is left unused.
                numIndex++;     //候補の数をプラス
            }

        }

        //取得した旗を加工
        if(Game.Instance.SelectCupType == Mission.CupType.FlagHunt)
        {
            // Integer Random.Range excludes its upper bound, so random runs from 0 to 99 and the
            // <= thresholds below are inclusive.
            int random = Random.Range(0, 100);
            switch (charaManager.GetCharaData(index).NPCTargetAI)
            {
                case Player2.NPCTargetAIType.Standard:    //標準追跡AI
                default:
                    // A uniform pick among the remaining flags, whatever their distance.
                    targetFlag = numData[Random.Range(0, flagNum)];
                    break;
                case Player2.NPCTargetAIType.Efficiency:  //効率狙いAI
                    // Efficiency favours near flags. With three left, 0–60 gives the nearest
                    // (61%), 61–90 the second (30%) and 91–99 the farthest (9%); with two, 76%
                    // nearest. Only counts 1 to 3 have a case. Any other count leaves targetFlag
                    // at -1, so the early return keeps the current target.
                    switch (flagNum)
                    {
                        case 3:
                            if (random <= 60)
                            {
                                targetFlag = numData[0];
                            }
                            else if (random <= 90)
                            {
                                targetFlag = numData[1];
                            }
                            else
                            {
                                targetFlag = numData[2];
                            }
                            break;
                        case 2:
                            if (random <= 75)
                            {
                                targetFlag = numData[0];
                            }
                            else
                            {
                                targetFlag = numData[1];
                            }
                            break;
                        case 1:
                            targetFlag = numData[0];
                            break;
                    }
                    break;
                case Player2.NPCTargetAIType.OpenPoint://隙間追跡AI
                    // OpenPoint favours far flags. With three left the chances are 21% nearest,
                    // 30% second and 49% farthest; with two, 26% nearer and 74% farther.
                    switch (flagNum)
                    {
                        case 3:
                            if (random <= 20)
                            {
                                targetFlag = numData[0];
                            }
                            else if (random <= 50)
                            {
                                targetFlag = numData[1];
                            }
                            else
                            {
                                targetFlag = numData[2];
                            }
                            break;
                        case 2:
                            if (random <= 25)
                            {
                                targetFlag = numData[0];
                            }
                            else
                            {
                                targetFlag = numData[1];
                            }
                            break;
                        case 1:
                            targetFlag = numData[0];
                            break;
                    }
                    break;
                case Player2.NPCTargetAIType.MarkPoint://恨み追跡AI
                    switch(flagNum)
                    {
                        case 3:
                        case 2:
                            // Ignores the sorted list and picks the uncaught flag nearest to
                            // character 0 rather than to this NPC, with the same tie rule as the
                            // Standard cup.
                            nearFlag = 0;         //一番近い旗
                            targetFlag = -1;        //ターゲット

                            //プレイヤーの一番近い旗の計算を行いその付近の旗を取り合う
                            for (int f = 0; f < flagManager.FlagNowNum; f++)
                            {
                                if (flagManager.GetCatchFlag(f))
                                {
                                    continue;           //取ってある旗は除外
                                }

                                Vector3 dis = charaManager.GetCharaData(0).transform.localPosition - flagManager.GetFlagPos(f);
                                float travelingDis = Mathf.Sqrt((dis.x * dis.x) + (dis.z * dis.z));

                                //一番近い旗と比較をし代入
                                if (nearFlag >= travelingDis || targetFlag == -1)
                                {
                                    nearFlag = travelingDis;        //距離の値を更新
                                    targetFlag = f;                 //ターゲットの旗を最新に更新
                                }
                            }
                            break;
                        case 1:
                            targetFlag = numData[0];
                            break;
                    }
                    break;
            }
        }

        // Reached when no case chose a flag; the stored target is then left unchanged.
        if(targetFlag == -1)
        {
            return;                 //0の場合終了
        }

        charaManager.NPCSetTargetFlag(index, targetFlag);
    }

    //地点を目指す
    public void NPCSetTargetPoint(int index)
    {
        // Picks the index of a candidate position this NPC has not yet visited, judged by
        // GetCheckPointFlg. If every point is visited, nothing is stored.
        int targetPoint = -1;        //目指す地点
        float nearPoint = 0;         //一番近い地点

        switch (charaManager.GetCharaData(index).NPCTargetAI)
        {
            case Player2.NPCTargetAIType.Standard:    //標準追跡AI
            default:
                // Unvisited indexes fill numData from the front and visited ones write -1 from the
                // back, so the draw reads only the first numIndex entries. With four points and
                // point 1 visited, numData becomes [0,2,3,-1].
                int[] numData = new int[flagManager.GetCandidatePosNum()];       //チェックしていない要素
                int numIndex = 0;                   //格納位置(実際の候補旗数)
                int NG = 0;

                //行ってない地点をピックアップ
                for (int i = 0; i < flagManager.GetCandidatePosNum(); i++)
                {
                    //ついによったか
                    if (charaManager.GetCharaData(index).GetCheckPointFlg(i))
                    {
                        //行ったから捨てる
                        //NGをカウント
                        numData[flagManager.GetCandidatePosNum() - (1 + NG)] = -1;
                        NG++;
                    }
                    else
                    {
                        //行ってないからいれる
                        numData[numIndex] = i;
                        numIndex++;
                    }

                }

                //ゼロ以上の候補があったらランダム
                if (numIndex > 0)
                {
                    targetPoint = numData[Random.Range(0, numIndex)];
                }
                break;
            case Player2.NPCTargetAIType.Efficiency:  //効率狙いAI
                //与えられた地点に訪れたかのチェック
                for (int i = 0; i < flagManager.GetCandidatePosNum(); i++)
                {
                    //ついによったか
                    if (charaManager.GetCharaData(index).GetCheckPointFlg(i))
                    {
                        continue;          //行った地点は飛ばす
                    }

                    // Efficiency takes the unvisited point nearest to this NPC in the XZ plane.
                    // Ties go to the later index.
                    Vector3 dis = charaManager.GetCharaData(index).transform.localPosition - flagManager.GetCandidatePos(i);
                    float travelingDis = Mathf.Sqrt((dis.x * dis.x) + (dis.z * dis.z));

                    //一番近い旗と比較をし代入
                    if (nearPoint >= travelingDis || targetPoint == -1)
                    {
                        nearPoint = travelingDis;        //距離の値を更新
                        targetPoint = i;                 //ターゲットの旗を最新に更新
                    }
                }
                break;
            case Player2.NPCTargetAIType.OpenPoint:   //隙間追跡AI
                int[] numData2 = new int[flagManager.GetCandidatePosNum()];       //チェックしていない要素
                int numIndex2 = 0;                  //格納位置(実際の候補旗数)
                bool orderSuccess = false;          //行程成功

                // while(true) acts as a single-pass block. Each tier breaks out as soon as it adds
                // a candidate, and the last break ends it anyway. The tiers are tried in order:
                // selected and opened, any opened, selected and unopened, any unopened. Every tier
                // skips visited points.
                while (true)
                {
                    // Selected flag numbers serve directly as candidate indexes for both the
                    // opened flags and the visited points.
                    for (int i = 0; i < flagManager.GetSelectFlagNumLength(); i++)
                    {
                        //旗がオープン?
                        if (!flagManager.GetFlagOpenFlg(flagManager.GetSelectFlagNum(i)))
                        {
                            continue;
                        }

                        //行ったか?
                        if (charaManager.GetCharaData(index).GetCheckPointFlg(flagManager.GetSelectFlagNum(i)))
                        {
                            continue;
                        }
                        //追加
                        numData2[numIndex2] = flagManager.GetSelectFlagNum(i);
                        numIndex2++;
                        //エンティティシチュエーション成功
                        orderSuccess = true;
                    }

                    //達成してたら脱出
                    if (orderSuccess)
                    {
                        break;
                    }

                    //行ってない地点をピックアップ(全部あけてるので行ってない地点)
                    for (int i = 0; i < flagManager.GetCandidatePosNum(); i++)
                    {
                        //旗がオープン?
                        if (!flagManager.GetFlagOpenFlg(i))
                        {
                            continue;
                        }

                        //行ったか?
                        if (charaManager.GetCharaData(index).GetCheckPointFlg(i))
                        {
                            continue;
                        }
                        //追加
                        numData2[numIndex2] = i;
                        numIndex2++;
                        //エンティティシチュエーション成功
                        orderSuccess = true;
                    }

                    //達成してたら脱出
                    if (orderSuccess)
                    {
                        break;
                    }

                    //ピックされず未開封の旗へ
                    for (int i = 0; i < flagManager.GetSelectFlagNumLength(); i++)
                    {
                        //旗がオープンになっていたら飛ばす(オープンは取っているので行く必要無し)
                        if (flagManager.GetFlagOpenFlg(flagManager.GetSelectFlagNum(i)))
                        {
                            continue;
                        }

                        //行ったか?
                        if (charaManager.GetCharaData(index).GetCheckPointFlg(flagManager.GetSelectFlagNum(i)))
                        {
                            continue;
                        }
                        //追加
                        numData2[numIndex2] = flagManager.GetSelectFlagNum(i);
                        numIndex2++;
                        //エンティティシチュエーション成功
                        orderSuccess = true;
                    }

                    //達成してたら脱出
                    if (orderSuccess)
                    {
                        break;
                    }

                    //ピックされず未開封の地点へ
                    for (int i = 0; i < flagManager.GetCandidatePosNum(); i++)
                    {
                        //旗がオープンになっていたら飛ばす(オープンは取っているので行く必要無し)
                        if (flagManager.GetFlagOpenFlg(i))
                        {
                            continue;
                        }

                        //行ったか?
                        if (charaManager.GetCharaData(index).GetCheckPointFlg(i))
                        {
                            continue;
                        }
                        //追加
                        numData2[numIndex2] = i;
                        numIndex2++;
                        //エンティティシチュエーション成功
                        orderSuccess = true;
                    }
                    break;
                }

                //ゼロ以上の候補があったらランダム
                if (numIndex2 > 0)
                {
                    // Uniform pick among the candidates of the first tier that produced any.
                    targetPoint = numData2[Random.Range(0, numIndex2)];
                }

                break;
            case Player2.NPCTargetAIType.MarkPoint:   //恨み追跡AI
                //プレイヤーの一番近い旗の計算を行いその付近の旗を取り合う
                for (int i = 0; i < flagManager.GetCandidatePosNum(); i++)
                {
                    //行ってたら飛ばす
                    if (charaManager.GetCharaData(index).GetCheckPointFlg(i))
                    {
                        continue;
                    }

                    // MarkPoint measures from character 0, so the NPC heads for the unvisited
                    // point nearest to that character.
                    Vector3 dis = charaManager.GetCharaData(0).transform.localPosition - flagManager.GetCandidatePos(i);
                    float travelingDis = Mathf.Sqrt((dis.x * dis.x) + (dis.z * dis.z));

                    //一番近い旗と比較をし代入
                    if (nearPoint >= travelingDis || targetPoint == -1)
                    {
                        nearPoint = travelingDis;        //距離の値を更新
                        targetPoint = i;                 //ターゲットの旗を最新に更新
                    }
                }
                break;
        }

        if (targetPoint == -1)
        {
            return;                 //0の場合終了
        }

        charaManager.NPCSetTargetPoint(index, targetPoint);
    }

    //次のターゲットを取得
    public void NPCNextTarget()
    {
        // In FlagHunt, a MarkPoint NPC is retargeted every eligible frame, so it keeps tracking
        // the flag nearest to character 0. Every other NPC is retargeted only once the flag in its
        // TargetFlagNum is caught. NPCs that have caught a flag, or are at JumpCatch or beyond,
        // are left alone.
        for (int i = 0; i < charaManager.CharaNowNum; i++)
        {
            if (i == 0)
            {
                continue;           //NPC以外通さない
            }

            //フラッグハントの恨み追跡AI以外は旗が取られていなければ除外
            if ((charaManager.GetCharaData(i).NPCTargetAI != Player2.NPCTargetAIType.MarkPoint || Game.Instance.SelectCupType != Mission.CupType.FlagHunt)
                && !flagManager.GetCatchFlag(charaManager.GetCharaData(i).TargetFlagNum))
            {
                continue;           //成功してなかったら旗目指してるから除外
            }

            if (charaManager.NPCGetTargetFlag(i) == -1)
            {
                continue;           //ターゲットがないのはじく
            }

            if (charaManager.NPCGetCatchFlagSuccess(i))
            {
                continue;           //取得してたら処理を除外
            }

            if (charaManager.GetNowState(i) >= Player2.PlayerState.JumpCatch)
            {
                continue;            //倒れてる場合以下を弾く
            }

            // If no uncaught flag remains, NPCSetTarget keeps the old target.
            NPCSetTarget(i);     //次のターゲット
        }
    }

    //衝突判定
    public void NPCCheckCollision()
    {
        // Obstacle checks run only for NPCs in the active range from Dush up to JumpCatch.
        for (int i = 0; i < charaManager.CharaNowNum; i++)
        {
            if (i == 0)
            {
                continue;           //NPC以外通さない
            }

            if (charaManager.GetNowState(i) < Player2.PlayerState.Dush)
            {
                continue;            //通常状態以外弾く
            }

            if (charaManager.GetNowState(i) >= Player2.PlayerState.JumpCatch)
            {
                continue;            //倒れてる場合以下を弾く
            }

            charaManager.GetCharaData(i).NPCCheckObjCollision();
        }
    }
}
