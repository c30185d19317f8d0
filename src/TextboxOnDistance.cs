/*
 * Opens a text box while the current GlideController is within range and closes it otherwise,
 * easing the local scale's y between 0 and its starting y.
 */
using UnityEngine;

public class TextboxOnDistance : MonoBehaviour
{
    //general
    [Header("Textbox On Distance - General")]
    public Transform textBox;
    public float range = 5;
    public float openSpeed = 0.2f;
    private Vector3 m_openTracer;
    private float m_originSize;

    void Start()
    {
        m_originSize = textBox.localScale.y;
        // x stays at the negated start size and z at the start size throughout.
        m_openTracer = new Vector3(-m_originSize, 0, m_originSize);
        textBox.localScale = new Vector3(-m_originSize, 0, m_originSize);
    }

    void Update()
    {
        if(Vector3.Distance(transform.position, GlideController.current.transform.position) < range)
        {
            // The tracer moves by 30% of the gap between the open size and the current scale, and
            // the scale chases the tracer by openSpeed, so the tracer can pass the open size and
            // the box overshoots. With size 1 and openSpeed 0.2: tracer y 0.3 and scale y 0.06,
            // then tracer y 0.582 and scale y 0.164.
            m_openTracer += (new Vector3(-m_originSize, m_originSize, m_originSize) - textBox.localScale) * 0.3f;
            textBox.localScale += (m_openTracer - textBox.localScale) * openSpeed;
        }
        else
        {
            // Out of range the tracer snaps shut so the next opening starts fresh, and the scale
            // eases straight to closed with no overshoot.
            m_openTracer = new Vector3(-m_originSize, 0, m_originSize);
            textBox.localScale += (new Vector3(-m_originSize, 0, m_originSize) - textBox.localScale) * openSpeed;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, range);
    }
}
