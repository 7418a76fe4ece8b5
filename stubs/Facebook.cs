// Stand-in for the Facebook SDK: only the members that src/ calls. Init marks it initialized and
// calls back; there is no Facebook here.
namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void ActivateApp() { }
	}
}

namespace Facebook.MiniJSON
{
	/// <summary>Stands only so that the namespace exists; src/ calls none of it.</summary>
	public static class Json { }
}
