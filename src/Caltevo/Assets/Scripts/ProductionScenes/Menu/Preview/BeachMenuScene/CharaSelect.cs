/*
 * Runs the character selection panel. It steps through model indices with wraparound and shows
 * each one's name, stat bars and description. For a locked model it shows a lock and the unlock
 * condition read from the model's CharaParamExcelData resource. Each page change writes the index
 * to Singleton<Game>.IsUseCharaType and resets the costume to 0. A real move also clears the
 * spawned models and sets mCharaReCreate, and the new model is spawned once CharacterModelManager
 * reports CharaNowNum of 0. CharaReleaseCheck reverts a locked pick to the index held when the
 * panel was enabled.
 */
using UnityEngine;

public class CharaSelect : MonoBehaviour {

	//キャラ情報パネル
	[SerializeField]
	private AutoTextSetter AutoTextCharaDec;

	//特殊起動条件：スタンダード記録
	[Header("解放条件:スタンダード")]
	[SerializeField]
	private tk2dSprite m_StandardLv;

	//特殊起動条件：フラグハント記録
	[Header("解放条件:フラグハント")]
	[SerializeField]
	private tk2dSprite m_FlagHuntLv;

	//特殊起動条件
	[Header("解放条件")]
	[SerializeField]
	private tk2dSprite m_Unlock;

    /// <summary>
    /// Number of models paged through; indices run from 0 to this value minus 1.
    /// </summary>
    const int mOpenCharaMaxNum = (int)Player2.ModelNum.Max;	//表示するキャラの最大値

	/// <summary>
	/// Current page index; read from IsUseCharaType in Awake and written back to it by AddPage.
	/// </summary>
	private int mSelectCharaNum = 0;						//表示しているキャラ番号
    private int mCharaTexType = 0;							//表示しているキャラの衣装
    /// <summary>
    /// Set after ResetData; cleared by Update, or at once by CharaReleaseCheck, when the new model
    /// is spawned.
    /// </summary>
    private bool mCharaReCreate = false;
	private int mOpenCharaNum = 1;							//利用できるキャラの数
	/// <summary>
	/// Only toggled by the debug buttons in OnGUI.
	/// </summary>
	private bool mDebugOpenChara = false;					//デバッグでキャラ解放

	/// <summary>
	/// Index held when the panel was last enabled; CharaReleaseCheck falls back to it.
	/// </summary>
	private int mOldCharaNumber = 0;                        //ひとつ前のキャラクター番号

    void Awake()
	{
		// Awake runs before the first OnEnable, so mOldCharaNumber first captures the saved
		// character.
		mSelectCharaNum = Singleton<Game>.Instance.IsUseCharaType;
		mCharaTexType = Singleton<Game>.Instance.IsUseTexType;
		mOpenCharaNum = Singleton<Game>.Instance.GetCharaUseOpenNum();

		m_Unlock.gameObject.SetActive(false);
		m_StandardLv.gameObject.SetActive(false);
		m_FlagHuntLv.gameObject.SetActive(false);
	}

    // Use this for initialization
    void Start () 
    {
    }

    void OnEnable()
    {
        mOldCharaNumber = mSelectCharaNum;

        //AdMobバナーの終了.　チュートリアルで、見えなくなるように、　OnEnableに入れておこう
        Singleton<AdmobAllManager>.Instance.AdMobBannerShow(false);
    }

    void OnDisable()
    {
        //AdMobバナーの終了.
        Singleton<AdmobAllManager>.Instance.AdMobBannerShow(false);
    }

