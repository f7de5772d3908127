// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): never initialized nor ready unless
// a test calls SetReady; Show only logs.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		internal static bool ready;
		public static bool isInitialized { get { return ready; } }
		public static bool IsReady() { return ready; }
		public static void Show() { Debug.Log("Advertisement.Show"); }
		public static void SetReady(bool value) { ready = value; }
	}
}
