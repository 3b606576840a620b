// Stand-in for the Standard Assets image effect BloomOptimized: a camera behaviour that is only
// switched on and off here; nothing is drawn.
namespace UnityStandardAssets.ImageEffects
{
    public class BloomOptimized : UnityEngine.MonoBehaviour { }
}
