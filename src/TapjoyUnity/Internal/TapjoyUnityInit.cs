/*
 * On the first Awake of any instance, installs the Android API binding and connects Unity's scene
 * manager to UnityDependency. Scene change, load and unload events are forwarded, and
 * UnityDependency receives functions for the scene count, the active scene, scene lookup by index
 * and JSON serialization. Scenes are passed on as SceneCompat snapshots built by Wrap.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TapjoyUnity.Internal.UnityCompat;

namespace TapjoyUnity.Internal
{
  public sealed class TapjoyUnityInit : MonoBehaviour
  {
    /// <summary>
    /// Static, so later instances, including those in newly loaded scenes, skip setup, and the
    /// handlers are added only once.
    /// </summary>
    static bool initialized;

    void Awake()
    {
      if (!initialized)
      {
        initialized = true;
        ApiBindingAndroid.Install();

        SceneManager.activeSceneChanged +=
          (Scene oldScene, Scene newScene) =>
          {
            UnityDependency.OnActiveSceneChanged(Wrap(oldScene),
                                                 Wrap(newScene));
          };

        SceneManager.sceneLoaded += (Scene scene, LoadSceneMode mode) =>
        {
          UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
        };

        SceneManager.sceneUnloaded +=
          (Scene scene) =>
          {
            UnityDependency.OnSceneUnloaded(Wrap(scene));
          };

        UnityDependency.sceneCount = () =>
        {
          return SceneManager.sceneCount;
        };

        UnityDependency.GetActiveScene = () =>
        {
          return Wrap(SceneManager.GetActiveScene());
        };

        UnityDependency.GetSceneAt = (int index) =>
        {
          return Wrap(SceneManager.GetSceneAt(index));
        };

        UnityDependency.ToJson = JsonUtility.ToJson;
      }
    }

    static SceneCompat Wrap(Scene scene)
    {
      return new SceneCompat(scene,
                            scene.IsValid(),
                            scene.buildIndex,
                            scene.name,
                            scene.path);
    }
  }
} // namespace TapjoyUnity.Internal
