/*
 * Checks the arctic wolf's key-driven animator flags and the camera's facing, each in a fresh
 * Gameplay scene.
 */
using UnityEngine;
using Xunit;

public class WolfAndCameraTests
{
    [Fact]
    public void LocomotionKeysLeaveTheLaterBlocksFlagOn()
    {
        Play.Scene();
        Animator wolf = Play.Get<Animator>("ArcticWolf");
        Play.Hold("W", 0.1f);
        // W alone sets walk. With W+A only walkleft stays true, so the later key's block clears
        // walk.
        Assert.Equal(new[] { "walk" }, wolf.trueBools);
        Play.Hold("W+A", 0.1f);
        Assert.Equal(new[] { "walkleft" }, wolf.trueBools);
    }

    [Fact]
    public void TimedActionsFallBackAfterTheirWait()
    {
        Play.Scene();
        Animator wolf = Play.Get<Animator>("ArcticWolf");
        Play.Hold("P", 0.02f);
        Assert.True(wolf.GetBool("attack"));
        // Attack gives way to growl between 1.38 and 1.4 s. Lay becomes idlelay by 1.3 s, and jump
        // becomes run by 1.1 s.
        Host.Run(1.38f);
        Assert.False(wolf.GetBool("growl"));
        Host.Run(0.02f);
        Assert.True(wolf.GetBool("growl"));
        Assert.False(wolf.GetBool("attack"));

        Play.Hold("Alpha2", 0.02f);
        Assert.True(wolf.GetBool("lay"));
        Host.Run(1.3f);
        Assert.True(wolf.GetBool("idlelay"));
        Assert.False(wolf.GetBool("lay"));

        Play.Hold("Keypad7", 0.02f);
        Assert.True(wolf.GetBool("jump"));
        Host.Run(1.1f);
        Assert.True(wolf.GetBool("run"));
        Assert.False(wolf.GetBool("jump"));
    }

    [Fact]
    public void CameraKeepsFacingTheMovingCheetah()
    {
        Play.Scene();
        Transform camera = GameObject.Find("MainCamera").transform;
        Assert.Equal(Vector3.forward, camera.forward);
        // A frame after the cheetah moves, the camera faces +x, and the facing has unit length.
        GameObject.Find("Cheetah").transform.position = new Vector3(10, 0, -6);
        Host.Frame();
        Assert.Equal(new Vector3(1, 0, 0), camera.forward);
    }
}
