// Stand-in for the standard-assets BloomAndLensFlares image effect, a renderer part: it keeps the
// settings that SettingsConfig gives it and draws nothing.
using UnityEngine;

public class BloomAndLensFlares : MonoBehaviour
{
	public float bloomThreshhold = 0.5f;
	public int bloomBlurIterations = 2;
	public float sepBlurSpread = 2.5f;
}
