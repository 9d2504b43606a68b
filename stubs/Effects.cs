// Stand-in for the render effects: the highlighting effect, its occluders and the shadow projector. Each keeps what it was told.
using UnityEngine;

public class HighlightingEffect : MonoBehaviour { public float _blurIntensity; }

public class HighlightableObject : MonoBehaviour
{
    public bool flashing;
    public Color flashingColorMin, flashingColorMax;
    public float flashingFreq;

    public void FlashingOn() { flashing = true; }
    public void FlashingOff() { flashing = false; }
    public void FlashingParams(Color min, Color max, float freq) { flashingColorMin = min; flashingColorMax = max; flashingFreq = freq; }
    public void ReinitMaterials() { }
}

public class StaticOccluderController : MonoBehaviour { }

public class CharacterShadow : MonoBehaviour { public GameObject target; }