	// Update is called once per frame
	void Update ()
    {
        // Spawns only when CharaNowNum is 0; until then the flag stays set and the check repeats
        // each frame.
        if (mCharaReCreate && Singleton<CharacterModelManager>.Instance.CharaNowNum == 0)
        {
            Singleton<CharacterModelManager>.Instance.MenuCamera = true;
            Singleton<CharacterModelManager>.Instance.GameCamera = false;

            Vector3 createPos = new Vector3(0, 0, 0);

            Singleton<Game>.Instance.GameLoadCharaType = (Player2.CharaType)Singleton<Game>.Instance.IsUseCharaType;
            Singleton<CharacterModelManager>.Instance.GetCharaModel((Player2.ModelNum)Singleton<Game>.Instance.IsUseCharaType, createPos, 0);
            Singleton<CharacterModelManager>.Instance.GetCharaData(0).ChangeFace(Player2.FaceType.Happy);

            mCharaReCreate = false;
        }
    }

	void OnGUI()
	{
		// Buttons are laid out for 960x540 and scaled; on a 1920x1080 screen both factors are 2,
		// giving a 256x128 button at (0, 160).
		float ScalingX = Screen.width / 960.0f;
		float ScalingY = Screen.height / 540.0f;

		if (Debug.isDebugBuild)
		{
			// Open and Close share one rect, and only one is drawn at a time; each toggles the
			// flag and refreshes the page with AddPage(0).
			if (!mDebugOpenChara)
				if (GUI.Button(new Rect(0 * ScalingX, 80 * ScalingY,
							128 * ScalingX, 64 * ScalingY),
					"OpenChara"))
				{
					mDebugOpenChara = true;
					AddPage(0);
					Debug.Log("CharaOpenが呼ばれました");
				}
			if (mDebugOpenChara)
				if (GUI.Button(new Rect(0 * ScalingX, 80 * ScalingY,
							128 * ScalingX, 64 * ScalingY),
					"CloseChara"))
				{
					mDebugOpenChara = false;
					AddPage(0);
					Debug.Log("CharaCloseが呼ばれました");
				}
		}
	}

	public void OpenCharaSelect()
	{
		// Refreshes the current page without moving and without recreating the model.
		AddPage(0);
		if (Singleton<Game>.Instance.IsTutorialPlayed == false)
		{
			//tutorial画面の場合
			transform.Find("Tutorial").gameObject.SetActive(true);
			transform.Find("BackButton").gameObject.SetActive(false);
			// The tutorial starts from index 0. Outside Japanese it then moves 2 pages on, which
			// also resets and recreates the model; in Japanese it stays on 0 with a refresh only.
			mSelectCharaNum = 0;

			if (Application.systemLanguage != SystemLanguage.Japanese)
			{
				AddPage(2);
			}
			else
			{
				AddPage(0);
			}
		}
	}

	public void ArrowButtonLeft()
	{
		AddPage(-1);
	}

	public void ArrowButtonRight()
	{
		AddPage(1);
	}

    public void CharaReleaseCheck()
    {
        // Acts only when the shown character is locked. It restores the previous index and
        // refreshes name and stats. It spawns the model at once if CharaNowNum is already 0, and
        // otherwise leaves that to Update.
        if (Singleton<Game>.Instance.GetCharaUseOpen((Player2.ModelNum)mSelectCharaNum) == false)
        {
            mSelectCharaNum = mOldCharaNumber;
            Singleton<Game>.Instance.IsUseCharaType = mSelectCharaNum;
            Singleton<Game>.Instance.IsUseTexType = 0;

            ChangeName();
            ChangeParameter();

            Singleton<CharacterModelManager>.Instance.ResetData();

            mCharaReCreate = true;

            ChangeCosplay(0);

            if (Singleton<Game>.Instance.GetCharaUseOpen((Player2.ModelNum)mSelectCharaNum))
            {
                Singleton<Game>.Instance.Save();
            }

            if (mCharaReCreate && Singleton<CharacterModelManager>.Instance.CharaNowNum == 0)
            {
                Singleton<CharacterModelManager>.Instance.MenuCamera = true;
                Singleton<CharacterModelManager>.Instance.GameCamera = false;

                Vector3 createPos = new Vector3(0, 0, 0);

                Singleton<Game>.Instance.GameLoadCharaType = (Player2.CharaType)Singleton<Game>.Instance.IsUseCharaType;
                Singleton<CharacterModelManager>.Instance.GetCharaModel((Player2.ModelNum)Singleton<Game>.Instance.IsUseCharaType,
                    createPos, 0);
                Singleton<CharacterModelManager>.Instance.GetCharaData(0).ChangeFace(Player2.FaceType.Happy);

                mCharaReCreate = false;
            }
        }
    }

