using UnityEngine;

/// <summary>
/// The player's controller. Each frame the Horizontal and Vertical axes set movement, and each
/// physics step drives the Rigidbody's x and z velocity from it, keeping its y.
/// </summary>
public class GlideController : MonoBehaviour
{
    //general
    public static GlideController current;
    public float speed = 5;
    public Vector3 movement;

    //sound
    public AudioClip[] walkSounds;
    public float soundVolume = 1;

    private Rigidbody m_body;

    void Awake()
    {
        current = this;
    }

    void Start()
    {
        m_body = GetComponent<Rigidbody>();
    }

    void Update()
    {
        movement = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * speed;
    }

    void FixedUpdate()
    {
        m_body.velocity = new Vector3(movement.x, m_body.velocity.y, movement.z);
    }
}
