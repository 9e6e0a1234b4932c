// Stand-ins for namespaces the game imports but whose members it never uses: UnityEngine.UI, NCMB (a cloud
// backend SDK), Parse (a cloud backend SDK), IG2 and Mathfx (a math helper library). Each needs one type to exist.
namespace UnityEngine.UI { internal static class Placeholder { } }
namespace NCMB { internal static class Placeholder { } }
namespace Parse { internal static class Placeholder { } }
namespace IG2 { internal static class Placeholder { } }
namespace Mathfx { internal static class Placeholder { } }
