// Stand-ins for asset packages that the game's scripts use: the ProCamera2D camera (following its
// targets; parallax settings), the touch controls (ETCButton, ETCInput, reading the host's button
// presses), and two packages that are imported but unused (DG.Tweening, CreativeSpore.RpgMapEditor).
// Own code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        public List<Transform> CameraTargets = new List<Transform>();
        public void AddCameraTarget(Transform target, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f) => CameraTargets.Add(target);
        public void RemoveAllCameraTargets(float duration = 0f) => CameraTargets.Clear();

        /// <summary>After the scripts' updates the camera stands at its targets' average x and y.</summary>
        void LateUpdate()
        {
            if (CameraTargets.Count == 0) return;
            transform.position = new Vector3(CameraTargets.Average(t => t.position.x), CameraTargets.Average(t => t.position.y), transform.position.z);
        }
    }

    public class ProCamera2DParallaxLayer
    {
        public Camera ParallaxCamera;
        public float Speed = 1f;
        public LayerMask LayerMask;
    }

    public class ProCamera2DParallax : MonoBehaviour
    {
        public Vector3 RootPosition;
        public List<ProCamera2DParallaxLayer> ParallaxLayers = new List<ProCamera2DParallaxLayer>();
    }
}

public class ETCButton : MonoBehaviour
{
    public Sprite normalSprite, pressedSprite;
    /// <summary>Shows the normal sprite on the button's Image.</summary>
    public void ApllyState() => GetComponent<Image>().sprite = normalSprite;
}

public static class ETCInput
{
    public static bool GetButton(string name) => Input.Held("button:" + name);
    public static bool GetButtonDown(string name) => Input.Down("button:" + name);
}

// A namespace needs a type to exist in the built library: each holds one empty marker.
namespace DG.Tweening { internal static class Unused { } }
namespace CreativeSpore.RpgMapEditor { internal static class Unused { } }
