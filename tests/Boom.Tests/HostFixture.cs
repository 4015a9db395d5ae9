using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One host for every test: the game is built and the plug-in loaded once, as the start does.</summary>
public class HostFixture
{
    /// <summary>The log before the services existed, and after.</summary>
    public readonly List<string> LogBeforeServices, LogAfterLoad;

    public HostFixture()
    {
        Host.Start();
        EngineHost.Run(1f);
        LogBeforeServices = EngineHost.Log.ToList();
        Host.AddServices();
        LogAfterLoad = EngineHost.Log.ToList();
    }
}

[CollectionDefinition("host")]
public class HostCollection : ICollectionFixture<HostFixture> { }
