/*
 * Holds process-wide static registries that every caller shares. It keeps asset bundles by name,
 * custom base units, secret-unlock prefabs grouped by scene, clothing lookups, and a switch for
 * debug logging. Bundles go in through AddAssetBundle and come out through GetAssetBundle. The two
 * secrets loaders take each GameObject in a bundle that has a SecretUnlock and split its name on
 * '#'. They rename the object to one part and file it under the other part as a scene key.
 */
using System.Collections.Generic;
using Landfall.TABS;
using SLMA.Units;
using UnityEngine;
using ArcadeBalance;
using System.Linq;
using Abilities;
using SLMA;
using GameMode;
using System;
using System.Runtime.CompilerServices;
using Network;
using GameMode.Cheats;
using TMPro;

namespace LANTEVEL
{
    public static class ModAssets
    {
        /// <summary>
        /// Nothing in this class removes entries, so a stored bundle stays reachable for the life
        /// of the process.
        /// </summary>
        public static Dictionary<string,AssetBundle> bundlepools = new Dictionary<string, AssetBundle>();

        /// <summary>
        /// Gates all output of DevMode.Debug; while false, those calls log nothing.
        /// </summary>
        public static bool Dev_mode = true;

        public static AssetBundle GetAssetBundle(string name)
        {
            // Null and unknown names both return null, so callers cannot tell them apart.
            if (name == null)
            {
                return null;
            }
            if (bundlepools.ContainsKey(name))
            {
                return bundlepools[name];
            }

            return null;
        }

        public static void AddAssetBundle(string name,AssetBundle bundle)
        {
            if (name == null||bundle==null)
            {
                return;
            }

            // A duplicate name is stored under name plus '-', e.g. 'units' then 'units-'; a third
            // bundle named 'units' makes Dictionary.Add throw because 'units-' is already taken.
            if (bundlepools.ContainsKey(name))
            {
                bundlepools.Add(name+"-",bundle);
            }
            else
            {
                bundlepools.Add(name,bundle);
            }
        }

        public static class CustomBases
        {
            /// <summary>
            /// Nothing in these classes fills this list; other code reads and writes it.
            /// </summary>
            public static List<Unit> bases = new List<Unit>();
        }

        public static class NameFirstSecrets
        {
            public static List<SecretUnlock> unlocks = new List<SecretUnlock>();

            public static List<string> scences = new List<string>();

            public static Dictionary<string, GameObject[]> secrets = new Dictionary<string, GameObject[]>();

            public static void LoadAssets(AssetBundle bundle)
            {
                DevMode.Debug.Log(bundle.name);
                // Only logged; the loop below finds SecretUnlock prefabs through their GameObjects
                // instead.
                DevMode.Debug.Log(bundle.LoadAllAssets<SecretUnlock>().Length);
                foreach (var s in bundle.LoadAllAssets<GameObject>())
                {
                    if (s.GetComponent<SecretUnlock>())
                    {
                        var s2 = s.GetComponent<SecretUnlock>();
                        unlocks.Add(s2);
                        DevMode.Debug.Log(s2.gameObject.name);
                        // Empty parts are dropped, so 'Knight#Forest' and 'Knight##Forest' both
                        // give ['Knight','Forest']; a name with no second part makes s3[1] throw.
                        var s3 = s2.gameObject.name.Split(new string []{"#"},StringSplitOptions.RemoveEmptyEntries);
                        // Renames the loaded object itself, so later reads of its name see
                        // 'Knight' rather than the full name.
                        s2.gameObject.name = s3[0];
                        if (!scences.Contains(s3[1]))
                        {
                            scences.Add(s3[1]);
                        }

                        if (secrets.ContainsKey(s3[1]))
                        {
                            // Arrays cannot grow, so the entry is replaced by a copied array one
                            // element longer.
                            var list = secrets[s3[1]].ToList();
                            list.Add(s2.gameObject);
                            secrets[s3[1]] = list.ToArray();
                        }
                        else
                        {
                            secrets.Add(s3[1],new GameObject[]{s2.gameObject});
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as NameFirstSecrets but with the parts swapped: the first part of the name is the scene key
        /// and the second becomes the object name.
        /// </summary>
        public static class SceneFirstSecrets
        {
            public static List<SecretUnlock> unlocks = new List<SecretUnlock>();

            public static List<string> scences = new List<string>();

            public static Dictionary<string, GameObject[]> secrets = new Dictionary<string, GameObject[]>();

            public static void LoadAssets(AssetBundle bundle)
            {
                DevMode.Debug.Log(bundle.name);
                DevMode.Debug.Log(bundle.LoadAllAssets<SecretUnlock>().Length);
                foreach (var s in bundle.LoadAllAssets<GameObject>())
                {
                    if (s.GetComponent<SecretUnlock>())
                    {
                        var s2 = s.GetComponent<SecretUnlock>();
                        unlocks.Add(s2);
                        DevMode.Debug.Log(s2.gameObject.name);
                        var s3 = s2.gameObject.name.Split(new string []{"#"},StringSplitOptions.RemoveEmptyEntries);
                        // For 'Forest#Knight' the object is renamed 'Knight' and filed under the
                        // scene key 'Forest'.
                        s2.gameObject.name = s3[1];
                        if (!scences.Contains(s3[0]))
                        {
                            scences.Add(s3[0]);
                        }

                        if (secrets.ContainsKey(s3[0]))
                        {
                            var list = secrets[s3[0]].ToList();
                            list.Add(s2.gameObject);
                            secrets[s3[0]] = list.ToArray();
                        }
                        else
                        {
                            secrets.Add(s3[0],new GameObject[]{s2.gameObject});
                        }
                    }
                }
            }
        }

        public static class Clothes
        {
            public static Dictionary<string,GameObject> clothes = new Dictionary<string, GameObject>();
            public static Dictionary<string, UnitBlueprint> clothesprint = new Dictionary<string, UnitBlueprint>();
        }

        public static class DevMode
        {
            public static class Debug
            {
                /// <summary>
                /// Forwards to Unity's logger only while Dev_mode is true; LogWarning and LogError
                /// follow the same rule.
                /// </summary>
                public static void Log(object con)
                {
                    if (Dev_mode)
                    {
                        UnityEngine.Debug.Log(con);
                    }
                }

                public static void LogWarning(object con)
                {
                    if (Dev_mode)
                    {
                        UnityEngine.Debug.LogWarning(con);
                    }
                }

                public static void LogError(object con)
                {
                    if (Dev_mode)
                    {
                        UnityEngine.Debug.LogError(con);
                    }
                }
            }
        }
    }
}
