/*
 * Checks three library helpers against the engine host: the named asset-bundle pool, the condition
 * setter on conditional events, and logging that writes only while dev mode is on. Bundles are
 * built from in-memory text that gives the bundle name and one sprite named Icon. The dev-log test
 * flips a static switch, so it restores the switch in a finally block before it checks the host
 * log.
 */
using System.IO;
using System.Linq;
using System.Text;
using Landfall.TABS;
using LANTEVEL;
using UnityEngine;
using Xunit;

/// <summary>Jobs 6, 24 and 25: the bundle pool, the condition helper and dev-mode logging.</summary>
public class LibraryTests
{
    /// <summary>
    /// Two bundles built with the same name "pool" are still distinct objects, which lets the pool
    /// test tell them apart by identity.
    /// </summary>
    static AssetBundle Bundle(string name) => AssetBundle.LoadFromStream(new MemoryStream(Encoding.UTF8.GetBytes("AssetBundle " + name + "\nSprite Icon\n")));

    [Fact]
    public void BundlePoolKeepsBundlesByName()
    {
        AssetBundle first = Bundle("pool"), second = Bundle("pool");
        // Neither a null name nor a null bundle is stored. After these two calls, the null key,
        // "pool-null" and the still-unused "pool" all return null.
        ModAssets.AddAssetBundle(null, first);
        ModAssets.AddAssetBundle("pool-null", null);
        Assert.Null(ModAssets.GetAssetBundle("pool-null"));
        Assert.Null(ModAssets.GetAssetBundle(null));
        Assert.Null(ModAssets.GetAssetBundle("pool"));

        ModAssets.AddAssetBundle("pool", first);
        // A second bundle under a taken name does not replace the first. The first stays under
        // "pool", and the second is filed under the name with "-" appended, as the next asserts
        // show.
        ModAssets.AddAssetBundle("pool", second);
        Assert.Same(first, ModAssets.GetAssetBundle("pool"));
        Assert.Same(second, ModAssets.GetAssetBundle("pool-"));
        Assert.Equal("Icon", ModAssets.GetAssetBundle("pool-").LoadAsset<Sprite>("Icon").name);
    }

    [Fact]
    public void ConditionHelperOverwritesEveryConditionOfTheTypeOrAppendsOne()
    {
        var interval = EventCondition.ConditionType.Interval;
        var instance = new ConditionalEventInstance
        {
            conditions = new[]
            {
                new EventCondition { conditionType = interval, value = 1 },
                new EventCondition { conditionType = EventCondition.ConditionType.Distance, value = 7 },
                new EventCondition { conditionType = interval, value = 2 },
            }
        };
        // Both Interval entries (values 1 and 2) are overwritten in place with Meters and 5. The
        // Distance entry at index 1 keeps its 7, and nothing is appended, so the length stays 3.
        instance.SetCondition(interval, EventCondition.ValueType.Meters, 5);
        Assert.Equal(3, instance.conditions.Length);
        Assert.All(instance.conditions.Where(c => c.conditionType == interval), c => Assert.Equal((EventCondition.ValueType.Meters, 5f), (c.valueType, c.value)));
        Assert.Equal(7, instance.conditions[1].value);

        var empty = new ConditionalEventInstance();
        // With no conditions, the first call appends one Interval condition and the second
        // overwrites it, leaving a single entry with value 4.
        empty.SetCondition(interval, EventCondition.ValueType.Seconds, 3);
        empty.SetCondition(interval, EventCondition.ValueType.Seconds, 4);
        Assert.Equal(4, Assert.Single(empty.conditions).value);
    }

    [Fact]
    public void DevLogWritesOnlyInDevMode()
    {
        // Dev_mode is static and shared with other tests, so the finally sets it back to true even
        // if a log call throws.
        try
        {
            ModAssets.Dev_mode = true;
            ModAssets.DevMode.Debug.Log("dev log");
            ModAssets.DevMode.Debug.LogWarning("dev warning");
            ModAssets.DevMode.Debug.LogError("dev error");
            ModAssets.Dev_mode = false;
            ModAssets.DevMode.Debug.Log("quiet log");
            ModAssets.DevMode.Debug.LogWarning("quiet warning");
            ModAssets.DevMode.Debug.LogError("quiet error");
        }
        finally
        {
            ModAssets.Dev_mode = true;
        }
        // Warnings and errors reach the host log with "[Warning] " and "[Error] " prefixes, while
        // plain logs are written bare. Nothing logged while Dev_mode was false appears.
        Assert.Contains("dev log", EngineHost.Log);
        Assert.Contains("[Warning] dev warning", EngineHost.Log);
        Assert.Contains("[Error] dev error", EngineHost.Log);
        Assert.DoesNotContain(EngineHost.Log, l => l.Contains("quiet"));
    }
}
