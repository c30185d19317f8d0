// The start: does the engine's part for the scene that SceneBuilder makes, plays each job in turn
// with input of its own, and prints what the objects show.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

SceneBuilder t_scene = SceneBuilder.Build();
GameObject t_player = t_scene.player;
Host.Frame();

//J2 saw pickup
GameObject t_crate = new GameObject("Crate");
t_crate.transform.position = t_scene.pickup.transform.position;
t_crate.AddComponent<Rigidbody>();
t_crate.AddComponent<SphereCollider>();
Host.Frame();
Object.Destroy(t_crate);
Print("J2 a crate touches the pickup", $"owned {PaktBlader.owned}, pickup active {t_scene.pickup.activeSelf}");
Input.axes["Horizontal"] = 1;
Host.Frames(3);
Input.axes["Horizontal"] = 0;
Host.Frames(2);
Print("J2 the player walks into it", $"owned {PaktBlader.owned}, pickup active {t_scene.pickup.activeSelf}, made {string.Join(", ", Host.scene.Where(t_object => t_object.name.EndsWith("(Clone)")).Select(t_object => t_object.name))}, heard {Heard()}");

//J1 orbiting blade
PaktBlader t_blader = t_player.GetComponent<PaktBlader>();
Input.buttons[0] = true;
Host.Frames(3);
PrintBlade("J1 pressed");
Host.Frames(9);
PrintBlade("J1 held");
Host.Frames(4);
PrintBlade("J1 held into the target");
Input.buttons[0] = false;
Host.Frame();
PrintBlade("J1 released");
Host.Frames(10);
PrintBlade("J1 released");
Print("J1 sounds", Heard());

//J3 fall respawn, J4 teleport
t_player.GetComponent<Rigidbody>().velocity = new Vector3(0, -50, 0);
Host.Frames(15);
int t_effects = Host.scene.Count(t_object => t_object.name == "Effect_Teleport(Clone)");
Fire("Effect_Teleport(Clone)", "Move", "Dispose");
Print("J3 the player falls", $"effects made {t_effects}, after Move at {t_player.transform.position} with velocity {t_player.GetComponent<Rigidbody>().velocity}, heard {Heard()}");
Teleport.Shift(new Vector3(5, 1, 5), Color.red);
Teleport t_teleport = SceneBuilder.Find("Effect_Teleport(Clone)").GetComponent<Teleport>();
Fire("Effect_Teleport(Clone)", "Move", "Dispose");
Print("J4 Shift with a colour", $"fade and flash red {t_teleport.fade.color.Equals(Color.red)} {t_teleport.flash.color.Equals(Color.red)}, player at {t_player.transform.position}, heard {Heard()}");

//J5 scene transition
System.Action[] t_flashes = { () => Transition.Flash("Level1"), () => Transition.Flash("Level2", t_scene.intro), () => Transition.Flash("Level3", t_scene.intro, Color.red) };
foreach(System.Action t_flash in t_flashes)
{
    t_flash();
    Input.axes["Horizontal"] = 1;
    Vector3 t_start = t_player.transform.position;
    Host.Frames(5);
    GameObject t_transition = SceneBuilder.Find("SceneTransition(Clone)");
    string t_held = $"player moved {Vector3.Distance(t_start, t_player.transform.position):F2}, movement {t_player.GetComponent<GlideController>().movement}";
    t_transition.SendMessage("LoadScene");
    Input.axes["Horizontal"] = 0;
    bool t_kept = Host.scene.Contains(t_transition) && !Host.scene.Contains(t_player);
    t_scene = SceneBuilder.Build();
    t_player = t_scene.player;
    t_transition.SendMessage("Dispose");
    Print("J5 Flash", $"{t_held}, loaded {SceneManager.GetActiveScene().name}, only the transition kept {t_kept}, intro came {SceneBuilder.Find("Intro(Clone)") != null}, flash red {t_transition.GetComponent<Image>().color.Equals(Color.red)}");
}

//J6 text box on distance
Host.Frame();
Print("J6 the sign far off", $"box scale {t_scene.box.transform.localScale}");
Input.axes["Horizontal"] = -1;
Host.Frames(50);
Print("J6 the player nears", $"box scale {t_scene.box.transform.localScale}");
Input.axes["Horizontal"] = 1;
Host.Frames(50);
Input.axes["Horizontal"] = 0;
Print("J6 the player leaves", $"box scale {t_scene.box.transform.localScale}");

//J7 sound by index, J8 footstep sound
t_player.SendMessage("PlaySound", 0);
Print("J7 PlaySound(0)", $"heard {Heard()}");
t_player.SendMessage("StepSound");
Print("J8 StepSound", $"heard {Heard()}");

//J9 spinner, J10 wobbling saw
Host.Frames(10);
Print("J9 the spinner", $"rotation {t_scene.spinner.transform.rotation.eulerAngles}");
Print("J10 the saw", $"rotation {t_scene.pickup.transform.rotation.eulerAngles}");

//J11 editor gizmos
foreach(GameObject t_object in Host.scene.ToArray())
{
    t_object.SendMessage("OnDrawGizmos");
}
Print("J11 gizmos", string.Join(", ", Gizmos.drawn.Select(t_shape => $"{t_shape.shape} ({t_shape.color.r}, {t_shape.color.g}, {t_shape.color.b}) at {t_shape.centre} size {t_shape.size}")));

void Print(string job, string what)
{
    System.Console.WriteLine($"{job}: {what}");
}

void PrintBlade(string job)
{
    Print(job, $"{t_blader.state}, Blading {t_player.GetComponent<Animator>().GetBool("Blading")}, blade scale {t_scene.blade.transform.localScale.x:F2}, orbit radius {Vector3.Distance(t_scene.blade.transform.position, t_player.transform.position):F2}, target health {t_scene.target.GetComponent<Damageable>().health:F1}, playing {t_blader.soundSource.clip.name}, slicing {t_blader.sliceParticles.isPlaying}");
}

void Fire(string name, params string[] events)
{
    GameObject t_object = SceneBuilder.Find(name);
    foreach(string t_event in events)
    {
        t_object.SendMessage(t_event);
    }
}

string Heard()
{
    string t_heard = string.Join(", ", AudioSource.heard.Select(t_sound => $"{t_sound.clip.name} at {t_sound.volume}"));
    AudioSource.heard.Clear();
    return t_heard;
}
