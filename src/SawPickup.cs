/*
 * When an object with a GlideController enters its trigger, it sets PaktBlader.owned, plays the
 * pickup sound and effect, shows the obtain canvas at the origin, and deactivates itself so the
 * pickup happens once.
 */
using UnityEngine;

public class SawPickup : MonoBehaviour
{
    public GameObject obtainCanvas;
    public GameObject obtainEffect;
    public AudioClip getSound;

    void OnTriggerEnter(Collider other)
    {
        if(other.GetComponent<GlideController>() != null)
        {
            ObjectPool.PlaySound(getSound);
            PaktBlader.owned = true;
            ObjectPool.Spawn(obtainEffect, transform.position, Quaternion.identity);
            Instantiate(obtainCanvas, Vector3.zero, Quaternion.identity);
            gameObject.SetActive(false);
        }
    }
}
