/*
 * Waits in a coroutine until a ServiceLocator object and the save-loader service both exist, then
 * creates the loader instance, hands the Landfall content database to BoomMod and applies every
 * Harmony patch in this assembly, logging when done.
 */
using System.Collections;
using System.Collections.Generic;

using BepInEx;
using static FhpSLib.OtherLibrary;
using HarmonyLib;
using Landfall.TABS;
using Landfall.TABS.AI;
using Landfall.TABS.AI.Components;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Sandbox;
using BepInEx.Configuration;
using FhpSLib;
using FhpSLib.ObjectsLibrary;
using FhpSLib.PoolingLib;
using Landfall.TABS.UnitEditor;
using System.Security.Policy;

using static LANTEVEL.ModAssets;
using Landfall.TABS.GameState;
using DM;

namespace LANTEVEL
{
    [BepInPlugin("Boom", "exmod.cc.boom", "0.0.1")]
    internal class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// The coroutine is started by its method name, so renaming call without updating this
        /// string stops the loading sequence from running.
        /// </summary>
        private void Awake() => StartCoroutine("call");
        private IEnumerator call()
        {
            UnityEngine.Debug.Log("here");
            yield return new WaitUntil(() => FindObjectOfType<ServiceLocator>() != null);
            // Checked only after the first wait succeeds; WaitUntil re-evaluates its condition
            // once per frame until it returns true.
            yield return new WaitUntil(() => ServiceLocator.GetService<ISaveLoaderService>() != null);
            SLMALoader.GetInstance();
            BoomMod.Load(DM.ContentDatabase.Instance().LandfallContentDatabase);
            // Patches are applied only after the content database has been handed to BoomMod.
            new Harmony(BoomMod.modname).PatchAll();
            UnityEngine.Debug.Log("Loaded " + BoomMod.modname + " Successfully");
            UnityEngine.Debug.Log(BoomMod.modname + "is made by ExampleStudio");
            UnityEngine.Debug.Log(BoomMod.modder + "wished you a pleasant trip");
        }
    }
}
