// Stand-in for the Unity engine: namespaces of the engine and its packages that the plug-in only
// names in its using lines; they hold nothing it calls.
namespace UnityEngine.AI { internal class Marker { } }
namespace UnityEngine.Rendering { internal class Marker { } }
namespace UnityEngine.Rendering.Universal { internal class Marker { } }
namespace UnityEngine.Assertions.Must { internal class Marker { } }
namespace UnityEngine.InputSystem { internal class Marker { } }
namespace TMPro { internal class Marker { } }
