// Stand-in for UnityEngine.UI's Graphic, Text and RawImage: the values a uGUI element shows; nothing is drawn.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
	}

	public class Text : Graphic
	{
		[SerializeField]
		string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class RawImage : Graphic
	{
		[SerializeField]
		Texture m_Texture;

		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
	}
}
