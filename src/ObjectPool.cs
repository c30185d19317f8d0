using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Reuses the instances it spawned once they are inactive, and plays sounds and loads scenes for
/// the scripts.
/// </summary>
public static class ObjectPool
{
    private static Dictionary<GameObject, List<GameObject>> m_instances = new Dictionary<GameObject, List<GameObject>>();

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if(!m_instances.ContainsKey(prefab))
        {
            m_instances[prefab] = new List<GameObject>();
        }
        foreach(GameObject t_instance in m_instances[prefab])
        {
            if(!t_instance.activeSelf)
            {
                t_instance.transform.position = position;
                t_instance.transform.rotation = rotation;
                t_instance.SetActive(true);
                return t_instance;
            }
        }
        GameObject t_new = Object.Instantiate(prefab, position, rotation);
        m_instances[prefab].Add(t_new);
        return t_new;
    }

    public static void PlaySound(AudioClip clip)
    {
        AudioManager.PlaySound(clip, 1);
    }

    /// <summary>
    /// The load destroys the instances, so they are forgotten first.
    /// </summary>
    public static void LoadScene(string scene)
    {
        m_instances.Clear();
        SceneManager.LoadScene(scene);
    }
}
