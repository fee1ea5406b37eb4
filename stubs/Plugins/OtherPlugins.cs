// Stand-ins for small plug-ins that are not available here: PoolManager's namespace, the Standard Assets vignette effect, Amplify Color, Google Nearby.
namespace PathologicalGames
{
	internal static class NamespaceMarker { }
}

namespace UnityStandardAssets.ImageEffects
{
	public class VignetteAndChromaticAberration : UnityEngine.MonoBehaviour { }
}

public class AmplifyColorEffect : UnityEngine.MonoBehaviour { }

public class NearbyPlayer { }

public class NearbyRoom { }
