/*
 * Records where this object starts and, whenever it drops below respawnDepth, calls Teleport.Shift
 * with that point; Shift ignores repeat calls while a teleport is active.
 */
using UnityEngine;

public class PaktoSpawnoBacko : MonoBehaviour
{
    //general
    public float respawnDepth;
    private Vector3 m_origin;
    
    void Start()
    {
        m_origin = transform.position;
    }

    void Update()
    {
        if(transform.position.y < respawnDepth)
        {
            Teleport.Shift(m_origin);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Editor marker: a flat 30 by 30 square at the respawn depth.
        Gizmos.DrawWireCube(new Vector3(transform.position.x, respawnDepth, transform.position.z), new Vector3(30, 0.4f, 30));
    }
}
