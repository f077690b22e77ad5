/*
 * Stores the game's state as seven binary files under Game.GetDocumentPath(), one each for system
 * settings, player settings, characters, stage flags, per-stage records, star counts and common
 * flags. Save and Load call each section's writer or reader in turn. Every file starts with a
 * double version header, then the section's fields in the fixed order its nested class writes and
 * reads them. When a file is missing, Load writes it from the current in-memory values instead of
 * reading, so those values act as defaults. systemData, playerData, starData and every array
 * element start out null and must be assigned before Save or Load.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class SaveData {

	// セーブのファイル名
	// システムセーブ
	const string SystemDataName = "system.dat";

	// プレイヤーのセーブ
	const string PlayerDataName = "player.dat";

	// キャラのセーブ
	const string CharaDataName = "chara.dat";

	// ステージのセーブ
	const string StageDataName = "stage.dat";

	// ステージのセーブ(追加情報用)
	const string StageInfoDataName = "stageInfo.dat";

	// 回収した星の数
	const string StarDataName = "star.dat";

	// 基本セーブ情報
	const string CommonSaveDataName = "common.dat";
	
	
	// ステージ数のセーブ数
	const int StageDataNum = 16;

	// システムデータ
	public SystemData systemData;

	// プレイヤーデータ
	public PlayerData playerData;

	public StarData starData;

	// キャラクターデータ
	public CharaData[] charaData = new CharaData[8];

	// ステージクリアデータ
	public StageClearData[] standardStageData = new StageClearData[StageDataNum];
	/// <summary>
	/// Flag-hunt stage flags use the same indexes as standardStageData, and the two arrays are
	/// written interleaved by stage index.
	/// </summary>
	public StageClearData[] flagHuntStageData = new StageClearData[StageDataNum];

	// ステージクリアのデータの情報
	public StageClearDataInfo[] standardStageInfoData = new StageClearDataInfo[StageDataNum];
	public StageClearDataInfo[] flagHuntStageInfoData = new StageClearDataInfo[StageDataNum];

	// 共通データ
	public CommonSaveData commonSaveData = new CommonSaveData();




	public SaveData() {
	}

	// セーブ
	public void Save() {

		// データの保存
		SaveSystemData();
		// Each section goes to its own file, so an exception partway through leaves earlier files
		// already rewritten and later ones untouched.
		SavePlayerData();
		SaveCharaData();
		SaveStageData();
		SaveStageInfoData();
		SaveStarData();
		SaveCommonData();
	}

	// ロード
	public void Load() {

		// データの読み込み
		LoadSystemData();
		LoadPlayerData();
		LoadCharaData();
		LoadStageData();
		LoadStageInfoData();
		LoadStarData();
		LoadCommonData();
	}

	// システムデータのセーブ
	void SaveSystemData() {

		string path = Game.GetDocumentPath()+SystemDataName;

		// FileMode.Create truncates an existing file, so every save rewrites the section in full.
		using(FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write)) {
			using(BinaryWriter writer = new BinaryWriter(fs)) {

				// version
				writer.Write(SystemData.Version);

				// systemData
				systemData.Save(writer);
			}
		}
	}

	// システムデータのロード
	void LoadSystemData() {

		// ファイルパス
		string path = Game.GetDocumentPath() + SystemDataName;

		// ファイルが存在しない場合はデータを作る
		if( !File.Exists(path) ) {
			// A missing file is written from the current fields rather than read, so systemData
			// keeps its in-memory values. This path still needs systemData to be non-null. The
			// other loaders follow the same pattern.
			SaveSystemData();
			Debug.Log("new system data created.");
			return;
		}

		using(FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read)) {
			using(BinaryReader reader = new BinaryReader(fs)) {

				double Version = reader.ReadDouble();

				// A different version is only logged, and the body is still read with the current
				// field layout.
				if( Version != SystemData.Version ) {
					Debug.Log("system data version is different.");
				}

				systemData.Load(reader);
			}
		}
	}

	// プレイヤーデータのセーブ
	void SavePlayerData() {

		string path = Game.GetDocumentPath()+PlayerDataName;

		using(FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write)) {
			using(BinaryWriter writer = new BinaryWriter(fs)) {

				// version
				writer.Write(PlayerData.Version);
								
				// playerData
				playerData.Save(writer);
			}
		}
	}

	// プレイヤーデータのロード
	void LoadPlayerData() {

		// ファイルパス
		string path = Game.GetDocumentPath() + PlayerDataName;

		// ファイルが存在しない場合はデータを作る
		if( !File.Exists(path) ) {
			SavePlayerData();
			Debug.Log("new player data created.");
			return;
		}

		using(FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read)) {
			using(BinaryReader reader = new BinaryReader(fs)) {
				double Version = reader.ReadDouble();
				
				// The header version is handed to PlayerData.Load instead of being compared here.
				playerData.Load(Version, reader);
			
			}
		}
	}

	// キャラクターデータのセーブ
	void SaveCharaData() {
		
		string path = Game.GetDocumentPath() + CharaDataName;

		using(FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write)) {
			using(BinaryWriter writer = new BinaryWriter(fs)) {

				// version
				writer.Write(CharaData.Version);

				// chara data
				for(int i=0; i<8; i++) {
					// The literal 8 matches the charaData array size. Each character record is 1 +
					// 3 + 4 = 8 bytes, so the file holds an 8-byte header plus 64 bytes.
					charaData[i].Save(writer);
				}
			}
		}
	}
	
	// キャラクタ―データのロード
	void LoadCharaData() {
		
		// ファイルパス
		string path = Game.GetDocumentPath() + CharaDataName;
		
		// データがない場合は、新規作成
		if( !File.Exists(path) ) {
			SaveCharaData();
			Debug.Log("new chara data created.");
			return;
		}
		
		// ロード
		using(FileStream fs = new FileStream(path,FileMode.Open, FileAccess.Read)) {
			using(BinaryReader reader = new BinaryReader(fs)) {
				
				// The version is read only to move past the 8-byte header; its value is not
				// checked.
				double Version = reader.ReadDouble();
				
				for(int i=0; i<8; i++) {
					charaData[i].Load(reader);
				}
			}
		}
	}

	// ステージデータのセーブ
	void SaveStageData() {
		
		string path = Game.GetDocumentPath() + StageDataName;

		using(FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write)) {
			using(BinaryWriter writer = new BinaryWriter(fs)) {

				// version
				writer.Write(StageClearData.Version);

				// standardStageData
				for(int i=0; i<StageDataNum; i++) {
					// Standard and flag-hunt records alternate per stage (standard 0, flag-hunt 0,
					// standard 1, and so on). Each record is 2 bytes, so the file is 8 + 16 × 2 ×
					// 2 = 72 bytes.
					standardStageData[i].Save(writer);
					flagHuntStageData[i].Save(writer);
				}
			}
		}
	}

	// ステージデータのロード
	void LoadStageData() {

		// ファイルパス
		string path = Game.GetDocumentPath() + StageDataName;
		
		// データがない場合は、新規作成
		if( !File.Exists(path) ) {
			SaveStageData();
			Debug.Log("new stage data created.");
			return;
		}

		using(FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read)) {
			using(BinaryReader reader = new BinaryReader(fs)) {
				
				double Version = reader.ReadDouble();

				if( Version != StageClearData.Version ) {
					Debug.Log("stage clear data version is different.");
				}
				
				// This must keep the same interleaving as SaveStageData, or every flag after the
				// first mismatch lands in the wrong stage.
				for(int i=0; i<StageDataNum; i++) {
					standardStageData[i].Load(reader);
					flagHuntStageData[i].Load(reader);
				}
			}
		} 
	}

	// ステージデータのセーブ
	void SaveStageInfoData() {
		
		string path = Game.GetDocumentPath() + StageInfoDataName;
		
		using(FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write)) {
			using(BinaryWriter writer = new BinaryWriter(fs)) {
				
				// version
				writer.Write(StageClearDataInfo.Version);
				
				// standardStageData
				for(int i=0; i<StageDataNum; i++) {
					// Uses the same interleaving as the stage file. Each info record is 4 + 4 + 4
					// + 4 + 7 × 4 + 4 = 48 bytes, so the file is 8 + 32 × 48 = 1544 bytes.
					standardStageInfoData[i].Save(writer);
					flagHuntStageInfoData[i].Save(writer);
				}
			}
		}
	}
	
	// ステージデータのロード
	void LoadStageInfoData() {
		
		// ファイルパス
		string path = Game.GetDocumentPath() + StageInfoDataName;
		
		// データがない場合は、新規作成
		if( !File.Exists(path) ) {
			SaveStageInfoData();
			Debug.Log("new stage data created.");
			return;
		}
		
		using(FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read)) {
			using(BinaryReader reader = new BinaryReader(fs)) {
				
				double Version = reader.ReadDouble();
				
				if( Version != StageClearData.Version ) {
					Debug.Log("stage clear data version is different.");
				}
				
				for(int i=0; i<StageDataNum; i++) {
					standardStageInfoData[i].Load(reader);
					flagHuntStageInfoData[i].Load(reader);
				}
			}
		} 
	}

	// 星のセーブデータ
	void SaveStarData() {

		string path = Game.GetDocumentPath() + StarDataName;
		
		using(FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write)) {
			using(BinaryWriter writer = new BinaryWriter(fs)) {
				
				// version
				writer.Write(StarData.Version);
				
				// Two ints follow the header, the standard count and then the flag-hunt count, for
				// 16 bytes in all.
				starData.Save(writer);

			}
		}
	}
	
	// 星のデータのロード
	void LoadStarData() {
		
		// ファイルパス
		string path = Game.GetDocumentPath() + StarDataName;
		
		// データがない場合は、新規作成
		if( !File.Exists(path) ) {
			SaveStarData();
			Debug.Log("new star data created.");
			return;
		}
		
		using(FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read)) {
			using(BinaryReader reader = new BinaryReader(fs)) {
				
				double Version = reader.ReadDouble();
				
				starData.Load(reader);
		
			}
		} 
	}
	
	
	/* 共通セーブデータ */
	void SaveCommonData()
	{
		string path = Game.GetDocumentPath() + CommonSaveDataName;
		
		// The header here is the literal 0 as a double. It is separate from the int m_Version that
		// CommonSaveData stores inside its own record.
		using(FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write)) {
			using(BinaryWriter writer = new BinaryWriter(fs)) {
				
				// version
				writer.Write(0d);
			
				commonSaveData.Save(writer);
			}
		}
	}
	
	// 共通データのロード
	void LoadCommonData() {
		
		// ファイルパス
		string path = Game.GetDocumentPath() + CommonSaveDataName;
		
		// データがない場合は、新規作成
		if( !File.Exists(path) ) {
			SaveCommonData();
			Debug.Log("new Common data created.");
			return;
		}
		
		// ロード
		using(FileStream fs = new FileStream(path,FileMode.Open, FileAccess.Read)) {
			using(BinaryReader reader = new BinaryReader(fs)) {
				
				double Version = reader.ReadDouble();
				
				commonSaveData.Load(reader);
				
				
			}
		}
	}
	
	
	/// <summary>
	/// Holds the sound volumes and the upgrade flag, written as two ints and a bool (9 bytes after
	/// the header). Version is the header value written before the record and compared on load.
	/// </summary>
	[System.Serializable]
	public class SystemData {

		// バージョン
		public const double Version = 0;

		[SerializeField]
		private bool isUpgrade = false;	// アップグレードしたかどうか

		// BGMのボリューム
		[SerializeField]
		private int bgmVolume = 100;

		// SEのボリューム
		[SerializeField]
		private int seVolume = 100;

		public SystemData() {
		}


		public int BGMVolume {
			get { return bgmVolume; }
			set { bgmVolume = value; }
		}

		public int SEVolume {
			get { return seVolume; }
			set { seVolume = value; }
		}

		public bool IsUpgrade{
			get{ return isUpgrade; }
			set{ isUpgrade = value; }
		}

		/// <summary>
		/// The field order here defines the file layout, and Load must read in exactly the same
		/// order. The same rule holds for every nested class.
		/// </summary>
		public void Save(BinaryWriter writer) {
			writer.Write(bgmVolume);
			writer.Write(seVolume);
			writer.Write(isUpgrade);
		}

		public void Load(BinaryReader reader) {
			bgmVolume = reader.ReadInt32();
			seVolume = reader.ReadInt32();
			isUpgrade = reader.ReadBoolean();
		}
	}

	/// <summary>
	/// Holds the tutorial flag and two int selections, 9 bytes after the header. Load also takes
	/// the header version as a parameter.
	/// </summary>
	[System.Serializable]
	public class PlayerData {

		// バージョン
		public const double Version = 0;
		
		// チュートリアルをプレイしたかどうか
		[SerializeField]
		private bool isTutorialPlayed = false;
		
		// 卵の衣装
		[SerializeField]
		private int isUseCharaType = 0;
		
		// グラフィック設定
		[SerializeField]
		private int isUseTexType = 0;
		
		public PlayerData() {
		}

		// チュートリアルが再生されたかどうか
		public bool IsTutorialPlayed {
			get { return isTutorialPlayed; }
			set { isTutorialPlayed = value; }
		}
		
		public int IsUseCharaType
		{
			get{ return isUseCharaType;   }
			set{ isUseCharaType = value;  }
		}

		public int IsUseTexType
		{
			get{ return isUseTexType;   }
			set{ isUseTexType = value;  }
		}
		
		public void Save(BinaryWriter writer) {
			writer.Write(isTutorialPlayed);
			writer.Write (isUseCharaType);
			writer.Write(isUseTexType);
		}
		
		public void Load(double version, BinaryReader reader) {
			isTutorialPlayed = reader.ReadBoolean();
			isUseCharaType = reader.ReadInt32 ();
			isUseTexType = reader.ReadInt32 ();
		}
	}

	/// <summary>
	/// Holds one character's record: an open flag, three cosplay flags and a level that starts at
	/// 1.
	/// </summary>
	[System.Serializable]
	public class CharaData {

		// バージョン
		public const double Version = 0;

		// 解放されているかどうか
		[SerializeField]
		private bool isUseOpen = false;

		// コスプレしているかどうか
		[SerializeField]
		private bool[] charaCosplay = new bool[3];

		// 現在のEp
		[SerializeField]
		private int charaLv = 1;	

		public CharaData() {

		}


		public bool IsUseOpen {
			get { return isUseOpen; }
			set { isUseOpen = value; }
		}
		
		/// <summary>
		/// Valid indexes are 0 to 2; any other index throws IndexOutOfRangeException.
		/// </summary>
		public bool GetCharaCosplay(int i) {
			return charaCosplay[i];
		}


		public int CharaLv {
			get{ return charaLv; }
			set{ charaLv = value; }
		}



		public void Save(BinaryWriter writer) {
			// open
			writer.Write(isUseOpen);

			// cosplay
			for(int i=0; i<3; i++) {
				// Exactly three flags are written, the size the array is created with, so every
				// character record stays 8 bytes.
				writer.Write(charaCosplay[i]);
			}

			// lv
			writer.Write(charaLv);
		}
		
		public void Load(BinaryReader reader) {
			isUseOpen = reader.ReadBoolean();
			
			for(int i=0; i<3; i++) {
				charaCosplay[i]= reader.ReadBoolean();
			}
			
			charaLv = reader.ReadInt32();
		}
	}

	/// <summary>
	/// Holds the unlock and clear flags for one stage, as two one-byte bools per record.
	/// </summary>
	[System.Serializable]
	public class StageClearData {

		// バージョン
		public const double Version = 0;

		// 解放されているかどうか
		[SerializeField]
		private bool isUnlock = false;

		// ステージをクリアしたかどうか
		[SerializeField]
		private bool isClear = false;

		public StageClearData() {
		}

		public bool IsUnlock {
			get { return isUnlock; }
			set { isUnlock = value; }
		}

		public bool IsClear {
			get { return isClear; }
			set { isClear = value; }
		}


		public void Save(BinaryWriter writer) {
			writer.Write(isUnlock);
			writer.Write(isClear);
		}

		public void Load(BinaryReader reader) {
			isUnlock = reader.ReadBoolean();
			isClear = reader.ReadBoolean();
		}
	}


	/// <summary>
	/// Holds one stage's record. The two times default to -1.0f rather than 0, and the weekly array
	/// holds 7 ints.
	/// </summary>
	[System.Serializable]
	public class StageClearDataInfo {
		
		// バージョン
		public const double Version = 0;
		
		// 回収したフラグの数
		[SerializeField]
		private int isClearFlagNum = 0;
		
		// ベストラップの時間
		[SerializeField]
		private float isClearTime = -1.0f;

			
		[SerializeField]
		private float isStandUpTime = -1.0f;
		
		// ランキング用の得点
		[SerializeField]
		private int isRankingPoint = 0;
		
		// ランキングの週間用の得点
		[SerializeField]
		private int[] isRankingWeeklyPoint = new int[7];
		
		[SerializeField]
		private int isExtraPoint = 0;
		
		public StageClearDataInfo() {
		}

		public int IsClearFlagNum{
			get{ return isClearFlagNum; }
			set{ isClearFlagNum = value; }
		}
		
		public float IsClearTime {
			get { return isClearTime; }
			set { isClearTime = value; }
		}
		
		public float IsStandUpTime {
			get { return isStandUpTime; }
			set { isStandUpTime = value; }
		}
		
		public int IsRankingPoint{
			get{ return isRankingPoint; }
			set{ isRankingPoint = value; }
		}
		
		public int[] IsRankingWeeklyPoint{
			get{ return isRankingWeeklyPoint; }
			set{ isRankingWeeklyPoint = value; }
		}
		
		public int IsExtraPoint{
			get{ return isExtraPoint; }
			set{ isExtraPoint = value; }
		}

		
		public void Save(BinaryWriter writer) {

			writer.Write(this.isClearFlagNum);
			writer.Write(this.isClearTime);
			writer.Write(this.isStandUpTime);
			writer.Write(this.isRankingPoint);

			// 配列ごとに保存
			for (int i=0;i<this.isRankingWeeklyPoint.Length;i++){
				// The loop length comes from the current array. Replacing it through
				// IsRankingWeeklyPoint with an array of another length changes the record size,
				// and a file written with one length misreads every later record when loaded with
				// another.
				writer.Write(this.isRankingWeeklyPoint[i]);
			}
			writer.Write(this.IsExtraPoint);
		}
		
		public void Load(BinaryReader reader) {
			isClearFlagNum = reader.ReadInt32();
			isClearTime = reader.ReadSingle();
			isStandUpTime = reader.ReadSingle();
			isRankingPoint = reader.ReadInt32();
	
			// 配列ごとに読み込み
			for (int i=0;i<this.isRankingWeeklyPoint.Length;i++){
				// Fills the existing array in place, so a replaced array decides how many ints are
				// read.
				this.isRankingWeeklyPoint[i] = reader.ReadInt32();
			}
			this.IsExtraPoint = reader.ReadInt32();
			
		}
	}

	[System.Serializable]
	public class StarData
	{
		// バージョン
		public const double Version = 0;

		[SerializeField]
		private int getStar = 0;

		[SerializeField]
		private int getStarHunt = 0;

		public StarData()
		{}
		
		// 星の獲得の数
		public int GetStarStandard{
			get{ return getStar; }
			set{ getStar = value; }
		}
		
		public int GetStarHunt{
			get{ return getStarHunt;}
			set{ getStarHunt = value;}
		}
		
		public void Save(BinaryWriter writer) {
			writer.Write(this.getStar);
			writer.Write(this.getStarHunt);
		}
		
		public void Load(BinaryReader reader) {
			this.getStar = reader.ReadInt32();
			this.getStarHunt = reader.ReadInt32();
		}
	}
	
	/// <summary>
	/// Stores five bools, two ints and a length-prefixed string, so unlike the other records this
	/// one has no fixed size.
	/// </summary>
	[System.Serializable]
	public class CommonSaveData
	{
		// バイブレーションするかどうか
		[SerializeField][Header("バイブレーションするかどうか")]
		private bool isVibration = false;
		
		// アプリケーションの制御をシャットダウンする
		[SerializeField][Header("アプリをロックする")]
		private bool isLockApply = false;

		// 不正なData
		[SerializeField][Header("不正なDataかどうか")]
		private bool isErrorXXX = false;
		
		// あまりのデータに名前を付けて保存できる用に用意
		[SerializeField][Header("その他1")]
		private bool isExtra1 = false;

		[SerializeField][Header("その他2")]
		private bool isExtra2 = false;

		// バージョン情報
		[SerializeField][Header("バージョン情報")]
		private int m_Version;

		[SerializeField][Header("現在の場所を記録する(数値)")]
		private int m_Location_Num;
		[SerializeField][Header("現在の場所を記録する(文字)")]
		private string m_Location;
		
		public CommonSaveData()
		{
			// This runs after the field initializers, so a new instance starts with vibration on
			// despite the false initializer.
			this.isVibration = true;
		}
		
		
		public bool IsVibration {
			get { return isVibration; }
			set { isVibration = value; }
		}
		
		public int Version {
			get { return m_Version; }
			set { m_Version = value; }
		}
		
		public void Save(BinaryWriter writer) {
			writer.Write(this.isVibration);
			writer.Write(this.isLockApply);
			writer.Write(this.isErrorXXX);
			writer.Write(this.isExtra1);
			writer.Write(this.isExtra2);
			writer.Write(this.m_Version);
			writer.Write(this.m_Location_Num);
			// BinaryWriter stores the string as a length prefix followed by its encoded bytes,
			// which ReadString in Load consumes.
			writer.Write(this.m_Location);
		}
		
		public void Load(BinaryReader reader) {
			this.isVibration = reader.ReadBoolean();
			this.isLockApply = reader.ReadBoolean();
			this.isErrorXXX = reader.ReadBoolean();
			this.isExtra1 = reader.ReadBoolean();
			this.isExtra2 = reader.ReadBoolean();
			this.m_Version= reader.ReadInt32();
			this.m_Location_Num = reader.ReadInt32();
			this.m_Location = reader.ReadString();
		}
	}
}
