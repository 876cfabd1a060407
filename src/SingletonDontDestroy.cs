namespace Plugin
{
	using UnityEngine;

	public class SingletonDontDestroy<T> : MonoBehaviour where T : MonoBehaviour {

		// The component of type T that woke, kept across scene loads
		public static T Instance { get; private set; }

		protected virtual void Awake () {
			Instance = this as T;
			DontDestroyOnLoad(gameObject);
		}
	}
}
