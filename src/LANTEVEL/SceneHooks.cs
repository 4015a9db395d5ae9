/*
 * Reacts to scene loads. In the unit creator scene it hides prop prefabs from the base bundle in
 * the editor, appends the mod's custom unit bases to the editor's base list, and starts a
 * coroutine that puts a SecretLock on each weapon cell. In scenes listed in NameFirstSecrets it
 * instantiates that scene's secret objects under a new Core object. SecretLock builds a static
 * name list once, then each frame locks cells whose unlock key is in it and not yet unlocked in
 * the save. Taunt and MoveDamageScaler adjust the parent unit's targeting priority and move-weapon
 * damage when they start.
 */
using BepInEx;
using FhpSLib.PoolingLib;
using HarmonyLib;
using Landfall.Modding;
using Landfall.TABS;
using Landfall.TABS.AI;
using Landfall.TABS.AI.Components;
using Landfall.TABS.GameState;
using Landfall.TABS.UnitEditor;
using Sandbox;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace LANTEVEL
{
    public class SceneHooks : MonoBehaviour
    {
        /// <summary>
        /// The handler is attached when the component instance is constructed and runs for every
        /// scene load after that.
        /// </summary>
        public SceneHooks() => UnityEngine.SceneManagement.SceneManager.sceneLoaded += new UnityAction<UnityEngine.SceneManagement.Scene, LoadSceneMode>(this.SceneLoaded);
        public void SceneLoaded(UnityEngine.SceneManagement.Scene scene, LoadSceneMode loadSceneMode)
        {
            if (scene.name == "UnitCreator_GamepadUI")
            {
                foreach (GameObject asset in ModAssets.GetAssetBundle("base").LoadAllAssets<GameObject>())
                {
                    if (asset.GetComponent<PropItem>())
                    {
                        // Writes the private field by reflection on the loaded prefab itself, so
                        // any later use of that prefab also has it hidden from the editor.
                        FhpSLib.OtherLibrary.SetField<PropItem>(asset.GetComponent<PropItem>(), "m_showInEditor", false);
                    }
                }
                base.StartCoroutine(LockSecretCells());
                List<GameObject> roots = Enumerable.ToList<GameObject>(scene.GetRootGameObjects());

                // Takes the first root object carrying a UnitEditorManager; the Component-to-bool
                // conversion makes the predicate true only when the component exists.
                UnitEditorManager editor = roots.Find(x => x.GetComponent<UnitEditorManager>()).GetComponent<UnitEditorManager>();
                // UnitBases is an array, so it is copied to a list, extended and written back; for
                // example 10 built-in bases plus 3 custom ones gives an array of 13.
                List<UnitEditorManager.UnitBaseWrapper> unitBases = Enumerable.ToList<UnitEditorManager.UnitBaseWrapper>(editor.UnitBases);
                foreach (Unit unit in ModAssets.CustomBases.bases)
                {
                    // Each custom base gets a blueprint made from the CustomWobbler blueprint,
                    // named with the MoreContent Custom: prefix and the entity name, and then uses
                    // the custom unit as its base.
                    UnitBlueprint blueprint = SLMATool.CreateUnit("MoreContent Custom:" + unit.Entity.Name, (UnitBlueprint)SLMALoader.SDic["blueprints"]["CustomWobbler"], null, null);
                    blueprint.UnitBase = unit.gameObject;
                    unitBases.Add(new UnitEditorManager.UnitBaseWrapper() { BaseDisplayName = unit.Entity.Name, BaseIcon = unit.Entity.SpriteIcon, UnitBaseBlueprint = blueprint, UnitBaseRestriction = CharacterItem.UnitBaseRestrictions.None });
                }
                editor.UnitBases = unitBases.ToArray();
            }
            if (ModAssets.NameFirstSecrets.scences.Contains(scene.name))
            {
                GameObject game = new GameObject("Core");
                foreach (GameObject gameObject in ModAssets.NameFirstSecrets.secrets[scene.name])
                {
                    GameObject obj = UnityEngine.Object.Instantiate(gameObject, game.transform);
                    // Instantiate appends (Clone) to names, which Contains still matches; only
                    // these objects get their materials replaced with those of the named scene
                    // object.
                    if (obj.name.Contains("Unlock3"))
                    {
                        UnityEngine.GameObject gameObject2 = UnityEngine.GameObject.Find("Map/Secrets/Bombcannon/CP_Pirate_Bomb (2)");
                        obj.GetComponentInChildren<MeshRenderer>().materials = gameObject2.GetComponentInChildren<MeshRenderer>().materials;
                    }
                }
            }
        }


        public IEnumerator LockSecretCells()
        {
            // FindObjectsOfTypeAll also returns inactive objects, so this waits until more than
            // one cell exists, whether shown or not.
            yield return new WaitUntil(() => UnityEngine.Resources.FindObjectsOfTypeAll<UnitEditorWeaponCell>().Length > 1);
            // Locks are added only when there is at least one secret unlock to check against.
            if (!(ModAssets.SceneFirstSecrets.unlocks.Count == 0))
            {
                foreach (UnitEditorWeaponCell ut in UnityEngine.Resources.FindObjectsOfTypeAll<UnitEditorWeaponCell>())
                {
                    ut.gameObject.AddComponent<SecretLock>();
                }
            }
        }

        public class SecretLock : MonoBehaviour
        {
            /// <summary>
            /// Static, so every SecretLock shares one list, filled once by the first instance to
            /// start and kept across later scenes.
            /// </summary>
            public static List<string> texts;
            /// <summary>
            /// Runs every frame: a cell whose item unlock key is in the list and not yet unlocked
            /// in the save gets the secret icon, and its button, jiggle animation and cell
            /// component are disabled.
            /// </summary>
            public void Update()
            {
                if (texts.Contains(gameObject.GetComponentInChildren<UnitEditorWeaponCell>().Item.Entity.UnlockKey))
                {
                    if (!ServiceLocator.GetService<ISaveLoaderService>().HasUnlockedSecret(gameObject.GetComponentInChildren<UnitEditorWeaponCell>().Item.Entity.UnlockKey))
                    {

                        //hard code
                        //first we should change the icon
                        gameObject.GetComponentInChildren<UnitEditorWeaponCell>().weaponTypeIcon.sprite = (Sprite)SLMALoader.SDic["sprites"]["Secret_Icon1"];
                        //then we should tell our program it is a secret so the first time you could not just buy it;

                        gameObject.GetComponentInChildren<Button>().enabled = false;
                        gameObject.GetComponentInChildren<ScaleJiggleAnimation>().enabled = false;
                        gameObject.GetComponentInChildren<UnitEditorWeaponCell>().enabled = false;
                    }
                }
            }

            public void Start()
            {
                if (texts == null)
                {
                    texts = new List<string>();
                    foreach (SecretUnlock secretUnlock in ModAssets.SceneFirstSecrets.unlocks)
                    {
                        ModAssets.DevMode.Debug.LogWarning((secretUnlock.gameObject).name);
                        // The unlock objects' names serve as keys, so they must equal the weapons'
                        // UnlockKey strings for a cell to be locked.
                        texts.Add((secretUnlock.gameObject).name);

                    }
                }


            }

        }

    }
    public class Taunt : MonoBehaviour
    {
        public float mul;
        //I know that there would be a better way than this as you just need to fix one number this will give an opportunity to let the ai handle the rest
        public void Start()
        {
            // Counts the Taunt components on the whole unit; every Taunt writes the same result,
            // so start order does not matter.
            int obj = gameObject.GetComponentInParent<Unit>().GetComponentsInChildren<Taunt>().Length;
            // Example: mul 0.5 with 3 Taunts gives 1 + 0.5 × 3 = 2.5.
            gameObject.GetComponentInParent<Unit>().unitBlueprint.targetingPriorityMultiplier = 1 + (mul * obj);
            //hard code 31.12.2023

        }
    }

    public class MoveDamageScaler : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            var meleeList = gameObject.GetComponentsInChildren<MoveCollisionWeapon>();
            // Scales the CollisionWeapon held in each move weapon's newWeapon field; for example
            // damage 40 with a multiplier of 1.5 becomes 60.
            for (int i = 0; i < meleeList.Length; i++)
            {
                ((CollisionWeapon)SLMA.s.GetField<MoveCollisionWeapon>(meleeList[i], "newWeapon")).damage *= gameObject.GetComponentInParent<Unit>().unitBlueprint.damageMultiplier;

            }
        }


    }


}
