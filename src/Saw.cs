/*
 * Wobbles the tilt around a circle of wobblePower degrees while keeping the current yaw, then adds
 * spinSpeed degrees of yaw each frame.
 */
using UnityEngine;

public class Saw : MonoBehaviour
{
    //general
    public float wobbleSpeed;
    public float wobblePower;
    public float spinSpeed;

    void Update()
    {
        // At phase 0 the tilt is wobblePower on x and 0 on z; a quarter turn later it is 0 on x
        // and wobblePower on z.
        transform.rotation = Quaternion.Euler(Mathf.Cos(Time.time * wobbleSpeed) * wobblePower, transform.rotation.eulerAngles.y, Mathf.Sin(Time.time * wobbleSpeed) * wobblePower);
        transform.rotation *= Quaternion.Euler(0, spinSpeed, 0);
    }
}
