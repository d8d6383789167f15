// Stand-in for Unity, not the engine: the UI toggle and the image effect the scripts switch.
namespace UnityEngine.UI
{
    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class ScreenOverlay : UnityEngine.Behaviour
    {
    }
}
