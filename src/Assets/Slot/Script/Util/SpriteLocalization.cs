/*
 * Swaps tk2d sprite names between their "_jp" and "_en" variants to match the system language:
 * Japanese systems get the _jp form, all others the _en form. Names with neither suffix pass
 * through unchanged.
 */
using UnityEngine;

public static class SpriteLocalization
{
	public const string JAPANESE_SUFFIX = "_jp";
	public const string ENGLISH_SUFFIX = "_en";

	/// <summary>
	/// スプライトのAwakeがコールされた時に、必要に応じて言語切り替えを行う。
	/// </summary>
	public static void OnSpriteAwake(tk2dSprite sprite)
	{
		string spriteName = string.Empty;
		// If the sprite has no current definition this throws; the name is logged and spriteName
		// stays empty, so no suffix matches and nothing changes.
		try
		{
			spriteName = sprite.CurrentSprite.name;
		}
		catch (System.NullReferenceException)
		{
			Debug.LogError("sprite = " + sprite.name);
		}

		string localizedSpriteName;
		if (MakeLocalizedSpriteName(spriteName, out localizedSpriteName))
		{
			sprite.SetSprite(localizedSpriteName);
		}
	}

	/// <summary>
	/// スプライト設定時に言語切り替えを行う。
	/// </summary>
	public static void SetSpriteWrapper(tk2dSprite sprite, string newSpriteName)
	{
		string localizedSpriteName;
		// The result is ignored, so SetSprite is always called with either the localized name or
		// newSpriteName unchanged.
		MakeLocalizedSpriteName(newSpriteName, out localizedSpriteName);
		sprite.SetSprite(localizedSpriteName);
	}

	/// <summary>
	/// 新しいスプライトを指定した時に、ローカライズする言語にあわせて、スプライト名を差し替える作業を行う。
	/// 対象は、スプライト名の末尾にJAPANESE_SUFFIX、ENGLISH_SUFFIXを設定してある物のみ。
	/// </summary>
	public static bool MakeLocalizedSpriteName(string spriteName, out string localizedSpriteName)
	{
		if (spriteName.EndsWith(JAPANESE_SUFFIX))
		{
			if (Application.systemLanguage != SystemLanguage.Japanese)
			{
				// Example: "title_jp" on an English system loses three characters and becomes
				// "title_en".
				string spriteNameEn = spriteName.Remove(spriteName.Length - JAPANESE_SUFFIX.Length);
				spriteNameEn += ENGLISH_SUFFIX;

				localizedSpriteName = spriteNameEn;
				return true;
			}
		}
		else if (spriteName.EndsWith(ENGLISH_SUFFIX))
		{
			if (Application.systemLanguage == SystemLanguage.Japanese)
			{
				string spriteNameJp = spriteName.Remove(spriteName.Length - ENGLISH_SUFFIX.Length);
				spriteNameJp += JAPANESE_SUFFIX;

				localizedSpriteName = spriteNameJp;
				return true;
			}
		}

		localizedSpriteName = spriteName;
		return false;
	}
}
