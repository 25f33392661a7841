// Stand-ins for plug-in namespaces that some scripts import and never use: RO, P31RestKit and
// Boo.Lang (the UnityScript runtime). A namespace exists for an importer only with a type in it.
namespace RO { internal static class Namespace { } }

namespace P31RestKit { internal static class Namespace { } }

namespace Boo.Lang { internal static class Namespace { } }
