// Stand-in for namespaces the scripts import but take no type from (Final IK demos, VacuumShaders, Irurueta, Playables).
namespace RootMotion.Demos { internal static class NamespaceMarker { } }
namespace VacuumShaders.MeshMaterializer { internal static class NamespaceMarker { } }
namespace Irurueta { internal static class NamespaceMarker { } }
namespace UnityEngine.Playables { internal static class NamespaceMarker { } }
