// Stand-in for the game: namespaces of the game that the plug-in only names in its using lines,
// and the classes it imports with "using static"; they hold nothing it calls.
namespace Landfall.TABS.AI { internal class Marker { } }
namespace Landfall.TABS.AI.Senses { internal class Marker { } }
namespace Landfall.TABS.Weather { internal class Marker { } }
namespace Landfall.TABS.UnitBase { internal class Marker { } }
namespace Landfall.TABS.Projectile { internal class Marker { } }
namespace Landfall.AI { internal class Marker { } }
namespace Landfall.Modding { internal class Marker { } }
namespace TABS.Misc { internal class Marker { } }
namespace Sandbox { internal class Marker { } }
namespace Steamworks { internal class Marker { } }
namespace com.rlabrecque.steamworks.net { internal class Marker { } }
namespace mattmc3.dotmore.Collections.Generic { internal class Marker { } }
namespace TFBGames { internal class Marker { } }
namespace NetsurferSoundManager { internal class Marker { } }
namespace ArcadeBalance { internal class Marker { } }
namespace Abilities { internal class Marker { } }
namespace GameMode { internal class Marker { } }
namespace GameMode.Cheats { internal class Marker { } }
namespace Network { internal class Marker { } }
namespace Inventory { internal class Marker { } }
namespace LandfallContent
{
    public static class ContentExpansion { }
    public static class ContentExpansionMatches { }
}
namespace Landfall.TABS.AI.Components
{
    public static class AIBuilding { }
    public static class AIBuildingUnit { }
}
namespace Landfall.TABS.AI.Components.Modifiers
{
    public interface IMovementComponent { }
    public struct KeepPreferredDistance : IMovementComponent { }
    public struct NeverStopRunning : IMovementComponent { }
}
namespace Landfall.TABS.AI.Components.Tags
{
    public struct EnemyLeastWeightTargeting { }
}