	void AddPage(int add)
	{
		// The loop body runs at most once: with add 0 it stops at the equality check before any
		// wrap, otherwise it steps, wraps and breaks. For example, with 8 models 7 plus 1 becomes
		// 0, and 0 minus 1 becomes 7.
		int oldNumber = mSelectCharaNum;

		//くるくる回るように、あっちこっち初めてはなくなります・・・・orz
		while (true)
		{

			mSelectCharaNum += add;

			if (oldNumber == mSelectCharaNum)
			{
				//1周回りました
				break;
			}

			if (mSelectCharaNum >= mOpenCharaMaxNum) mSelectCharaNum = 0;
			if (mSelectCharaNum < 0) mSelectCharaNum = (mOpenCharaMaxNum - 1);

			//デバッグキャラ
			if (Debug.isDebugBuild && mDebugOpenChara) break;

			break;
		}

		//解放フラグ・ロック演出
		if (Singleton<Game>.Instance.GetCharaUseOpen((Player2.ModelNum)mSelectCharaNum))
		{

			// Unlocked: the lock and conditions are hidden, and BackButton shows after the
			// tutorial or TutorialNext during it.
			this.transform.Find("Lock").gameObject.SetActive(false);
			if (Singleton<Game>.Instance.IsTutorialPlayed)
			{
				this.transform.Find("BackButton").gameObject.SetActive(true);
			}
			else
			{
				this.transform.Find("TutorialNext").gameObject.SetActive(true);
			}
			m_Unlock.gameObject.SetActive(false);
			m_StandardLv.gameObject.SetActive(false);
			m_FlagHuntLv.gameObject.SetActive(false);
		}
		else
		{
			//ロックすればレベルの条件を表記します
			CharaParamExcelData excelData = Resources.Load<CharaParamExcelData>("Data/Chara/Chara" + mSelectCharaNum.ToString("D2"));

			// Locked: neither BackButton nor TutorialNext is offered. The condition data comes
			// from a zero-padded path, so index 3 loads Data/Chara/Chara03.
			this.transform.Find("Lock").gameObject.SetActive(true);
			this.transform.Find("BackButton").gameObject.SetActive(false);
			this.transform.Find("TutorialNext").gameObject.SetActive(false);

			m_Unlock.gameObject.SetActive(true);

			//解放条件:スタンダード
			if (excelData.ReleaseStatus == (int)CharaSelectStatus.STANDARD)
			{
				// ReleaseLv is zero-padded into the sprite name, so 5 selects moji_unlocklv_st05;
				// the FlagHunt branch builds moji_flaghuntlv_st05 the same way.
				m_StandardLv.gameObject.SetActive(true);
				m_FlagHuntLv.gameObject.SetActive(false);

                // 解放条件レベル：脱字
                m_StandardLv.SetSprite("moji_unlocklv_st" + excelData.ReleaseLv.ToString("D2"));
			}

			//解放条件：フラグハント
			if (excelData.ReleaseStatus == (int)CharaSelectStatus.FLAGHUNT)
			{
				m_StandardLv.gameObject.SetActive(false);
				m_FlagHuntLv.gameObject.SetActive(true);

                // 解放条件レベル：脱字
                m_FlagHuntLv.SetSprite("moji_flaghuntlv_st" + excelData.ReleaseLv.ToString("D2"));
            }
		}

		Debug.Log("CharaSelect AddPage mSelectCharaNum " + mSelectCharaNum);

		//ダイアログの処理
		AutoTextCharaDec.LoadText(mSelectCharaNum);

		//データの更新 
		Singleton<Game>.Instance.IsUseCharaType = mSelectCharaNum;
		// The costume is reset to 0 on every page change, refreshes included.
		Singleton<Game>.Instance.IsUseTexType = 0;

        ChangeName();
        ChangeParameter();

        // A refresh (add 0) stops here, so the model is neither reset nor recreated and nothing is
        // saved.
        if (add == 0) return;

        Singleton<CharacterModelManager>.Instance.ResetData();

        mCharaReCreate = true;

		ChangeCosplay(0);

		// Saves only when the new page is unlocked, so this save never writes a locked index.
		if (Singleton<Game>.Instance.GetCharaUseOpen((Player2.ModelNum)mSelectCharaNum))
		{
			Singleton<Game>.Instance.Save();
		}
	}

