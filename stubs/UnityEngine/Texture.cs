// Stand-in for UnityEngine.Texture and Texture2D: blank images with a size.
namespace UnityEngine
{
	public class Texture : Object
	{
		int m_Width;
		int m_Height;

		protected Texture()
		{
		}

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
