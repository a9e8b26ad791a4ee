using System;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineTests
{
    static GameObject Fresh<T>(string name, float x = 0) where T : MonoBehaviour, new()
    {
        // Loading a scene whose builder adds nothing clears the objects, pending invokes and
        // destroys left by the previous test.
        Engine.Scenes = new Action[] { () => { } };
        Engine.Load(0);
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, 0);
        o.AddComponent<T>();
        return o;
    }

    static void Steps(int n) { for (int i = 0; i < n; i++) Engine.Step(); }

    [Fact]
    public void TargetDriftsLeftAndTwoHitsRemoveIt()
    {
        var o = Fresh<Target>("target");
        // Fifty frames of 0.02 s make one second.
        Steps(50);
        Assert.Equal(-1f, o.transform.position.x, 3);
        o.GetComponent<Target>().TakeDamage(1);
        o.GetComponent<Target>().TakeDamage(1);
        Assert.NotNull(GameObject.Find("target"));
        // A removal asked for outside a frame is due at once but is carried out by the next Step.
        Steps(1);
        Assert.Null(GameObject.Find("target"));
    }

    [Fact]
    public void MoveTrailMovesRightAndIsGoneAfterASecond()
    {
        var o = Fresh<MoveTrail>("trail");
        Steps(1);
        Assert.Equal(4.6f, o.transform.position.x, 3);
        Steps(49);
        Assert.NotNull(GameObject.Find("trail"));
        Steps(1);
        Assert.Null(GameObject.Find("trail"));
    }

    [Fact]
    public void Enemy2ReachesItsWaypointWaitsFiveSecondsAndMovesOn()
    {
        var o = Fresh<enemy2>("enemy", 100);
        Vector3 last;
        // Steps until the enemy stands still, which is when it has reached its waypoint.
        do { last = o.transform.position; Steps(1); } while (o.transform.position != last);
        Steps(249);
        Assert.Equal(last, o.transform.position);
        for (int i = 0; i < 1500 && o.transform.position == last; i++) Steps(1);
        Assert.NotEqual(last, o.transform.position);
    }
}
