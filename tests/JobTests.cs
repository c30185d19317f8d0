/*
 * Drives the example scene only through Input, the host's frames and sent messages, then asserts
 * on positions, states and recorded sounds: first one test per job, then the rules beneath them.
 * Before each test the constructor resets the static state a previous test could leave behind: the
 * pool's lists, the host's scene, input and records, and the static flags. It then builds the
 * scene and runs one frame so every Start has been sent. Parallel runs are off because all tests
 * share that static state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, then the rules they rest on, each on the example's scene from a cleared start.
/// </summary>
public class JobTests
{
    private SceneBuilder m_scene;
    private PaktBlader m_blader;

    public JobTests()
    {
        // Host.Clear does not touch the pool's lists, so they are cleared here; otherwise Spawn
        // could hand out an instance from the previous test's scene.
        ObjectPool.LoadScene("Game");
        Host.Clear();
        PaktBlader.owned = Teleport.active = Transition.active = false;
        m_scene = SceneBuilder.Build();
        m_blader = m_scene.player.GetComponent<PaktBlader>();
        // After this frame each test starts with one frame counted and Time.time at 0.02.
        Host.Frames();
    }

    private static int Count(string name)
    {
        return Host.scene.FindAll(t_object => t_object.name == name).Count;
    }

    #region Jobs
    [Fact]
    public void BladeSpoolsRunsThroughTheTargetAndStops()
    {
        PaktBlader.owned = true;
        Input.buttons[0] = true;
        Host.Frames(3);
        Assert.Equal(("Spooling", m_blader.sawStart, true), (m_blader.state, m_blader.soundSource.clip, m_blader.paktAnimator.GetBool("Blading")));
        // Precision 3 rounds both values to three decimals, so the scale must round to 0.190.
        Assert.Equal(0.19f, m_scene.blade.transform.localScale.x, 3);
        Host.Frames(13);
        Assert.Equal(("Running", m_blader.sawSlice, true), (m_blader.state, m_blader.soundSource.clip, m_blader.sliceParticles.isPlaying));
        Assert.True(m_scene.target.GetComponent<Damageable>().health < 1);
        Assert.Equal(1.6f, Vector3.Distance(m_scene.blade.transform.position, m_scene.player.transform.position), 1);
        Host.Frames(10);
        Assert.Equal((m_blader.sawRun, false), (m_blader.soundSource.clip, m_blader.sliceParticles.isPlaying));
        Input.buttons[0] = false;
        Host.Frames(12);
        Assert.Equal(("Inactive", m_blader.sawStop, false, true), (m_blader.state, m_blader.soundSource.clip, m_blader.paktAnimator.GetBool("Blading"), m_scene.blade.transform.localScale.x < 0.5f));
    }

    [Fact]
    public void OnlyThePlayerTakesTheSaw()
    {
        // The crate has overlapped the trigger since the constructor's frame, yet the saw is still
        // not owned.
        Assert.False(PaktBlader.owned);
        Input.axes["Horizontal"] = 1;
        // The first frame moves nothing because FixedUpdate reads movement before Update sets it.
        // The next two frames move 0.1 each, leaving the player at x 0.2, which is 1.4 from the
        // pickup and inside 1 + 0.5.
        Host.Frames(3);
        Assert.Equal((true, false, "GetSaw"), (PaktBlader.owned, m_scene.pickup.activeSelf, Assert.Single(AudioSource.heard).clip.name));
        Assert.Equal(m_scene.pickup.transform.position, SceneBuilder.Find("ObtainEffect(Clone)").transform.position);
        Assert.Equal(Vector3.zero, SceneBuilder.Find("ObtainCanvas(Clone)").transform.position);
    }

    [Fact]
    public void FallingBelowTheDepthShiftsBackToTheStartOnce()
    {
        m_scene.player.GetComponent<Rigidbody>().velocity = new Vector3(0, -50, 0);
        // At 1 unit a frame the player is at y -19 after these 20 frames, well past -10, yet only
        // one effect may exist.
        Host.Frames(20);
        Assert.Equal(1, Count("Effect_Teleport(Clone)"));
        Assert.Equal(new Vector3(0, 1, 0), SceneBuilder.Find("Effect_Teleport(Clone)").GetComponent<Teleport>().destination);
    }

    [Fact]
    public void TeleportTintsMovesThePlayerAndFreesShift()
    {
        m_scene.player.GetComponent<Rigidbody>().velocity = new Vector3(0, -50, 0);
        Teleport.Shift(new Vector3(5, 1, 5), Color.red);
        // A second Shift before Move must add no effect and keep the red tint, as the count and
        // colours below check.
        Teleport.Shift(Vector3.zero);
        GameObject t_effect = SceneBuilder.Find("Effect_Teleport(Clone)");
        Assert.Equal((Color.red, Color.red, 1), (t_effect.GetComponent<Teleport>().fade.color, t_effect.GetComponent<Teleport>().flash.color, Count(t_effect.name)));
        t_effect.SendMessage("Move");
        Assert.Equal((new Vector3(5, 1, 5), Vector3.zero, Vector3.zero, "Shift"), (m_scene.player.transform.position, m_scene.player.GetComponent<Rigidbody>().velocity, GlideController.current.movement, AudioSource.heard[0].clip.name));
        Teleport.Shift(Vector3.zero);
        t_effect.SendMessage("Dispose");
        Assert.DoesNotContain(t_effect, Host.scene);
        Assert.Equal(1, Count(t_effect.name));
    }

    [Fact]
    public void TransitionHoldsThePlayerLoadsTheSceneAndBringsTheIntro()
    {
        // This creates an effect before the flashes; the names expected after the load show that
        // it and the transition both survive.
        Teleport.Shift(Vector3.zero);
        Transition.Flash("Level2", m_scene.intro, Color.red);
        // The count of 1, the red colour and the loaded Level2 below check that this second Flash
        // changes nothing.
        Transition.Flash("Level3");
        Input.axes["Horizontal"] = 1;
        // Horizontal is held for five frames, yet the player must still be at its start.
        Host.Frames(5);
        GameObject t_transition = SceneBuilder.Find("SceneTransition(Clone)");
        Assert.Equal((new Vector3(0, 1, 0), Color.red, 1), (m_scene.player.transform.position, t_transition.GetComponent<Transition>().flash.color, Count(t_transition.name)));
        t_transition.SendMessage("LoadScene");
        Assert.Equal(new[] { "Effect_Teleport(Clone)", t_transition.name }, Host.scene.ConvertAll(t_object => t_object.name));
        Assert.Equal(("Level2", true), (SceneManager.GetActiveScene().name, t_transition.GetComponent<Animator>().GetBool("Finish")));
        Transition.Flash("Level3");
        t_transition.SendMessage("Dispose");
        Assert.Equal(Vector3.zero, SceneBuilder.Find("Intro(Clone)").transform.position);
        Assert.DoesNotContain(t_transition, Host.scene);
        Assert.Equal(1, Count(t_transition.name));
    }

    [Fact]
    public void TextBoxOpensNearThePlayerAndClosesAway()
    {
        Assert.Equal(new Vector3(-1, 0, 1), m_scene.box.transform.localScale);
        // The player is placed 2 from the sign at (-8, 1, 0). With no input its movement is zero,
        // so it stays where it was put.
        m_scene.player.transform.position = new Vector3(-6, 1, 0);
        Host.Frames(40);
        Assert.Equal(1, m_scene.box.transform.localScale.y, 1);
        // From the origin the sign is about 8.06 away.
        m_scene.player.transform.position = Vector3.zero;
        Host.Frames(40);
        Assert.Equal(0, m_scene.box.transform.localScale.y, 2);
    }

    [Fact]
    public void PlaySoundPlaysTheSoundAtItsIndexAndThrowsOutside()
    {
        m_scene.player.SendMessage("PlaySound", 0);
        Assert.Equal(("Jump", 1f), (AudioSource.heard[0].clip.name, AudioSource.heard[0].volume));
        // Reflection would normally wrap the thrown exception in TargetInvocationException. The
        // stub's Call passes DoNotWrapExceptions, so the array's own exception reaches the test.
        Assert.Throws<System.IndexOutOfRangeException>(() => m_scene.player.SendMessage("PlaySound", 1));
    }

    [Fact]
    public void StepSoundPlaysAWalkSoundAtThePlayersVolume()
    {
        m_scene.player.SendMessage("StepSound");
        Assert.Contains(AudioSource.heard[0].clip, GlideController.current.walkSounds);
        Assert.Equal(0.5f, AudioSource.heard[0].volume);
    }

    [Fact]
    public void SpinnerTurnsEachFrame()
    {
        // Together with the constructor's frame this makes two frames, so 10° about y means 5° a
        // frame.
        Host.Frames();
        Assert.Equal(new Vector3(0, 10, 0), m_scene.spinner.transform.rotation.eulerAngles);
    }

    [Fact]
    public void SawWobblesAndSpins()
    {
        Host.Frames();
        Vector3 t_saw = m_scene.pickup.transform.rotation.eulerAngles;
        Assert.InRange(t_saw.x, 9.9f, 10);
        Assert.InRange(t_saw.y, 5.9f, 6.2f);
        Assert.InRange(t_saw.z, 0.1f, 1);
    }

    [Fact]
    public void GizmosDrawTheBladeTheDepthAndTheRange()
    {
        m_scene.player.SendMessage("OnDrawGizmos");
        m_scene.sign.SendMessage("OnDrawGizmos");
        // Assert.Equal compares the arrays in order: the player's shapes come first, in the order
        // of its components, then the sign's. The yellow radius is damageRadius 0.5, and the red
        // cube sits at respawnDepth -10.
        Assert.Equal(new[]
        {
            ("sphere", Color.yellow, m_scene.blade.transform.position, Vector3.one * 0.5f),
            ("cube", Color.red, new Vector3(0, -10, 0), new Vector3(30, 0.4f, 30)),
            ("sphere", Color.green, m_scene.sign.transform.position, Vector3.one * 5)
        }, Gizmos.drawn);
    }
    #endregion

    #region Rules
    [Fact]
    public void BladeWaitsForOwnershipAndForEachClipToPlayOut()
    {
        Input.buttons[0] = true;
        Host.Frames(5);
        Assert.Equal(("Inactive", 0f), (m_blader.state, m_scene.blade.transform.localScale.x));
        PaktBlader.owned = true;
        // sawStart lasts 0.2 s, which is 10 frames, so the blade is still spooling after 9 frames
        // and has moved on 3 frames later.
        Host.Frames(9);
        Assert.Equal("Spooling", m_blader.state);
        Host.Frames(3);
        Assert.Equal("Running", m_blader.state);
        Input.buttons[0] = false;
        Host.Frames(2);
        Input.buttons[0] = true;
        Host.Frames();
        Assert.Equal(("Spooling", m_blader.sawStart), (m_blader.state, m_blader.soundSource.clip));
        Input.buttons[0] = false;
        // Nine frames after the release the blade must be Stopping; sawStop runs for 10 frames.
        Host.Frames(9);
        Assert.Equal("Stopping", m_blader.state);
    }

    [Fact]
    public void SpawnReusesAnInactiveInstanceUntilASceneLoad()
    {
        GameObject t_first = ObjectPool.Spawn(m_scene.intro, Vector3.zero, Quaternion.identity);
        t_first.SetActive(false);
        // Spawn moves and reactivates the inactive instance instead of making a new one.
        Assert.Same(t_first, ObjectPool.Spawn(m_scene.intro, Vector3.one, Quaternion.identity));
        Assert.Equal((true, Vector3.one), (t_first.activeSelf, t_first.transform.position));
        t_first.SetActive(false);
        ObjectPool.LoadScene("Level2");
        // LoadScene cleared the pool's lists, so this Spawn instantiates a new object even though
        // t_first is inactive.
        Assert.NotSame(t_first, ObjectPool.Spawn(m_scene.intro, Vector3.one, Quaternion.identity));
    }

    [Fact]
    public void DamageableIsDestroyedWhenItsHealthReachesZero()
    {
        Damageable t_target = m_scene.target.GetComponent<Damageable>();
        t_target.OnDamage(0.5f);
        Assert.Contains(m_scene.target, Host.scene);
        // Health goes from 1 to 0.5 to 0, and 0 meets the ≤ 0 check. The stub's Destroy then
        // removes the object from the scene at once.
        t_target.OnDamage(0.5f);
        Assert.DoesNotContain(m_scene.target, Host.scene);
    }
    #endregion
}
