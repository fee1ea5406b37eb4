// Stand-ins for small plug-ins that are not available here: PoolManager's namespace, the Standard Assets vignette effect, Amplify Color.
namespace PathologicalGames
{
	internal static class NamespaceMarker { }
}

namespace UnityStandardAssets.ImageEffects
{
	public class VignetteAndChromaticAberration : UnityEngine.MonoBehaviour { }
}

public class AmplifyColorEffect : UnityEngine.MonoBehaviour { }
