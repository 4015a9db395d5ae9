// Stand-in for the game's services, sound, database and unit creator (Landfall.TABS, DM,
// Landfall.TABS.GameState, Landfall.TABS.Workshop, Landfall.TABS.UnitEditor). Not the game.
using System;
using System.Collections.Generic;
using System.Linq;
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Landfall.TABS
{
    /// <summary>The scene object through which the game's services are reached.</summary>
    public class ServiceLocator : MonoBehaviour
    {
        static readonly List<object> services = new List<object>();

        public static T GetService<T>() where T : class => services.OfType<T>().FirstOrDefault();

        /// <summary>The host's part: makes a service reachable.</summary>
        public static void Register(object service) => services.Add(service);
    }

    public interface ISaveLoaderService
    {
        bool HasUnlockedSecret(string key);
    }

    /// <summary>The save: a secret is unlocked when its key is among the save's unlocked keys.</summary>
    public class SaveLoaderService : ISaveLoaderService
    {
        public readonly HashSet<string> unlockedKeys = new HashSet<string>();
        public bool HasUnlockedSecret(string key) => unlockedKeys.Contains(key);
    }

    [Serializable]
    public class AudioPathData
    {
        public string Category = "", Effect = "";
        public float EffectPitch = 1f, EffectVolume = 1f;

        public AudioPathData() { }
        public AudioPathData(string category, string effect, float pitch, float volume)
        {
            Category = category; Effect = effect; EffectPitch = pitch; EffectVolume = volume;
        }

        /// <summary>Fills <paramref name="data"/> from a "Category/Effect" reference.</summary>
        public static void ValidateAndAssignPathData(string reference, ref AudioPathData data, GameObject context)
        {
            string[] parts = reference.Split('/', 2);
            data ??= new AudioPathData();
            data.Category = parts[0];
            data.Effect = parts.Length > 1 ? parts[1] : "";
        }
    }

    public class SoundBank : ScriptableObject
    {
        public SoundBankCategory[] Categories = new SoundBankCategory[0];
    }

    [Serializable]
    public class SoundBankCategory
    {
        public string CategoryName;
        public string[] SoundEffects;

        /// <summary>A category from placeholder data, "Category:Effect;Effect".</summary>
        public SoundBankCategory(string text)
        {
            string[] parts = text.Split(':', 2);
            CategoryName = parts[0];
            SoundEffects = parts.Length > 1 ? parts[1].Split(';') : new string[0];
        }
    }

    public static class SoundEffectVariations
    {
        public enum MaterialType { Default, Flesh }

        /// <summary>Flesh for a part of a unit, else the default surface.</summary>
        public static MaterialType GetMaterialType(GameObject hit, Rigidbody body) =>
            (body ? body.gameObject : hit).GetComponentInParent<Unit>() ? MaterialType.Flesh : MaterialType.Default;
    }

    /// <summary>Plays through its sound bank: each sound played is printed and recorded.</summary>
    public class SoundPlayer
    {
        public SoundBank soundBank;
        public readonly List<string> played = new List<string>();

        public void PlaySoundEffectNonAlloc(AudioPathData data, float volume, Vector3 position, SoundEffectVariations.MaterialType material, Transform follow, float pitch)
        {
            bool known = soundBank.Categories.Any(c => c.CategoryName == data.Category && c.SoundEffects.Contains(data.Effect));
            string line = (known ? "sound " : "sound missing from the bank ") + data.Category + "/" + data.Effect + " volume " + volume + " at " + position + " on " + material;
            played.Add(line);
            Console.WriteLine(line);
        }
    }

    public class CustomContentLoaderModIO
    {
        public readonly List<Landfall.TABS.Workshop.WorkshopContentType> refreshed = new List<Landfall.TABS.Workshop.WorkshopContentType>();

        public void QuickRefresh(Landfall.TABS.Workshop.WorkshopContentType type, Action onDone)
        {
            refreshed.Add(type);
            onDone?.Invoke();
        }
    }
}

namespace Landfall.TABS.Workshop
{
    public enum WorkshopContentType { UnitPreset }
}

namespace Landfall.TABS.GameState
{
    public enum GameState { PlacementState, BattleState }

    public class GameStateManager
    {
        public GameState GameState;
    }
}

namespace Landfall.TABS.UnitEditor
{
    public class UnitEditorManager : MonoBehaviour
    {
        public class UnitBaseWrapper
        {
            public string BaseDisplayName;
            public Sprite BaseIcon;
            public UnitBlueprint UnitBaseBlueprint;
            public CharacterItem.UnitBaseRestrictions UnitBaseRestriction;
        }

        public UnitBaseWrapper[] UnitBases = new UnitBaseWrapper[0];

