using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loader in "TransitionScene": opens the level that GameManager.loadSceneName names.
/// </summary>
public class TransitionSceneLoader : MonoBehaviour {

    void Start() {
        SceneManager.LoadScene(GameManager.Instance.loadSceneName);
    }
}