    void ChangeName()
    {
        tk2dSprite sprite = (tk2dSprite)this.transform.Find("Window").transform.Find("Name").gameObject.GetComponent("tk2dSprite");
        // Index 3 gives pcsel_name_03, or pcsel_name_03_en outside Japanese.
        string name = "pcsel_name_0" + mSelectCharaNum;

        if (Application.systemLanguage != SystemLanguage.Japanese)
        {
            name += "_en";
        }
        sprite.spriteId = sprite.GetSpriteIdByName(name);
    }

    void ChangeParameter()
    {
        CharaParamExcelData excelData = Resources.Load<CharaParamExcelData>("Data/Chara/Chara" + mSelectCharaNum.ToString("D2"));

        // Step 0 only makes the three bar groups active. For i from 1 to 9, point i is shown when
        // i is below the stat, so a ParameterPower of 4 shows point1 to point3 and hides point4 to
        // point9.
        for (int i = 0; i < 10; i++)
        {
            if (i == 0)
            {
                this.transform.Find("Window").transform.Find("Power").gameObject.SetActive(true);
                this.transform.Find("Window").transform.Find("Speed").gameObject.SetActive(true);
                this.transform.Find("Window").transform.Find("Jump").gameObject.SetActive(true);

                continue; //0の場所はなにもなしです
            }

            string pointName = "point" + i.ToString();

            if (i < excelData.ParameterPower)
            {
                this.transform.Find("Window").transform.Find("Power").transform.Find(pointName).gameObject.SetActive(true);
            }
            else
            {
                this.transform.Find("Window").transform.Find("Power").transform.Find(pointName).gameObject.SetActive(false);
            }

            if (i < excelData.ParameterSpeed)
            {
                this.transform.Find("Window").transform.Find("Speed").transform.Find(pointName).gameObject.SetActive(true);
            }
            else
            {
                this.transform.Find("Window").transform.Find("Speed").transform.Find(pointName).gameObject.SetActive(false);
            }

            if (i < excelData.ParameterJump)
            {
                this.transform.Find("Window").transform.Find("Jump").transform.Find(pointName).gameObject.SetActive(true);
            }
            else
            {
                this.transform.Find("Window").transform.Find("Jump").transform.Find(pointName).gameObject.SetActive(false);
            }
        }
    }

	public void ChangeCosplay(int num)
	{
	}

	public void ChangeCosplayButton1()
	{
		ChangeCosplay(0);
	}

	public void ChangeCosplayButton2()
	{
		//解放されていないコスプレなので拒否する
		if (!Singleton<Game>.Instance.GetCharaOpenCosplay((Player2.ModelNum)mSelectCharaNum, 1)) return;
		ChangeCosplay(1);
	}

	public void ChangeCosplayButton3()
	{
		//解放されていないコスプレなので拒否する
		if (!Singleton<Game>.Instance.GetCharaOpenCosplay((Player2.ModelNum)mSelectCharaNum, 2)) return;
		ChangeCosplay(2);
	}

	public void CloseTutorialWindow()
	{
		// Closes the tutorial explanation, shows TutorialNext and hides the purchase filter.
		transform.Find("Tutorial").gameObject.SetActive(false);
		transform.Find("TutorialNext").gameObject.SetActive(true);

		//filterもきるように
		PurchaseManager.Instance.Filter.gameObject.SetActive(false);
	}
}
