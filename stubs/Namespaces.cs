// Stands in for namespaces the game names only by a using: the anti-cheat plugin's
// CodeStage.AntiCheat.ObscuredTypes and Unity's UnityEngine.UI. An empty namespace is not seen from
// another assembly, so each holds one internal empty class.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	internal static class ObscuredTypesNamespace { }
}

namespace UnityEngine.UI
{
	internal static class UINamespace { }
}
