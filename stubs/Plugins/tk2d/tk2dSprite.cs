// Stand-in for tk2d's tk2dSprite: a sprite that keeps its sprite names, id, color and scale (no sprite collection, nothing drawn).
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	// The names this sprite has been asked for, in order: a name's index is its sprite id.
	// A scene may list the sprite's names here, the first one being shown at start.
	[SerializeField]
	private List<string> spriteNames = new List<string>();

	[SerializeField]
	private int _spriteId = 0;

	[SerializeField]
	private Color _color = Color.white;

	[SerializeField]
	private Vector3 _scale = Vector3.one;

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	// The sprite shown now; its name is "" when the id names no known sprite.
	public tk2dSpriteDefinition CurrentSprite
	{
		get
		{
			tk2dSpriteDefinition def = new tk2dSpriteDefinition();
			def.name = NameOf(_spriteId);
			return def;
		}
	}

	// Without a sprite collection every name is valid: an unknown name gets the next id.
	public int GetSpriteIdByName(string name)
	{
		if (spriteNames == null) {
			spriteNames = new List<string>();
		}
		if (name == null) {
			name = "";
		}
		int id = spriteNames.IndexOf(name);
		if (id < 0) {
			spriteNames.Add(name);
			id = spriteNames.Count - 1;
		}
		return id;
	}

	public void SetSprite(string name)
	{
		spriteId = GetSpriteIdByName(name);
	}

	private string NameOf(int id)
	{
		if (spriteNames == null || id < 0 || id >= spriteNames.Count) {
			return "";
		}
		return spriteNames[id];
	}
}

// Stand-in for tk2d's tk2dSpriteDefinition: the name of one sprite.
public class tk2dSpriteDefinition
{
	public string name;
}
