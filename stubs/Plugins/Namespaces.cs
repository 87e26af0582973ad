// Stand-in for the GameAnalytics SDK and the Voxel Busters native plug-ins: src only imports their namespaces.
namespace GameAnalyticsSDK
{
	internal class NamespacePlaceholder { }
}

namespace VoxelBusters.NativePlugins
{
	internal class NamespacePlaceholder { }
}
