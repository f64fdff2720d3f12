/*
 * Gathers a description of the device's system, processor, graphics and memory, posts it once as
 * message 1101 addressed to "NC_ALL", and draws it at the top right on each GUI pass.
 */
using UnityEngine;


[AddComponentMenu("NFrame/System")]
public class NFSystem : MonoBehaviour
{

	public struct NLSystemInfo
	{
		public string Dily;
		public string Cily;
		public string Gily;
        public string Mily;
		public void GetInfo()
		{
			Dily = SystemInfo.operatingSystem;
			Gily = SystemInfo.graphicsDeviceVendor + "_" + SystemInfo.graphicsDeviceName;
			Cily = SystemInfo.processorType + "_CoreX" + SystemInfo.processorCount.ToString();
			// Memory figures come from SystemInfo in megabytes.
			Mily = "RAM:" + SystemInfo.systemMemorySize.ToString() + "M GRAM:" + SystemInfo.graphicsMemorySize.ToString()
				+ "M TextureSize:" + SystemInfo.maxTextureSize.ToString();
		}
		public override string ToString()
		{
			return  string.Format("{0}\n{1}\n{2}\n{3}", Dily , Cily, Gily, Mily);
		}
	}
	
	public  NLSystemInfo Info = new NLSystemInfo();
	// Use this for initialization
	void Start ()
	{
		Info.GetInfo ();
		// Info is a struct, so the posted data is a boxed copy taken after GetInfo.
		NFrame.MessagePool.Add(1101, string.Empty, "NC_ALL", 0, 0, Info);
	}
	void OnGUI()
	{
        GUI.Label(new Rect(Screen.width - 300.0f, 0.0f, 300.0f, 100.0f), Info.ToString());
    }
}
