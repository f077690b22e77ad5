// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, Material and Shader: material values kept, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Color m_Color = Color.white;
		Texture m_MainTexture;
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "Material";
		}

		// A copy of source, as Unity makes for Renderer.material.
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			m_Color = source.m_Color;
			m_MainTexture = source.m_MainTexture;
			foreach (KeyValuePair<string, Vector2> pair in source.m_Offsets)
				m_Offsets[pair.Key] = pair.Value;
			foreach (KeyValuePair<string, Texture> pair in source.m_Textures)
				m_Textures[pair.Key] = pair.Value;
			foreach (KeyValuePair<string, Color> pair in source.m_Colors)
				m_Colors[pair.Key] = pair.Value;
		}

		public Shader shader { get; set; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public Color GetColor(string propertyName)
		{
			if (propertyName == "_Color")
				return m_Color;
			Color c;
			return m_Colors.TryGetValue(propertyName, out c) ? c : Color.clear;
		}

		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color")
				m_Color = value;
			else
				m_Colors[propertyName] = value;
		}

		public Texture GetTexture(string propertyName)
		{
			if (propertyName == "_MainTex")
				return m_MainTexture;
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture value)
		{
			if (propertyName == "_MainTex")
				m_MainTexture = value;
			else
				m_Textures[propertyName] = value;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return m_Offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			m_Offsets[propertyName] = offset;
		}
	}

	public class Shader : Object
	{
		Shader()
		{
		}

		// Any name is a shader here.
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Renderer : Component
	{
		[SerializeField]
		bool m_Enabled = true;
		// Shared materials, as set in the inspector; a new renderer has one default material.
		[SerializeField]
		Material[] m_Materials = new Material[] { new Material(Shader.Find("Standard")) };
		// Which slots already hold this renderer's own copy (Renderer.material/materials instance them once).
		Instancing m_Instancing;

		internal override bool IsEnabled { get { return m_Enabled; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0)
					m_Materials = new Material[1];
				m_Materials[0] = value;
				MarkShared(0);
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set
			{
				m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
				m_Instancing = null;
			}
		}

		// This renderer's own copy of the first material.
		public Material material
		{
			get
			{
				if (m_Materials.Length == 0)
					return null;
				Instance(0);
				return m_Materials[0];
			}
			set { sharedMaterial = value; }
		}

		// This renderer's own copies of all its materials (a new array each time, its elements kept).
		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_Materials.Length; i++)
					Instance(i);
				return (Material[])m_Materials.Clone();
			}
			set { sharedMaterials = value; }
		}

		// A clone made by Instantiate shares its original's materials until it instances its own.
		bool[] Instanced
		{
			get
			{
				if (m_Instancing == null || m_Instancing.owner != this)
					m_Instancing = new Instancing(this, m_Materials.Length);
				else if (m_Instancing.slots.Length != m_Materials.Length)
					System.Array.Resize(ref m_Instancing.slots, m_Materials.Length);
				return m_Instancing.slots;
			}
		}

		void Instance(int index)
		{
			bool[] instanced = Instanced;
			if (!instanced[index] && m_Materials[index] != null)
			{
				Material copy = new Material(m_Materials[index]);
				copy.name = m_Materials[index].name + " (Instance)";
				m_Materials[index] = copy;
			}
			instanced[index] = true;
		}

		void MarkShared(int index)
		{
			bool[] instanced = Instanced;
			if (index < instanced.Length)
				instanced[index] = false;
		}

		class Instancing
		{
			internal readonly Renderer owner;
			internal bool[] slots;

			internal Instancing(Renderer owner, int count)
			{
				this.owner = owner;
				slots = new bool[count];
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}
}
