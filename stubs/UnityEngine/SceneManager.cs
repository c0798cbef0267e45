// Plain stand-in of Unity's SceneManager: scenes by build index, each built by a builder the player registers.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene {
		public int buildIndex { get; internal set; }
		public bool isLoaded { get { return true; } }
		public bool IsValid() { return true; }
	}

	public static class SceneManager {
		// Stand-in only: what each scene holds. A builder makes the scene's root objects with EngineRuntime.createSceneObject.
		public static Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		private static int active;
		private static int pending = -1;

		public static Scene GetActiveScene() { return new Scene { buildIndex = active }; }

		// Takes effect at the end of the current frame.
		public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }

		internal static void loadPending() {
			if (pending < 0) return;
			int index = pending;
			pending = -1;
			Action builder;
			if (!sceneBuilders.TryGetValue(index, out builder)) {
				Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in EngineRuntime.allGameObjects)
				if (go.transform.parent == null && !go.dontDestroy) EngineRuntime.destroyNow(go);
			active = index;
			EngineRuntime.sceneBuilding++;
			try {
				builder();
			} catch (Exception e) {
				Debug.LogException(e);
			} finally {
				EngineRuntime.sceneBuilding--;
			}
			List<GameObject> roots = new List<GameObject>(EngineRuntime.newRoots);
			EngineRuntime.newRoots.Clear();
			foreach (GameObject root in roots)
				if (!root.destroyed) EngineRuntime.wake(root);
			UnityAction<Scene, LoadSceneMode> handlers = sceneLoaded;
			try {
				if (handlers != null) handlers(GetActiveScene(), LoadSceneMode.Single);
			} catch (Exception e) {
				Debug.LogException(e);
			}
		}

		internal static void clear() {
			sceneBuilders = new Dictionary<int, Action>();
			sceneLoaded = null;
			active = 0;
			pending = -1;
		}
	}
}
