/*
 * Plays named sounds through AudioSources it adds to its own GameObject: one looping source per
 * BGM channel (Primary, Secondary) and a pool of eight for sound effects. Names map to Resources
 * paths built in Awake from the serialized names and fileNames arrays. A source's volume is the
 * master volume times the volume given at play time, and setting BGMVolume reapplies that product
 * to every BGM source.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// サウンドマネージャー
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
	[SerializeField] private string rootPath = "Sound/";

	[SerializeField] private string[] names;
	[SerializeField] private string[] fileNames;

	private const int MaxSENum = 8;
	/// <summary>
	/// Indexed by (int)BGMType, so Num sizes these arrays at two.
	/// </summary>
	private AudioSource[] mBGMSources = new AudioSource[(int)BGMType.Num];
	private AudioSource[] mSESources = new AudioSource[MaxSENum];

	private Dictionary<string, AudioClipInfo> mAudioClipInfos = new Dictionary<string, AudioClipInfo>();

	private string[] mBGMNames = new string[ (int)BGMType.Num ];
	private float mBGMVolume;
	private float mSEVolume;

	/// <summary>
	/// Volume passed to the last PlayBGM call on each channel, kept so BGMVolume can rescale music
	/// already playing.
	/// </summary>
	private float[] mBGMRequestVolume = new float[ ( int )BGMType.Num ];

	void Awake()
	{
		// Instance caches whichever SoundManager the scene search returns; any other copy destroys
		// itself before adding sources, so only the cached one survives scene loads.
		if( Instance == this ){
			DontDestroyOnLoad( gameObject );
		} else {
			Destroy( gameObject );
			return;
		}
		
		// BGM用のオーディオソースを取得しておく
		for(int i = 0; i < mBGMSources.Length; i++)
		{
			mBGMSources[i] = gameObject.AddComponent<AudioSource>();
			mBGMSources[i].loop = true;
		}
		
		for(int i = 0; i < mSESources.Length; i++)
		{
			mSESources[i] = gameObject.AddComponent<AudioSource>();
		}

		// 名前とファイル名を手動で登録していく
		if (names != null && fileNames != null)
		{
			// Pairs names and fileNames by index, so fileNames must be at least as long as names,
			// and a repeated name makes Dictionary.Add throw. Example: rootPath "Sound/" with file
			// "bgm01" gives the path "Sound/bgm01".
			for (int i = 0; i < names.Length; i++)
			{
				mAudioClipInfos.Add(names[i], new AudioClipInfo(rootPath + fileNames[i], names[i]));
			}
		}
	}

	public enum BGMType{
		Primary,	// BGM
		Secondary,	// BGMに被せるSound
		Num,
	}
	
	public bool PlayBGM( string bgmName, BGMType type )
	{
		return PlayBGM( bgmName, type, 1.0f );
	}

	/// <summary>AudioClipを指定して、再生する</summary>
	public bool PlayBGM(string bgmName, BGMType type, float volume)
	{
		if (!mAudioClipInfos.ContainsKey(bgmName))
		{
			Debug.Log("not register bgm:" + bgmName);
			return false;
		}
		
		// Same name on the same channel: a paused source resumes and returns true, while one still
		// playing is left alone and false is returned.
		if(mBGMNames[(int)type] == bgmName)
		{
			// 一時停止中なら再開する
			if(!mBGMSources[(int)type].isPlaying)
			{
				mBGMSources[(int)type].UnPause();
				return true;
			}
			Debug.Log(bgmName + " is already playing.");
			return false;
		}
		
		mBGMNames[(int)type] = bgmName;

		var source = mBGMSources[(int)type];
		source.Stop();

		var clipInfo = mAudioClipInfos[bgmName];
		// The clip is loaded on every play; a missing resource leaves the clip null.
		source.clip = Resources.Load(clipInfo.resourceName) as AudioClip;
		// Example: BGMVolume 0.5 with volume 0.8 gives 0.4; mBGMVolume starts at 0 until BGMVolume
		// is set.
		source.volume = mBGMVolume * volume;
		source.Play();
		mBGMRequestVolume[ ( int )type ] = volume;
		return true;
	}
	
	public void StopBGM(BGMType type)
	{
		var source = mBGMSources[(int)type];
		source.Stop();
		source.clip = null;

		// Clearing the name makes a later PlayBGM of the same name restart the clip instead of
		// resuming.
		mBGMNames[(int)type] = string.Empty;
	}
	
	public void PauseBGM(BGMType type)
	{
		var source = mBGMSources[(int)type];
		source.Pause();
	}

	/// <summary>AudioClipを指定して、再生する</summary>
	public bool PlaySE(string seName)
	{
		return PlaySE(seName, 1.0f);
	}
	
	/// <summary>AudioClipを指定して、空いているスピーカーから再生する</summary>
	public bool PlaySE(string seName, float volume)
	{
		if (!mAudioClipInfos.ContainsKey(seName))
		{
			Debug.Log("not register se:" + seName);
			return false;
		}
		
		foreach (var source in mSESources)
		{
			// Takes the first idle source of the eight; when all are busy the effect is dropped
			// and false returned.
			if(source.isPlaying)continue;
			var clipInfo = mAudioClipInfos[seName];

			source.clip = Resources.Load(clipInfo.resourceName) as AudioClip;
			source.volume = mSEVolume * volume;
			source.Play();
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// 登録されたサウンドの情報
	/// </summary>
	private class AudioClipInfo
	{
		public string resourceName;
		public string name;

		public AudioClipInfo(string resourceName, string name)
		{
			this.resourceName = resourceName;
			this.name = name;
		}
	}

	/// <summary> BGM音量 </summary>
	public float BGMVolume
	{
		get{ return mBGMVolume; }
		set
		{
			mBGMVolume = value;
			
			for( int i = 0 ; i < mBGMSources.Length ; i++ )
			{
				mBGMSources[ i ].volume = mBGMVolume * mBGMRequestVolume[ i ];
			}
		}
	}
	
	/// <summary> SE音量 </summary>
	public float SEVolume
	{
		get{ return mSEVolume; }
		// SEVolume is read only when an effect starts, so a change affects later effects, not ones
		// already playing.
		set{ mSEVolume = value; }
	}
}
