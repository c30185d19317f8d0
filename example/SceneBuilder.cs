/*
 * Builds the player, the world objects and the prefabs the scripts spawn from the same components
 * the game uses, and returns a builder whose fields point at the main objects. Each GameObject
 * joins Host.scene when it is constructed, so prefabs are taken back out with Host.Prefab. The
 * teleport and transition prefabs are stored in Resources.assets under Prefabs/ paths for
 * Resources.Load. A second Build makes a whole new set and overwrites those entries; the example
 * calls it again after each scene load, since a load removes every object not kept.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene and prefabs in code, as the editor would, with the real components.
/// Missing art is a blank placeholder: clips are named clips with a length, prefabs plain objects.
/// </summary>
public class SceneBuilder
{
    public GameObject player, blade, target, pickup, crate, spinner, sign, box, intro;

    public static SceneBuilder Build()
    {
        SceneBuilder t_scene = new();
        //player
        GameObject t_player = t_scene.player = new GameObject("Player");
        t_player.transform.position = new Vector3(0, 1, 0);
        // The Rigidbody lets the player set off triggers, since the host only reports colliders
        // whose object has one. GlideController also looks the Rigidbody up in Start.
        t_player.AddComponent<Rigidbody>();
        t_player.AddComponent<SphereCollider>();
        GlideController t_glide = t_player.AddComponent<GlideController>();
        t_glide.walkSounds = new[] { new AudioClip("Step1", 0.2f), new AudioClip("Step2", 0.2f) };
        t_glide.soundVolume = 0.5f;
        t_scene.blade = new GameObject("Blade");
        // AddComponent sends Awake at once, before the fields below are set. They are in place by
        // Start, which the first frame sends.
        PaktBlader t_blader = t_player.AddComponent<PaktBlader>();
        t_blader.blade = t_scene.blade;
        t_blader.damageRadius = 0.5f;
        t_blader.paktAnimator = t_player.AddComponent<Animator>();
        t_blader.sliceParticles = t_player.AddComponent<ParticleSystem>();
        t_blader.trailTarget = t_player.AddComponent<TrailRenderer>();
        t_blader.soundSource = t_player.AddComponent<AudioSource>();
        // Clip lengths time the blade's states: a clip plays for its length, so 0.2 s lasts 10
        // frames of 0.02 s.
        t_blader.sawStart = new AudioClip("SawStart", 0.2f);
        t_blader.sawRun = new AudioClip("SawRun", 1);
        t_blader.sawSlice = new AudioClip("SawSlice", 1);
        t_blader.sawStop = new AudioClip("SawStop", 0.2f);
        t_player.AddComponent<PaktoSpawnoBacko>().respawnDepth = -10;
        t_player.AddComponent<PlayWalkSoundEvent>();
        t_player.AddComponent<PlaySoundEvent>().sounds = new[] { new AudioClip("Jump", 0.5f) };
        //world
        t_scene.target = new GameObject("Target");
        t_scene.target.transform.position = new Vector3(0, 1, 2);
        t_scene.target.AddComponent<SphereCollider>();
        t_scene.target.AddComponent<Damageable>();
        GameObject t_pickup = t_scene.pickup = new GameObject("SawPickup");
        // The pickup is 1.6 from the player, beyond its trigger radius of 1 plus the player's 0.5,
        // so the player has to walk to it.
        t_pickup.transform.position = new Vector3(1.6f, 1, 0);
        SphereCollider t_trigger = t_pickup.AddComponent<SphereCollider>();
        t_trigger.isTrigger = true;
        t_trigger.radius = 1;
        SawPickup t_saw = t_pickup.AddComponent<SawPickup>();
        t_saw.obtainCanvas = Host.Prefab(new GameObject("ObtainCanvas"));
        t_saw.obtainEffect = Host.Prefab(new GameObject("ObtainEffect"));
        t_saw.getSound = new AudioClip("GetSaw", 1);
        Saw t_wobble = t_pickup.AddComponent<Saw>();
        t_wobble.wobbleSpeed = 2;
        t_wobble.wobblePower = 10;
        t_wobble.spinSpeed = 3;
        t_scene.crate = new GameObject("Crate");
        // The crate sits inside the trigger and has a Rigidbody, so it touches the pickup from the
        // first frame; the tests expect it not to take the saw.
        t_scene.crate.transform.position = t_pickup.transform.position;
        t_scene.crate.AddComponent<Rigidbody>();
        t_scene.crate.AddComponent<SphereCollider>();
        t_scene.spinner = new GameObject("Spinner");
        t_scene.spinner.AddComponent<RotateObject>().speed = new Vector3(0, 5, 0);
        t_scene.sign = new GameObject("Sign");
        t_scene.sign.transform.position = new Vector3(-8, 1, 0);
        t_scene.box = new GameObject("Box");
        t_scene.sign.AddComponent<TextboxOnDistance>().textBox = t_scene.box.transform;
        //prefabs
        GameObject t_teleport = new GameObject("Effect_Teleport");
        Teleport t_shift = t_teleport.AddComponent<Teleport>();
        // Fade and flash are two Image components on one object. Instantiate maps each reference
        // by its index, so the copy keeps them apart.
        t_shift.fade = t_teleport.AddComponent<Image>();
        t_shift.flash = t_teleport.AddComponent<Image>();
        t_shift.shiftSound = new AudioClip("Shift", 1);
        t_teleport.AddComponent<Animator>();
        Resources.assets["Prefabs/Effect_Teleport"] = Host.Prefab(t_teleport);
        GameObject t_transition = new GameObject("SceneTransition");
        t_transition.AddComponent<Transition>().flash = t_transition.AddComponent<Image>();
        t_transition.AddComponent<Animator>();
        Resources.assets["Prefabs/SceneTransition"] = Host.Prefab(t_transition);
        t_scene.intro = Host.Prefab(new GameObject("Intro"));
        return t_scene;
    }

    public static GameObject Find(string name)
    {
        // Only Host.scene is searched, so prefabs and destroyed objects are not found and an
        // unknown name gives null. Among duplicates, the first one added wins.
        return Host.scene.Find(t_object => t_object.name == name);
    }
}
