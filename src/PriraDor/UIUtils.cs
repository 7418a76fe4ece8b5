using UnityEngine;

namespace PriraDor
{
	public class UIUtils
	{
		/// <summary>
		/// Instantiates the prefab under the given resource name and hands back its T.
		/// </summary>
		public static void LoadPrefab<T>(ref T instance, string name, bool dontDestroyOnLoad, bool active) where T : Component
		{
			GameObject obj = (GameObject) Object.Instantiate(Resources.Load<GameObject>(name), Vector3.zero, Quaternion.identity);
			if (dontDestroyOnLoad)
				Object.DontDestroyOnLoad(obj);
			obj.SetActive(active);
			instance = obj.GetComponent<T>();
		}
	}
}
