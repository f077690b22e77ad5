using UnityEngine;

public class HelpMenu : MonoBehaviour {
	[SerializeField]
	private AutoTextSetter AutoTextHelpMenu;
	[SerializeField]
	private tk2dSprite nowPageNum;
	private const int PageMax = 20;         // 最大ページ数
	private int mNowPage;                   // 今のページ

	void Awake ()
	{
		mNowPage = 0;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenHelpMenu()
	{
		mNowPage = 0;
		HelpAddPage(0);
	}

	/// <summary>
	/// ページ数加算
	/// </summary>
	/// <param name="add">Add.</param>
	public void HelpAddPage(int add)
	{
		mNowPage += add;
		if(mNowPage >= PageMax)
		{
			mNowPage = 0;
		}
		else if(mNowPage < 0)
		{
			mNowPage = 19;
		}

		AutoTextHelpMenu.LoadText(mNowPage);
		nowPageNum.spriteId = nowPageNum.GetSpriteIdByName("help_page_" + (mNowPage + 1));
	}

	/// <summary>
	/// 前のページへ
	/// </summary>
	public void HelpBeforPage()
	{
		HelpAddPage(-1);
	}

	/// <summary>
	/// 次のページへ
	/// </summary>
	public void HelpNextPage()
	{
		HelpAddPage(1);
	}
}
