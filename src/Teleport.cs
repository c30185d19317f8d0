/*
 * Runs a teleport as a spawned effect object. Static Shift loads the Effect_Teleport prefab, hands
 * it the destination and an optional tint, and raises the static active flag so overlapping
 * requests are dropped. On the spawned instance, Move relocates the current GlideController and
 * clears active, and Dispose destroys the effect; both are called from outside this file.
 */
using UnityEngine;
using UnityEngine.UI;

public class Teleport : MonoBehaviour
{
    #region General
    public Vector3 destination;
    public Image fade, flash;
    public AudioClip shiftSound;
    #endregion

    #region State
    public static bool active;
    #endregion

    #region Built-In Methods
    private void Start()
    {
        // Kept across scene loads so an effect in progress is not cut off.
        DontDestroyOnLoad(gameObject);
    }
    #endregion

    #region Custom Methods
    public static void Shift(Vector3 destination)
    {
        if(!active)
        {
            Instantiate(Resources.Load<GameObject>("Prefabs/Effect_Teleport"), Vector3.zero, Quaternion.identity).GetComponent<Teleport>().destination = destination;
            active = true;
        }
    }

    public static void Shift(Vector3 destination, Color color)
    {
        if(!active)
        {
            GameObject t_new = Instantiate(Resources.Load<GameObject>("Prefabs/Effect_Teleport"), Vector3.zero, Quaternion.identity);
            t_new.GetComponent<Teleport>().destination = destination;
            t_new.GetComponent<Teleport>().flash.color = color;
            t_new.GetComponent<Teleport>().fade.color = color;
            active = true;
        }
    }

    public void Move()
    {
        ObjectPool.PlaySound(shiftSound);
        // Velocity and movement are zeroed so no momentum carries into the new spot.
        GlideController.current.GetComponent<Rigidbody>().velocity = Vector3.zero;
        GlideController.current.transform.position = destination;
        GlideController.current.movement = Vector3.zero;
        // Clearing here rather than in Dispose allows a new Shift while this effect object still
        // exists.
        active = false;
    }

    public void Dispose()
    {
        Destroy(gameObject);
    }
    #endregion
}
