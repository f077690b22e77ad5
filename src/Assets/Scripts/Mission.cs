using UnityEngine;

//ミッション情報を取得するスクリプト
public class Mission : MonoBehaviour{



    void Awake(){
    }

    // Use this for initialization
    void Start(){
    }
	
    // Update is called once per frame
    void Update(){
    }

    public enum CupType
    {
        Standard,
        FlagHunt,
        /// <summary>
        /// Num counts the cup types and is not a cup. Keep it last.
        /// </summary>
        Num,
    }

    //!コース長の列挙体
    public enum CourseLength
    {
        Short,      // 短い
        Long        // 長い
    }

    //!コースルールの列挙体
    public enum CourseRule
    {
        Tournament,
        PointMatch,         // ポイント制
        /// <summary>
        /// Num is the rule count, not a rule.
        /// </summary>
        Num,
    }

    //!コース障害物の有無の列挙体
    public enum CourseObstacles
    {
        Straight,
        Obstacles,
    }

    //!ステージ地形の列挙体
    public enum MapTypeNum
    {
        MapType00 = 0,      // マップタイプ0
        MapType01,          // マップタイプ1
        MapType02,          // マップタイプ2
        MapType03,          // マップタイプ3
        Num,
    }
}
