// Stand-in for UnityEngine.TextAsset: the text of a file under Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal string m_Text = "";

		public string text { get { return m_Text; } }

		public override string ToString()
		{
			return m_Text;
		}
	}
}
