/*
 * Generic singleton base: Instance returns the cached T and searches the scene for one on first
 * use. Awake destroys a newcomer when more than one T exists, can keep the survivor across scene
 * loads, then calls Init for subclasses.
 */
using UnityEngine;

namespace GGJ {
	public class MonoManager<T> : MonoBehaviour where T:MonoManager<T> {
		[SerializeField]
		private bool _loadingProtected;

		//Property
		//---------------------------------------------------------------
		private static T _instance;
		public static T Instance {
			get {
				if (_instance == null) {
					_instance = (T)FindObjectOfType (typeof(T));
				}

				return _instance;
			}
		}

		//------------------------------
		//      Awake
		//------------------------------
		protected virtual void Awake() {
			// The count includes this object, so with two present, whichever runs Awake first
			// destroys itself and clears the cache, and Instance later looks the survivor up
			// again.
			if (FindObjectsOfType (typeof(T)).Length > 1){
				DestroyImmediate (gameObject);
				_instance = null;
				return;
			}
			
			if (_instance == null) {
				_instance = (T)this;
			}
			
			if (_loadingProtected) {
				DontDestroyOnLoad (_instance.gameObject);
			}

			Init ();
		}

		protected virtual void Init() {
		}

		//------------------------------
		//      Quit
		//------------------------------
		private void OnApplicationQuit () {
			// OnQuit runs before the object is destroyed and the cache is cleared.
			OnQuit ();
			Destroy (Instance.gameObject);
			_instance = null;
		}

		protected virtual void OnQuit () {
		}
	
	}

}
