// The host's part, as the game and its loader do it: builds the stand-in game (scene, services,
// content), lets the BepInEx loader stand-in load the plug-in from the Boom assembly, and steps
// frames. In battle it spawns units and delivers hits as the game's weapons do.
using System.Linq;
using System.Reflection;
using BepInEx.Bootstrap;
using Landfall.TABS;
using Landfall.TABS.GameState;
using UnityEngine;

public static class Host
{
    public static readonly SaveLoaderService Save = new SaveLoaderService();
    public static readonly GameStateManager State = new GameStateManager();
    public static readonly CustomContentLoaderModIO ModIO = new CustomContentLoaderModIO();
    public static SoundPlayer Sound;

    public static bool Loaded => EngineHost.Log.Contains("Loaded Boom Successfully");

    /// <summary>The game starts: its content loads, the loader adds the plug-in; the services come
    /// some frames later.</summary>
    public static void Start()
    {
        DM.ContentDatabase.Instance();
        Sound = new SoundPlayer { soundBank = Resources.FindObjectsOfTypeAll<SoundBank>().First(b => b.name == "GameSounds") };
        Chainloader.LoadPlugins(Assembly.Load("Boom"));
        EngineHost.Run(0.1f);
    }

    public static void AddServices()
    {
        var locator = new GameObject("ServiceLocator");
        locator.AddComponent<ServiceLocator>();
        Object.DontDestroyOnLoad(locator);
        ServiceLocator.Register(Sound);
        ServiceLocator.Register(State);
        ServiceLocator.Register(ModIO);
        EngineHost.Run(0.1f);
        ServiceLocator.Register(Save);
        for (int frame = 0; frame < 100 && !Loaded; frame++) EngineHost.Step();
    }

    public static Unit Spawn(UnitBlueprint blueprint, Team team, float x, float z = 0f) =>
        blueprint.Spawn(new Vector3(x, 0f, z), Quaternion.identity, team)[0].GetComponent<Unit>();

    public static UnitBlueprint Blueprint(string name) => Resources.FindObjectsOfTypeAll<UnitBlueprint>().First(b => b.name == name);

    /// <summary>A weapon or projectile hits: its collision damage through TakeDamage, then its hit effects.</summary>
    public static void Hit(GameObject weapon, Unit target, Unit attacker)
    {
        CollisionWeapon collision = weapon.GetComponentInChildren<CollisionWeapon>();
        if (collision != null) target.GetComponent<HealthHandler>().TakeDamage(collision.damage * (collision.staticDamageValue ? 1f : attacker.unitBlueprint.damageMultiplier), attacker);
        foreach (MeleeWeaponAddEffect effect in weapon.GetComponents<MeleeWeaponAddEffect>()) effect.Hit(target);
        foreach (ProjectileHitAddEffect effect in weapon.GetComponents<ProjectileHitAddEffect>()) effect.Hit(target);
    }
}
