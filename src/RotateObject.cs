/*
 * Turns its transform by speed degrees per axis every frame in local space, not scaled by frame
 * time.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public Vector3 speed;
    private Transform m_tran;

    void Start()
    {
        m_tran = gameObject.GetComponent<Transform>();
    }

    void Update()
    {
        m_tran.Rotate(speed);
    }
}
