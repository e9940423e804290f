using System;
using UnityEngine;
using Xunit;

// The stand-in's scene is global, so tests run one at a time, each on a cleared scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Clear();
    }

    // Steps frames until done holds, at most the given seconds.
    protected static void Until(Func<bool> done, float seconds = 10)
    {
        for (float end = Time.time + seconds; !done() && Time.time < end;)
            Host.Step(Scene.Frame);
        Assert.True(done());
    }

    protected static string Clip(Component enemy)
    {
        return enemy.GetComponent<Animation>().playing;
    }

    protected static bool Near(Vector3 a, Vector3 b)
    {
        return Vector3.Distance(a, b) < 0.1f;
    }
}
