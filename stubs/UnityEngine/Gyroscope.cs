// Stand-in for UnityEngine.Gyroscope: the device's attitude and gravity, as the host sets them.
namespace UnityEngine
{
	public class Gyroscope
	{
		public bool enabled { get; set; }

		// Host-settable: a phone lying flat by default.
		public Quaternion attitude { get; set; } = Quaternion.identity;
		public Vector3 gravity { get; set; } = new Vector3(0f, 0f, -1f);
	}
}
