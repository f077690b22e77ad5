using System;
using System.Reflection;
using UnityEngine;

namespace BeachFlags
{
	// Builds scene objects as a Unity scene file holds them: objects under parents, components,
	// and the inspector values of their serialized fields (private ones too, set by name).
	public static class Layout
	{
		// A new object under parent (a root object when parent is null).
		public static GameObject Object(string name, GameObject parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null) {
				go.transform.parent = parent.transform;
			}
			return go;
		}

		// Adds a component and sets its fields: pairs of field name and value.
		public static T Add<T>(GameObject go, params object[] fields) where T : Component
		{
			T component = go.AddComponent<T>();
			SetFields(component, fields);
			return component;
		}

		// Sets fields on any object: pairs of field name and value.
		public static void SetFields(object target, params object[] fields)
		{
			if (fields.Length % 2 != 0) {
				throw new ArgumentException("field names and values come in pairs on " + target.GetType().Name);
			}
			for (int i = 0; i < fields.Length; i += 2) {
				Set(target, (string)fields[i], fields[i + 1]);
			}
		}

		// Sets one field by name, looking through the base classes (private fields included).
		public static void Set(object target, string field, object value)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type type = target.GetType(); type != null; type = type.BaseType) {
				FieldInfo info = type.GetField(field, flags);
				if (info != null) {
					info.SetValue(target, value);
					return;
				}
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		// A tk2d button: a press of go sends message to target.
		public static tk2dButton Button(GameObject go, GameObject target, string message)
		{
			return Add<tk2dButton>(go, "targetObject", target, "messageName", message);
		}

		// A tk2d sprite showing spriteName; a name ending _jp or _en is swapped to the player's language,
		// as the game's tk2d sprite Awake does through SpriteLocalization.
		public static tk2dSprite Sprite(GameObject go, string spriteName)
		{
			tk2dSprite sprite = go.AddComponent<tk2dSprite>();
			sprite.SetSprite(spriteName);
			SpriteLocalization.OnSpriteAwake(sprite);
			return sprite;
		}

		// "GUICamera" (found by that name): a camera with tk2d's camera on it, and the camera's fields.
		public static Camera GuiCamera(params object[] cameraFields)
		{
			GameObject go = Object("GUICamera");
			Camera camera = Add<Camera>(go, cameraFields);
			go.AddComponent<tk2dCamera>();
			return camera;
		}

		// An object saved inactive in the scene (its Awake waits for its first activation).
		public static GameObject Inactive(GameObject go)
		{
			go.SetActive(false);
			return go;
		}
	}
}
