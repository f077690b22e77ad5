// Stand-in for UnityEngine.UI's Graphic, Text and RawImage: the values a uGUI element shows; nothing is drawn.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		[SerializeField]
		Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }

		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
	}

	public class Text : Graphic
	{
		[SerializeField]
		string m_Text = "";
		[SerializeField]
		int m_FontSize = 14;

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
	}

	public class RawImage : Graphic
	{
		[SerializeField]
		Texture m_Texture;

		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
	}
}
