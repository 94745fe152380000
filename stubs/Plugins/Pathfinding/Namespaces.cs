// Stand-in for the A* Pathfinding Project's namespaces Pathfinding, Pathfinding.Util and
// Pathfinding.Serialization.JsonFx: src's files name them in using lines but use nothing from
// them (its AstarPath, Seeker and AIPath are global, as the library has them). A namespace is
// in an assembly only through a type, so each holds this empty, internal marker.
namespace Pathfinding
{
    internal static class NamespaceMarker
    {
    }
}

namespace Pathfinding.Util
{
    internal static class NamespaceMarker
    {
    }
}

namespace Pathfinding.Serialization.JsonFx
{
    internal static class NamespaceMarker
    {
    }
}
