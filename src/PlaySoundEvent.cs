/*
 * Plays one of its clips by index through ObjectPool; the index must lie within sounds.
 */
using UnityEngine;

public class PlaySoundEvent : MonoBehaviour
{
    #region General
    public AudioClip[] sounds;
    #endregion

    #region Methods
    public void PlaySound(int ID)
    {
        ObjectPool.PlaySound(sounds[ID]);
    }
    #endregion
}
