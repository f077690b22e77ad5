/*
 * Loads text assets from Resources under "Text/jp/" for a Japanese system and "Text/en/"
 * otherwise, and writes them into a tk2dTextMesh or, if none is attached, a uGUI Text. Page 0 is
 * loaded in Awake; NextPage and PrevPage wrap when isLoop is set and stop at the ends otherwise.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[System.Serializable]
public class AutoTextSetter : MonoBehaviour
{
	[SerializeField]
	private string	textFileName;

	[SerializeField]
	private int	pageNum;

	[SerializeField]
	private bool	isLoop;

	private	const string	RootPath = "Text/";

	private tk2dTextMesh	mTextMesh;
	private Text			mText;
	private int				mCurrentPage;

	
	public static string GetText(string path)
	{
		// TextData読み込み
		TextAsset loadData = Resources.Load(path) as TextAsset;
		// A missing asset is logged and null is returned, so the shown text becomes null.
		if (loadData == null)
		{
			Debug.LogError("Missing:" + path);
			return null;
		}
		return loadData.text;
	}

	private void Awake()
	{
		mTextMesh = gameObject.GetComponent<tk2dTextMesh>();
		if (!mTextMesh) {
			mText = gameObject.GetComponent<Text>();
		}
		LoadText(0);
	}

	private void Start()
	{
	}

	public void NextPage()
	{
		++mCurrentPage;
		// With pageNum 3 at page 2, the step to 3 wraps to 0 when looping and is held at 2
		// otherwise.
		if (mCurrentPage >= pageNum) {
			if (isLoop) {
				mCurrentPage = 0;
			} else {
				mCurrentPage = (pageNum - 1);
			}
		}
		LoadText(mCurrentPage);
	}

	public void PrevPage()
	{
		--mCurrentPage;
		if (mCurrentPage < 0) {
			if (isLoop) {
				mCurrentPage = (pageNum - 1);
			} else {
				mCurrentPage = 0;
			}
		}
		LoadText(mCurrentPage);
	}

	public void LoadText(int page)
	{
		if (mText == null && mTextMesh == null)
		{
			return;
		}
		if (textFileName == null)
		{
			return;
		}
		string language = "en/";
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			language = "jp/";
		}
		string path = RootPath + language + textFileName;
		// A single page uses the bare name, e.g. "Text/en/help"; with several pages, page 2 reads
		// "Text/en/help_2".
		if (pageNum > 1) {
			path += "_" + page;
		}
		if (mTextMesh) {
			mTextMesh.text = GetText(path);
		} else {
			mText.text = GetText(path);
		}
	}

	public int CurrentPage
	{
		get { return mCurrentPage; }
	}

	public int PageNum
	{
		get { return pageNum; }
	}

	public bool IsLasPage
	{
		get { return mCurrentPage == (pageNum - 1); }
	}

}
