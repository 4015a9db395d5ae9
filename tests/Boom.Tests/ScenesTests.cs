/*
 * Checks, through scene loads on the shared host, three behaviours: secrets appear only in the
 * scene they name, the unit creator lists bundle bases after the game's bases and hides bundle
 * props, and weapon cells stay locked until the save holds their secret key. Two secret registries
 * are exercised. NameFirstSecrets reads asset names as item#scene, and SceneFirstSecrets reads
 * them as scene#item. Each test runs inside KeepingSecrets, which swaps in copies of the static
 * unlock, scene and secret collections and later restores the originals and the Main scene, so a
 * test's additions do not reach the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FhpSLib;
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using LANTEVEL;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Jobs 7 to 9: secrets placed in their scene, the unit creator's bases and hidden props,
/// the secret lock of weapon cells.</summary>
[Collection("host")]
public class ScenesTests
{
    /// <summary>
    /// Taking the fixture ensures the shared host is started and the plug-in loaded before any test
    /// here runs.
    /// </summary>
    public ScenesTests(HostFixture host) { }

    /// <summary>
    /// Every bundle is named "tried". The lines passed in declare the assets the test wants the
    /// bundle to hold.
    /// </summary>
    static AssetBundle Bundle(string assets) => AssetBundle.LoadFromStream(new MemoryStream(Encoding.UTF8.GetBytes("AssetBundle tried\n" + assets)));

    /// <summary>
    /// Returns direct children only, in sibling order. The secret test compares this order with the
    /// order of the secret list.
    /// </summary>
    static Transform[] Children(GameObject go) => Enumerable.Range(0, go.transform.childCount).Select(go.transform.GetChild).ToArray();

    /// <summary>Runs <paramref name="body"/> on copies of the secret lists, then puts back the lists
    /// and an ordinary scene.</summary>
    static void KeepingSecrets(Action body)
    {
        // The originals are kept in tuples so the finally block can reassign the very same list
        // and dictionary objects. The copies made next are the ones the test body may change.
        var a = (ModAssets.NameFirstSecrets.unlocks, ModAssets.NameFirstSecrets.scences, ModAssets.NameFirstSecrets.secrets);
        var b = (ModAssets.SceneFirstSecrets.unlocks, ModAssets.SceneFirstSecrets.scences, ModAssets.SceneFirstSecrets.secrets);
        (ModAssets.NameFirstSecrets.unlocks, ModAssets.NameFirstSecrets.scences, ModAssets.NameFirstSecrets.secrets) = (a.unlocks.ToList(), a.scences.ToList(), new Dictionary<string, GameObject[]>(a.secrets));
        (ModAssets.SceneFirstSecrets.unlocks, ModAssets.SceneFirstSecrets.scences, ModAssets.SceneFirstSecrets.secrets) = (b.unlocks.ToList(), b.scences.ToList(), new Dictionary<string, GameObject[]>(b.secrets));
        try { body(); }
        finally
        {
            (ModAssets.NameFirstSecrets.unlocks, ModAssets.NameFirstSecrets.scences, ModAssets.NameFirstSecrets.secrets) = a;
            (ModAssets.SceneFirstSecrets.unlocks, ModAssets.SceneFirstSecrets.scences, ModAssets.SceneFirstSecrets.secrets) = b;
            // Loading Main leaves the host in an ordinary scene for the next test, whatever scene
            // the body ended in.
            SceneManager.LoadScene("Main");
        }
    }

    [Fact]
    public void SecretsComeWithTheirSceneOnly() => KeepingSecrets(() =>
    {
        // The loaded plug-in already holds two secrets for Secret_Pirate, with _Unlock1 and
        // _Unlock3 suffixes, and the scene hook treats those two suffixes differently.
        GameObject[] secrets = ModAssets.NameFirstSecrets.secrets["Secret_Pirate"];
        Assert.Equal(new[] { "星怒秘宝_Unlock1", "星怒炸弹_Unlock3" }, secrets.Select(s => s.name));
        SceneManager.LoadScene("Secret_Pirate");
        GameObject core = GameObject.Find("Core");
        // Loading the secret scene clones each secret, in list order, as a child of an object
        // named Core.
        Transform[] copies = Children(core);
        Assert.Equal(secrets.Select(s => s.name + "(Clone)"), copies.Select(c => c.name));
        Assert.All(copies, c => Assert.NotNull(c.GetComponent<SecretUnlock>()));
        Material[] bomb = GameObject.Find("Map/Secrets/Bombcannon/CP_Pirate_Bomb (2)").GetComponent<MeshRenderer>().materials;
        // The _Unlock3 clone takes its materials from the scene's bomb-cannon renderer. The
        // _Unlock1 clone and the source prefab each keep their single original material, so the
        // swap does not touch the prefab.
        Assert.Equal(bomb, copies[1].GetComponent<MeshRenderer>().materials);
        Assert.Equal("白色", copies[0].GetComponent<MeshRenderer>().materials.Single().name);
        Assert.Equal("白色", secrets[1].GetComponent<MeshRenderer>().materials.Single().name);

        // Any other scene gets no Core object.
        SceneManager.LoadScene("Battle");
        Assert.Null(GameObject.Find("Core"));

        // The bundle holds four assets: two for Secret_Pirate, one unnamed object without
        // SecretUnlock that is ignored, and one for Boss. Each name is split on #: the part before
        // is the scene, and the part after becomes the object's name.
        ModAssets.SceneFirstSecrets.LoadAssets(Bundle("GameObject Secret_Pirate#炮一 | SecretUnlock\nGameObject 无名 | MeshRenderer\nGameObject Boss#炮三 | SecretUnlock\nGameObject Secret_Pirate#炮二 | SecretUnlock\n"));
        Assert.Equal(new[] { "炮一", "炮二" }, ModAssets.SceneFirstSecrets.secrets["Secret_Pirate"].Select(s => s.name));
        // Scenes are listed once each, in first-seen order. Unlocks keep every secret in bundle
        // order across scenes. The other registry's array for the same scene is left untouched.
        Assert.Equal(new[] { "Secret_Pirate", "Boss" }, ModAssets.SceneFirstSecrets.scences);
        Assert.Equal(new[] { "炮一", "炮三", "炮二" }, ModAssets.SceneFirstSecrets.unlocks.Select(u => u.name));
        Assert.Same(secrets, ModAssets.NameFirstSecrets.secrets["Secret_Pirate"]);
    });

    [Fact]
    public void SecretNamesNeedTwoPartsAndUnlock3NeedsTheBombCannon() => KeepingSecrets(() =>
    {
        // A name that does not split on # into two parts, including one whose part before # is
        // empty, makes the loader throw an index error instead of skipping the asset.
        Assert.Throws<IndexOutOfRangeException>(() => ModAssets.NameFirstSecrets.LoadAssets(Bundle("GameObject 秘宝 | SecretUnlock\n")));
        Assert.Throws<IndexOutOfRangeException>(() => ModAssets.NameFirstSecrets.LoadAssets(Bundle("GameObject #Secret_Pirate | SecretUnlock\n")));

        GameObject[] before = ModAssets.NameFirstSecrets.secrets["Secret_Pirate"];
        ModAssets.NameFirstSecrets.LoadAssets(Bundle("GameObject 新秘宝#Secret_Pirate | SecretUnlock\nGameObject 空_Unlock3#空岛 | SecretUnlock MeshRenderer\n"));
        // A new secret for a scene that is already known is appended to that scene's existing
        // array, and the scene is not listed a second time.
        Assert.Equal(before.Append(ModAssets.NameFirstSecrets.unlocks[^2].gameObject), ModAssets.NameFirstSecrets.secrets["Secret_Pirate"]);
        Assert.Equal(1, ModAssets.NameFirstSecrets.scences.Count(s => s == "Secret_Pirate"));
        // An _Unlock3 secret placed in a scene without the bomb-cannon object makes that scene's
        // load throw a null reference.
        Assert.Throws<NullReferenceException>(() => SceneManager.LoadScene("空岛"));
    });

    [Fact]
    public void UnitCreatorListsBundleBasesAfterTheGamesAndHidesBundleProps() => KeepingSecrets(() =>
    {
        // The hook holder survives the scene change: the same instance is found before and after
        // the unit creator loads.
        SceneHooks holder = Object.FindObjectOfType<SceneHooks>();
        SceneManager.LoadScene("UnitCreator_GamepadUI");
        Assert.Same(holder, Object.FindObjectOfType<SceneHooks>());

        List<Unit> bases = ModAssets.CustomBases.bases;
        // The game's bases are all registered bases minus the bundle ones. The editor lists the
        // game's bases first, then the bundle bases in their list order.
        string[] game = HelpLibrary.m_unitBases.Values.Select(g => g.GetComponent<Unit>()).Except(bases).Select(u => u.Entity.Name).ToArray();
        UnitEditorManager.UnitBaseWrapper[] wrappers = Object.FindObjectOfType<UnitEditorManager>().UnitBases;
        Assert.Equal(game.Concat(bases.Select(u => u.Entity.Name)), wrappers.Select(w => w.BaseDisplayName));
        Assert.Contains(wrappers, w => w.BaseIcon != null);
        // Each bundle base gets its own blueprint. It is named "MoreContent Custom:" plus the unit
        // name, points at the unit's object, has no restriction and takes the CustomWobbler's
        // health. The wobbler itself still uses the Humanoid base, so these blueprints are
        // separate objects.
        var wobbler = (UnitBlueprint)SLMALoader.SDic["blueprints"]["CustomWobbler"];
        foreach (var (unit, w) in bases.Zip(wrappers.Skip(game.Length)))
        {
            Assert.Equal((unit.Entity.SpriteIcon, "MoreContent Custom:" + unit.name, unit.gameObject, CharacterItem.UnitBaseRestrictions.None),
                (w.BaseIcon, w.UnitBaseBlueprint.name, w.UnitBaseBlueprint.UnitBase, w.UnitBaseRestriction));
            Assert.Equal(wobbler.health, w.UnitBaseBlueprint.health);
        }
        Assert.Equal("Humanoid", wobbler.UnitBase.name);

        PropItem[] bundleProps = ModAssets.GetAssetBundle("base").LoadAllAssets<PropItem>();
        Assert.NotEmpty(bundleProps);
        // m_showInEditor is read by reflection. It is false on every bundle prop and still true on
        // a game prop, so the hiding reaches bundle content only.
        Assert.All(bundleProps, p => Assert.False((bool)p.GetField("m_showInEditor")));
        Assert.True((bool)Resources.FindObjectsOfTypeAll<PropItem>().First(p => p.name == "misc_choker001").GetField("m_showInEditor"));
    });

    [Fact]
    public void SecretCellsStayLockedUntilTheSaveUnlocksThem() => KeepingSecrets(() =>
    {
        UnitEditorWeaponCell[] Cells() => Resources.FindObjectsOfTypeAll<UnitEditorWeaponCell>();
        // With the unlock list empty, opening the creator adds no lock to any weapon cell.
        ModAssets.SceneFirstSecrets.unlocks.Clear();
        SceneManager.LoadScene("UnitCreator_GamepadUI");
        // One engine step lets the creator build its cells before they are looked up.
        EngineHost.Step();
        Assert.True(Cells().Length > 1);
        Assert.All(Cells(), c => Assert.Null(c.GetComponent<SceneHooks.SecretLock>()));

        ModAssets.SceneFirstSecrets.LoadAssets(Bundle("GameObject Secret_Pirate#锁着的炮 | SecretUnlock\nGameObject Secret_Pirate#开着的炮 | SecretUnlock\n"));
        // SecretLock.texts is static, so it is nulled before this load and again in the finally to
        // keep runs independent.
        SceneHooks.SecretLock.texts = null;
        // Only the second secret's key is in the save; the first secret stays locked.
        Host.Save.unlockedKeys.Add("开着的炮");
        SceneManager.LoadScene("UnitCreator_GamepadUI");
        EngineHost.Step();
        UnitEditorWeaponCell[] cells = Cells();
        // Once any secret unlock exists, every cell gets a lock component, including cells whose
        // items are not secret.
        Assert.All(cells, c => Assert.NotNull(c.GetComponent<SceneHooks.SecretLock>()));
        var (locked, open, other) = (cells[0], cells[1], cells[2]);
        // The first two cells' items take the secret names as unlock keys. The original keys are
        // saved here and restored in the finally so later tests see the game's keys.
        string[] keys = { locked.Item.Entity.UnlockKey, open.Item.Entity.UnlockKey };
        try
        {
            locked.Item.Entity.UnlockKey = "锁着的炮";
            open.Item.Entity.UnlockKey = "开着的炮";
            bool[] Enabled(UnitEditorWeaponCell c) => new[] { c.enabled, c.GetComponent<Button>().enabled, c.GetComponent<ScaleJiggleAnimation>().enabled };
            EngineHost.Step();
            // A cell whose key is a secret missing from the save shows the Secret_Icon1 sprite,
            // and its cell, button and jiggle animation are all disabled. The unlocked secret and
            // the ordinary cell keep their own icon and stay enabled.
            Assert.Same(SLMALoader.SDic["sprites"]["Secret_Icon1"], locked.weaponTypeIcon.sprite);
            Assert.Equal(new[] { false, false, false }, Enabled(locked));
            foreach (UnitEditorWeaponCell c in new[] { open, other })
            {
                Assert.Same(c.Item.Entity.SpriteIcon, c.weaponTypeIcon.sprite);
                Assert.Equal(new[] { true, true, true }, Enabled(c));
            }

            // Enabling the locked cell from outside does not last: the next step disables it
            // again.
            locked.enabled = locked.GetComponent<Button>().enabled = true;
            EngineHost.Step();
            Assert.Equal(new[] { false, false, false }, Enabled(locked));

            // Once the key is saved, the lock leaves the cell and button enabled, but it does not
            // turn the jiggle animation back on.
            Host.Save.unlockedKeys.Add("锁着的炮");
            locked.enabled = locked.GetComponent<Button>().enabled = true;
            EngineHost.Step();
            Assert.Equal(new[] { true, true, false }, Enabled(locked));
        }
        finally
        {
            (locked.Item.Entity.UnlockKey, open.Item.Entity.UnlockKey) = (keys[0], keys[1]);
            // Only the two keys this test added are removed from the shared save.
            Host.Save.unlockedKeys.ExceptWith(new[] { "锁着的炮", "开着的炮" });
            SceneHooks.SecretLock.texts = null;
        }
    });
}
