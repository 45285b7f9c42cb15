// Stand-ins for the image effects (VHS and TV post-processing, Unity's Standard Assets image effects)
// and for CjLib: nothing is rendered; the effects hold the values the sliders set.
using UnityEngine;

public class VHS_Effect : MonoBehaviour
{
    public float _textureIntensity, _verticalOffset, offsetColor, _OffsetDistortion;
    public override string ToString() => "VHS_Effect texture=" + _textureIntensity + " vertical=" + _verticalOffset + " color=" + offsetColor + " distortion=" + _OffsetDistortion;
}

public class TV_Effect : MonoBehaviour
{
    public float _resolution;
    public override string ToString() => "TV_Effect resolution=" + _resolution;
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>The namespace the game imports; no effect of it is used.</summary>
    public class PostEffectsBase : MonoBehaviour { }
}

namespace CjLib
{
    /// <summary>The namespace the game imports; nothing of it is called.</summary>
    public static class DebugUtil { }
}
