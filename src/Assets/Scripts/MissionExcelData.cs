using UnityEngine;



//ミッションデータ
public class MissionExcelData : BaseExcelData{

    //コースの長さ
    [SerializeField]
    public Mission.CourseLength courseLength;
    //コースのルール
    [SerializeField]
    public Mission.CourseRule courseRule;
    //コースの障害物の有無
    [SerializeField]
    public Mission.CourseObstacles courseObstacles;
    //条件ポイント
    [SerializeField]
    public int pointRule;
    //コースのマップタイプ
    [SerializeField]
    public Mission.MapTypeNum mapType;
    //報酬キャラ
    [SerializeField]
    public Player2.ModelNum openChara;

    //!プレイヤーと対戦相手のキャラレイアウト
    [SerializeField]
		public Player2.CharaType[] npcType = new Player2.CharaType[4];

    //! NPCのステータス
    [SerializeField]
	    public float[] NPCCondition = new float[5];

	public MissionExcelData(){

	}
}
