// Stand-in for the FhpSLib mod library (OtherLibrary, HelpLibrary): written from its callers in the
// plug-in, not the library itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Landfall.TABS;
using UnityEngine;

namespace FhpSLib
{
    /// <summary>Reflection helpers: private fields and methods of base classes included.</summary>
    public static class OtherLibrary
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static IEnumerable<Type> Types(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType) yield return t;
        }

        static FieldInfo Field(object target, string field) => Types(target.GetType()).Select(t => t.GetField(field, Any)).First(f => f != null);

        public static object GetField<T>(this T target, string field) => Field(target, field).GetValue(target);
        public static void SetField<T>(this T target, string field, object value) => Field(target, field).SetValue(target, value);

        public static object InvokeMethod<T>(this T target, string method, object[] args) =>
            Types(target.GetType()).Select(t => t.GetMethod(method, Any)).First(m => m != null).Invoke(target, args);

        /// <summary>Copies every field of <paramref name="source"/> that its class and its game base
        /// classes declare into <paramref name="target"/>.</summary>
        public static T DeepCopyOf<T>(this T target, T source)
        {
            foreach (Type t in Types(typeof(T)).TakeWhile(t => t.Namespace != "UnityEngine"))
                foreach (FieldInfo f in t.GetFields(Any)) f.SetValue(target, f.GetValue(source));
            return target;
        }
    }

    /// <summary>The game database's tables, read and written through its private fields.</summary>
    public static class HelpLibrary
    {
        static DM.LandfallContentDatabase Database => DM.ContentDatabase.Instance().LandfallContentDatabase;

        public static Dictionary<DatabaseID, GameObject> m_weapons { get => (Dictionary<DatabaseID, GameObject>)Database.GetField("m_weapons"); set => Database.SetField("m_weapons", value); }
        public static Dictionary<DatabaseID, GameObject> m_characterProps { get => (Dictionary<DatabaseID, GameObject>)Database.GetField("m_characterProps"); set => Database.SetField("m_characterProps", value); }
        public static Dictionary<DatabaseID, GameObject> m_combatMoves { get => (Dictionary<DatabaseID, GameObject>)Database.GetField("m_combatMoves"); set => Database.SetField("m_combatMoves", value); }
        public static Dictionary<DatabaseID, GameObject> m_unitBases { get => (Dictionary<DatabaseID, GameObject>)Database.GetField("m_unitBases"); set => Database.SetField("m_unitBases", value); }
        public static Dictionary<DatabaseID, UnitBlueprint> m_unitBlueprints { get => (Dictionary<DatabaseID, UnitBlueprint>)Database.GetField("m_unitBlueprints"); set => Database.SetField("m_unitBlueprints", value); }
        public static Dictionary<DatabaseID, Faction> m_factions { get => (Dictionary<DatabaseID, Faction>)Database.GetField("m_factions"); set => Database.SetField("m_factions", value); }

        public static void SetRiders(UnitBlueprint unit, UnitBlueprint[] riders) => unit.SetField("Riders", riders);
    }
}

namespace FhpSLib.ObjectsLibrary { internal class Marker { } }
namespace FhpSLib.PoolingLib { internal class Marker { } }
namespace FhpSLib.BlockUtils { internal class Marker { } }
namespace FhpSLib.Skins { internal class Marker { } }
namespace FhpSLib.Voice { internal class Marker { } }
namespace FhpSLib.SoundUtils { internal class Marker { } }
