/*
 * Builds a two-level lookup from loaded Unity objects. The outer keys are "weapons", "clothes",
 * "moves", "projectiles" and "bases", and each inner dictionary maps a cleaned object name to its
 * GameObject. Init scans Resources.FindObjectsOfTypeAll once per component type and strips known
 * "_VB" folder suffixes from each name. It then appends "-" until the name is unique within its
 * category. Because the categories are added with Dictionary.Add, a second Init call throws
 * ArgumentException.
 */
namespace LANTEVEL
{
    public class AssetIndex : UnityEngine.MonoBehaviour

    {
        /// <summary>
        /// Empty until Init runs. The values are GameObjects stored as object, so callers must cast
        /// them.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>> keys = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>();
        public void Init()
        {
            
              System.Collections.Generic.Dictionary<string, object> weaponDictionary = new System.Collections.Generic.Dictionary<string, object>();

foreach (Landfall.TABS.WeaponItem weaponItem in UnityEngine.Resources.FindObjectsOfTypeAll<Landfall.TABS.WeaponItem>())
{
    string key = weaponItem.gameObject.name;

    // Replace removes every occurrence of the suffix, not just one at the end.
    if (key.Contains("_1 Weapons_VB"))
    {
        key = key.Replace("_1 Weapons_VB", "");
    }

    // Clashing names are kept, not dropped. Three weapons named "Sword" become "Sword", "Sword-"
    // and "Sword--", in scan order.
    while (weaponDictionary.ContainsKey(key))
    {
        key += "-";
    }

    weaponDictionary.Add(key, weaponItem.gameObject);
}
System.Collections.Generic.Dictionary<string, object> clothesDictionary = new System.Collections.Generic.Dictionary<string, object>();

foreach (Landfall.TABS.PropItem propItem in UnityEngine.Resources.FindObjectsOfTypeAll<Landfall.TABS.PropItem>())
{
    string key = propItem.gameObject.name;

    // The chained conditional strips at most one of "CP_" or the weapons suffix, with "CP_"
    // checked first. The unit-bases suffix is then stripped separately, so "CP_Hat_0 UnitBases_VB"
    // becomes "Hat".
    key = key.Contains("CP_") ? key.Replace("CP_", "") : key.Contains("_1 Weapons_VB") ? key.Replace("_1 Weapons_VB", "") : key;

    if (key.Contains("_0 UnitBases_VB"))
    {
        key = key.Replace("_0 UnitBases_VB", "");
    }

    while (clothesDictionary.ContainsKey(key))
    {
        key += "-";
    }

    clothesDictionary.Add(key, propItem.gameObject);
}
System.Collections.Generic.Dictionary<string, object> specialDictionary = new System.Collections.Generic.Dictionary<string, object>();

foreach (Landfall.TABS.UnitEditor.SpecialAbility specialAbility in UnityEngine.Resources.FindObjectsOfTypeAll<Landfall.TABS.UnitEditor.SpecialAbility>())
{
    string key = specialAbility.gameObject.name;

    // Each of these two lines removes at most one suffix of its pair. A name holding both "_1
    // Prefabs_VB" and "_1 Weapons_VB" keeps the weapons suffix.
    key = key.Contains("_1 Prefabs_VB") ? key.Replace("_1 Prefabs_VB", "") : key.Contains("_1 Weapons_VB") ? key.Replace("_1 Weapons_VB", "") : key;
    key = key.Contains("_4 Moves_VB") ? key.Replace("_4 Moves_VB", "") : key.Contains("_0 UnitBases_VB") ? key.Replace("_0 UnitBases_VB", "") : key;

    while (specialDictionary.ContainsKey(key))
    {
        key += "-";
    }

    specialDictionary.Add(key, specialAbility.gameObject);
}
// These three categories are stored before projectiles are scanned, so a repeated Init fails here.
keys.Add("weapons", weaponDictionary);
keys.Add("clothes", clothesDictionary);
keys.Add("moves", specialDictionary);
System.Collections.Generic.Dictionary<string, object> projectileDictionary = new System.Collections.Generic.Dictionary<string, object>();

foreach (Landfall.TABS.ProjectileEntity projectileEntity in UnityEngine.Resources.FindObjectsOfTypeAll <Landfall.TABS.ProjectileEntity>())
{
    string key = projectileEntity.gameObject.name;

    // The prefabs suffix takes priority over the projectiles suffix. The effects suffix is then
    // removed on its own.
    key = key.Contains("_1 Prefabs_VB") ? key.Replace("_1 Prefabs_VB", "") : key.Contains("_2 Projectiles_VB") ? key.Replace("_2 Projectiles_VB", "") : key;

    if (key.Contains("_3 Effects_VB"))
    {
        key = key.Replace("_3 Effects_VB", "");
    }

    while (projectileDictionary.ContainsKey(key))
    {
        key += "-";
    }

    projectileDictionary.Add(key, projectileEntity.gameObject);
}
keys.Add("projectiles", projectileDictionary);
System.Collections.Generic.Dictionary<string, object> baseDictionary = new System.Collections.Generic.Dictionary<string, object>();

foreach (Landfall.TABS.Unit unit in UnityEngine.Resources.FindObjectsOfTypeAll<Landfall.TABS.Unit>())
{
    string key = unit.gameObject.name;

    // Unit names only have the prefabs or unit-bases suffix removed, with prefabs checked first.
    key = key.Contains("_1 Prefabs_VB") ? key.Replace("_1 Prefabs_VB", "") : key.Contains("_0 UnitBases_VB") ? key.Replace("_0 UnitBases_VB", "") : key;

    while (baseDictionary.ContainsKey(key))
    {
        key += "-";
    }

    baseDictionary.Add(key, unit.gameObject);
}
keys.Add("bases", baseDictionary);
        }
    }
}
