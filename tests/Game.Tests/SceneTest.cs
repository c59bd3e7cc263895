using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh with the race scene that the example builds.
/// </summary>
public abstract class SceneTest
{
    protected readonly RaceScene Scene;

    protected SceneTest()
    {
        Host.Reset();
        Scene = RaceScene.Build();
    }

    protected PlayerData PlayerData
    {
        get { return Scene.Service<CommonDataLoader>().PlayerData; }
    }

    protected void Raise(IEvent gameEvent)
    {
        Scene.Service<EventSystemCommon>().AddEvent(gameEvent);
    }
}
