// Stand-in for the DynamicLight 2D light renderer: it keeps its layer mask and draws nothing.
using UnityEngine;

namespace Assets.scenes.game_scenes.common_shit.LightSystem
{
    public class DynamicLight : MonoBehaviour
    {
        public LayerMask Layer;
    }
}
