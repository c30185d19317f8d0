/*
 * Runs scene changes through a spawned SceneTransition prefab. The static Flash overloads create
 * one, pass it the scene name, an optional object to spawn later and an optional flash tint, then
 * set the static active flag. While that flag is set, further requests are dropped and Update
 * zeroes the current GlideController's movement each frame. On the instance, LoadScene loads
 * through ObjectPool, fires the Animator's Finish trigger and clears active, and Dispose spawns
 * introObject if given and destroys the transition; both are called from outside this file.
 */
using UnityEngine;
using UnityEngine.UI;

public class Transition : MonoBehaviour
{
    #region General
    public string scene;
    public GameObject introObject;
    public Image flash;
    #endregion

    #region State
    public static bool active;
    #endregion

    #region Built-In Methods
    private void Start()
    {
        // Survives the scene load it starts, so the Finish trigger and Dispose can still act
        // afterward.
        DontDestroyOnLoad(gameObject);
    }
    private void Update()
    {
        if(active)
        {
            // Holds the GlideController still from Flash until LoadScene clears active.
            GlideController.current.movement = Vector3.zero;
        }
    }
    #endregion

    #region Custom Methods
    public static void Flash(string scene)
    {
        if(!active)
        {
            Instantiate(Resources.Load<GameObject>("Prefabs/SceneTransition"), Vector3.zero, Quaternion.identity).GetComponent<Transition>().scene = scene;
            active = true;
        }
    }

    public static void Flash(string scene, GameObject introObject)
    {
        if(!active)
        {
            GameObject t_new = Instantiate(Resources.Load<GameObject>("Prefabs/SceneTransition"), Vector3.zero, Quaternion.identity);
            t_new.GetComponent<Transition>().introObject = introObject;
            t_new.GetComponent<Transition>().scene = scene;
            active = true;
        }
    }

    public static void Flash(string scene, GameObject introObject, Color color)
    {
        if(!active)
        {
            GameObject t_new = Instantiate(Resources.Load<GameObject>("Prefabs/SceneTransition"), Vector3.zero, Quaternion.identity);
            t_new.GetComponent<Transition>().introObject = introObject;
            t_new.GetComponent<Transition>().scene = scene;
            t_new.GetComponent<Transition>().flash.color = color;
            active = true;
        }
    }

    public void LoadScene()
    {
        ObjectPool.LoadScene(scene);
        GetComponent<Animator>().SetTrigger("Finish");
        // Cleared as soon as the load is requested, so Update stops zeroing movement from then on.
        active = false;
    }

    public void Dispose()
    {
        if(introObject != null)
        {
            // Cloned at the world origin only when an intro object was passed to Flash.
            Instantiate(introObject, Vector3.zero, Quaternion.identity);
        }
        Destroy(gameObject);
    }
    #endregion
}