        /// <summary>The editor's weapon cells come a frame after the scene: one per weapon in the database.</summary>
        private void Start()
        {
            foreach (GameObject weapon in DM.ContentDatabase.Instance().LandfallContentDatabase.Weapons)
            {
                var cell = new GameObject("WeaponCell " + weapon.name);
                cell.transform.SetParent(transform);
                cell.AddComponent<Button>();
                cell.AddComponent<ScaleJiggleAnimation>();
                var icon = new GameObject("Icon").AddComponent<Image>();
                icon.transform.SetParent(cell.transform);
                UnitEditorWeaponCell item = cell.AddComponent<UnitEditorWeaponCell>();
                item.Item = weapon.GetComponent<CharacterItem>();
                item.weaponTypeIcon = icon;
                icon.sprite = item.Item.Entity.SpriteIcon;
            }
        }
    }

    public class UnitEditorWeaponCell : MonoBehaviour
    {
        public CharacterItem Item;
        public Image weaponTypeIcon;
    }
}

namespace DM
{
    public class AssetLoader
    {
        private Dictionary<DatabaseID, Object> m_nonStreamableAssets = new Dictionary<DatabaseID, Object>();
        internal void Add(DatabaseID id, Object asset) => m_nonStreamableAssets[id] = asset;
    }

    public class LandfallContentDatabase
    {
        private Dictionary<DatabaseID, GameObject> m_weapons = new Dictionary<DatabaseID, GameObject>();
        private Dictionary<DatabaseID, GameObject> m_characterProps = new Dictionary<DatabaseID, GameObject>();
        private Dictionary<DatabaseID, GameObject> m_combatMoves = new Dictionary<DatabaseID, GameObject>();
        private Dictionary<DatabaseID, GameObject> m_unitBases = new Dictionary<DatabaseID, GameObject>();
        private Dictionary<DatabaseID, UnitBlueprint> m_unitBlueprints = new Dictionary<DatabaseID, UnitBlueprint>();
        private Dictionary<DatabaseID, Faction> m_factions = new Dictionary<DatabaseID, Faction>();

        internal IEnumerable<GameObject> Weapons => m_weapons.Values;

        internal void Add(Object asset)
        {
            if (asset is UnitBlueprint blueprint) m_unitBlueprints.Add(blueprint.Entity.GUID, blueprint);
            else if (asset is Faction faction) m_factions.Add(faction.Entity.GUID, faction);
            else if (asset is GameObject go && go.GetComponent<CharacterItem>() is CharacterItem item)
                (item is WeaponItem ? m_weapons : item is PropItem ? m_characterProps : item is SpecialAbility ? m_combatMoves : item is Unit ? m_unitBases : null)
                    ?.Add(item.Entity.GUID, go);
        }
    }

    /// <summary>The game's content: loaded from its placeholder data on first use.</summary>
    public class ContentDatabase
    {
        static ContentDatabase instance;

        public LandfallContentDatabase LandfallContentDatabase { get; } = new LandfallContentDatabase();
        public AssetLoader AssetLoader { get; } = new AssetLoader();

        public static ContentDatabase Instance()
        {
            if (instance != null) return instance;
            instance = new ContentDatabase();
            AssetText.loaded = Name;
            using var text = new System.IO.StreamReader(typeof(ContentDatabase).Assembly.GetManifestResourceStream("content"));
            List<Object> assets = AssetText.Read(text.ReadToEnd(), out _);
            foreach (Object asset in assets)
            {
                instance.LandfallContentDatabase.Add(asset);
                Entity entity = (asset as UnitBlueprint)?.Entity ?? (asset as Faction)?.Entity ?? (asset as GameObject)?.GetComponent<CharacterItem>()?.Entity;
                if (entity != null) instance.AssetLoader.Add(entity.GUID, asset);
            }
            GameObject[] bases = assets.OfType<GameObject>().Where(g => g.GetComponent<Unit>()).ToArray();
            UnityEngine.SceneManagement.SceneManager.builders["UnitCreator_GamepadUI"] = scene =>
                new GameObject("UnitEditor").AddComponent<UnitEditorManager>().UnitBases = bases.Select(b => new UnitEditorManager.UnitBaseWrapper
                {
                    BaseDisplayName = b.GetComponent<Unit>().Entity.Name,
                    BaseIcon = b.GetComponent<Unit>().Entity.SpriteIcon,
                    UnitBaseBlueprint = assets.OfType<UnitBlueprint>().FirstOrDefault(u => u.UnitBase == b),
                }).ToArray();
            return instance;
        }

        /// <summary>Names each item after its asset, as the game's data does.</summary>
        static void Name(Object asset)
        {
            Entity entity = (asset as UnitBlueprint)?.Entity ?? (asset as Faction)?.Entity ?? (asset as CharacterItem)?.Entity;
            if (entity != null && entity.Name == "") entity.Name = asset.name;
        }
    }
}
