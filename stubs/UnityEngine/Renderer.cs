// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, Material and Shader: material values kept, nothing drawn.
namespace UnityEngine
{
	public class Material : Object
	{
		public Material(Shader shader)
		{
			name = shader != null ? shader.name : "Material";
		}

		// A copy of source, as Unity makes for Renderer.material.
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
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
