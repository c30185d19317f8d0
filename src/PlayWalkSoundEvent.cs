/*
 * Plays a random walk clip from the current GlideController at its soundVolume; the integer
 * Random.Range excludes its max, so every index is valid when at least one clip exists.
 */
using UnityEngine;

public class PlayWalkSoundEvent : MonoBehaviour
{
    #region Methods
    public void StepSound()
    {
        AudioManager.PlaySound(GlideController.current.walkSounds[Random.Range(0, GlideController.current.walkSounds.Length)], GlideController.current.soundVolume);
    }
    #endregion
}
