// The start: does the engine's part for the scene that SceneBuilder makes, plays each job in turn
// with input of its own, and prints what the objects show.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using static System.Console;

SceneBuilder t_scene = SceneBuilder.Build();
GameObject t_player = t_scene.player;
// One frame sends Start to every behaviour before any FixedUpdate or Update, so each component
// sees the fields SceneBuilder set.
Host.Frames();

//saw pickup
WriteLine($"a crate rests in the pickup: owned {PaktBlader.owned}, pickup active {t_scene.pickup.activeSelf}");
Input.axes["Horizontal"] = 1;
Host.Frames(3);
// The first of the next frames still applies the old movement, since FixedUpdate runs before
// Update reads the new axis.
Input.axes["Horizontal"] = 0;
Host.Frames(2);
// Only Instantiate copies get names ending in "(Clone)", so this lists the objects made since the
// scene was built.
WriteLine($"the player walks into it: owned {PaktBlader.owned}, pickup active {t_scene.pickup.activeSelf}, made {string.Join(", ", Host.scene.Select(t_object => t_object.name).Where(t_name => t_name.EndsWith(")")))}, heard {Heard()}");

//orbiting blade
PaktBlader t_blader = t_player.GetComponent<PaktBlader>();
// A positive count holds the left button for that many frames and a negative one releases it for
// its absolute value. States therefore print after 3, 12 and 16 held frames, then after 1 and 11
// released ones.
foreach(int t_frames in new[] { 3, 9, 4, -1, -10 })
{
    Input.buttons[0] = t_frames > 0;
    Host.Frames(System.Math.Abs(t_frames));
    WriteLine($"{(Input.buttons[0] ? "held" : "released")}: {t_blader.state}, blade scale {t_scene.blade.transform.localScale.x:F2}, orbit radius {Vector3.Distance(t_scene.blade.transform.position, t_player.transform.position):F2}, target health {t_scene.target.GetComponent<Damageable>().health:F1}, clip {t_blader.soundSource.clip.name}");
}

//fall respawn, teleport
t_player.GetComponent<Rigidbody>().velocity = new Vector3(0, -50, 0);
// Each frame moves the body 50 × 0.02 = 1 down, and GlideController keeps the y velocity. From y 1
// the player reaches the depth of -10 after 11 frames.
Host.Frames(15);
GameObject t_effect = SceneBuilder.Find("Effect_Teleport(Clone)");
int t_effects = Host.scene.Count(t_object => t_object.name == t_effect.name);
t_effect.SendMessage("Move");
t_effect.SendMessage("Dispose");
WriteLine($"the player falls: effects made {t_effects}, after Move at {t_player.transform.position} with velocity {t_player.GetComponent<Rigidbody>().velocity}, heard {Heard()}");
Teleport.Shift(new Vector3(5, 1, 5), Color.red);
t_effect = SceneBuilder.Find("Effect_Teleport(Clone)");
t_effect.SendMessage("Move");
WriteLine($"Shift with a colour: fade red {t_effect.GetComponent<Teleport>().fade.color.Equals(Color.red)}, player at {t_player.transform.position}, heard {Heard()}");

//scene transition
System.Action[] t_flashes = { () => Transition.Flash("Level1"), () => Transition.Flash("Level2", t_scene.intro), () => Transition.Flash("Level3", t_scene.intro, Color.red) };
foreach(System.Action t_flash in t_flashes)
{
    t_flash();
    Input.axes["Horizontal"] = 1;
    Host.Frames(5);
    GameObject t_transition = SceneBuilder.Find("SceneTransition(Clone)");
    string t_held = $"player at {t_player.transform.position} with movement {t_player.GetComponent<GlideController>().movement}";
    t_transition.SendMessage("LoadScene");
    Input.axes["Horizontal"] = 0;
    // The names are taken before Build adds the new level's objects, so they show only what
    // survived the load.
    string t_kept = string.Join(" ", Host.scene.Select(t_object => t_object.name));
    t_scene = SceneBuilder.Build();
    t_player = t_scene.player;
    t_transition.SendMessage("Dispose");
    WriteLine($"Flash: {t_held}, loaded {SceneManager.GetActiveScene().name} keeping {t_kept}, intro came {SceneBuilder.Find("Intro(Clone)") != null}, flash red {t_transition.GetComponent<Transition>().flash.color.Equals(Color.red)}");
}

//text box on distance
foreach(int t_axis in new[] { 0, -1, 1 })
{
    Input.axes["Horizontal"] = t_axis;
    Host.Frames(50);
    WriteLine($"sign, player at {t_player.transform.position}: box scale {t_scene.box.transform.localScale}");
}

//sound by index, footstep sound
t_player.SendMessage("PlaySound", 0);
t_player.SendMessage("StepSound");
WriteLine($"PlaySound(0), StepSound: heard {Heard()}");

//spinner, wobbling saw
WriteLine($"spinner, saw: rotations {t_scene.spinner.transform.rotation.eulerAngles} {t_scene.pickup.transform.rotation.eulerAngles}");

//editor gizmos
Host.scene.ForEach(t_object => t_object.SendMessage("OnDrawGizmos"));
WriteLine("gizmos: " + string.Join(", ", Gizmos.drawn.Select(t_shape => $"{t_shape.shape} ({t_shape.color.r}, {t_shape.color.g}, {t_shape.color.b}) at {t_shape.centre} size {t_shape.size}")));

// The record is cleared after it is read, so each print shows only the sounds heard since the
// previous one.
string Heard()
{
    string t_heard = string.Join(", ", AudioSource.heard.Select(t_sound => $"{t_sound.clip.name} at {t_sound.volume}"));
    AudioSource.heard.Clear();
    return t_heard;
}
