/*
 * Orbits a blade around this object while the left mouse button is held, once the static owned
 * flag is set. Each physics step runs a string state machine through Inactive, Spooling, Running
 * and Stopping. The states ease the blade's scale, orbit radius and trail toward open or closed
 * values, damage colliders the blade touches, and swap saw clips on one AudioSource. The per-step
 * m_slicing flag comes from hits, decides the slice particles and the slice or run clip, and is
 * cleared at the end of every step.
 */
using UnityEngine;

public class PaktBlader : MonoBehaviour
{
    //general
    [Header("Pakt Blader - General")]
    public GameObject blade;
    public Animator paktAnimator;
    public ParticleSystem sliceParticles;
    /// <summary>
    /// Static and shared by every instance; FixedUpdate does nothing until it is true, and
    /// SawPickup sets it.
    /// </summary>
    public static bool owned;
    public float damage = 0.1f;
    public float orbitSpeed = 5;
    public float orbitDistance = 2;
    public float damageRadius;
    /// <summary>
    /// Fraction of the remaining gap closed per physics step by every eased value; at 0.1 a scale
    /// starting at 0 goes 0.1, then 0.19, then 0.271.
    /// </summary>
    public float unsheathSpeed = 0.1f;

    //trail
    [Header("Pakt Blader - Trail")]
    public TrailRenderer trailTarget;

    //sound
    [Header("Pakt Blader - Sound")]
    public AudioSource soundSource;
    public AudioClip sawStart;
    public AudioClip sawRun;
    public AudioClip sawSlice;
    public AudioClip sawStop;

    //state machine
    [Header("Pakt Blader - State Machine")]
    public string state = "Inactive";

    //private variables
    private float m_orbitRadius;
    /// <summary>
    /// In radians, since it feeds Mathf.Cos and Mathf.Sin; it advances in every state but Inactive,
    /// so the blade keeps circling while it sheaths.
    /// </summary>
    private float m_orbitAngle;
    /// <summary>
    /// True if any damageable collider was hit in the current step; reset to false at the end of
    /// every FixedUpdate.
    /// </summary>
    private bool m_slicing;
    private Collider[] m_hit;

    // Start is called before the first frame update
    void Start()
    {
        // Blade and trail start fully hidden, and Spooling eases them open from here.
        blade.transform.localScale = Vector3.zero;
        trailTarget.widthMultiplier = 0;
        trailTarget.time = 0;
    }

    void FixedUpdate()
    {
        if(owned)
        {
            switch(state)
            {
                // Idle: only watches for a press, which starts the spool-up clip.
                case "Inactive":
                if(sliceParticles.isPlaying)
                {
                    sliceParticles.Stop();
                }
                if(Input.GetMouseButton(0))
                {
                    soundSource.clip = sawStart;
                    soundSource.Play();
                    state = "Spooling";
                }
                break;

                // Spool-up opens the blade like Running but plays sawStart once; when that clip
                // ends it moves to Running with sawRun looped.
                case "Spooling":
                paktAnimator.SetBool("Blading", true);
                blade.transform.localScale += (Vector3.one - blade.transform.localScale) * unsheathSpeed;
                m_orbitRadius += (orbitDistance - m_orbitRadius) * unsheathSpeed;
                // In FixedUpdate, Time.deltaTime is the fixed step, so orbitSpeed is radians per
                // second: at 5 with a 0.02 s step the angle grows 0.1 per step.
                m_orbitAngle += Time.deltaTime * orbitSpeed;
                // Trail eases toward width 0.25 and a 0.5 s lifetime.
                trailTarget.widthMultiplier += (0.25f - trailTarget.widthMultiplier) * unsheathSpeed;
                trailTarget.time += (0.5f - trailTarget.time) * unsheathSpeed;
                m_hit = Physics.OverlapSphere(blade.transform.position, damageRadius);
                if(m_hit.Length > 0)
                {
                    foreach(Collider hit in m_hit)
                    {
                        // Trigger colliders are skipped; each other collider with a Damageable
                        // takes damage once per step, so a target with two such colliders is hit
                        // twice.
                        if(!hit.isTrigger && hit.GetComponent<Damageable>() != null)
                        {
                            hit.GetComponent<Damageable>().OnDamage(damage);
                            m_slicing = true;
                        }
                    }
                }
                // Releasing early skips Running and goes to Stopping with sawStop played once.
                if(!Input.GetMouseButton(0))
                {
                    soundSource.clip = sawStop;
                    soundSource.Play();
                    soundSource.loop = false;
                    state = "Stopping";
                }
                // Reached when sawStart has finished, switching to the looped run clip.
                if(!soundSource.isPlaying)
                {
                    soundSource.clip = sawRun;
                    soundSource.loop = true;
                    soundSource.Play();
                    state = "Running";
                }
                break;

                case "Running":
                paktAnimator.SetBool("Blading", true);
                blade.transform.localScale += (Vector3.one - blade.transform.localScale) * unsheathSpeed;
                m_orbitRadius += (orbitDistance - m_orbitRadius) * unsheathSpeed;
                m_orbitAngle += Time.deltaTime * orbitSpeed;
                trailTarget.widthMultiplier += (0.25f - trailTarget.widthMultiplier) * unsheathSpeed;
                trailTarget.time += (0.5f - trailTarget.time) * unsheathSpeed;
                m_hit = Physics.OverlapSphere(blade.transform.position, damageRadius);
                if(m_hit.Length > 0)
                {
                    foreach(Collider hit in m_hit)
                    {
                        if(!hit.isTrigger && hit.GetComponent<Damageable>() != null)
                        {
                            hit.GetComponent<Damageable>().OnDamage(damage);
                            // The slice clip starts only on the first hit of a step and only if it
                            // is not already set, so a steady hit keeps it looping without
                            // restarting it.
                            if(!m_slicing && soundSource.clip != sawSlice)
                            {
                                soundSource.clip = sawSlice;
                                soundSource.loop = true;
                                soundSource.Play();
                            }
                            m_slicing = true;
                        }
                    }
                }
                // No hit this step: goes from the slice loop back to the run loop, again only when
                // the clip differs.
                if(!m_slicing && soundSource.clip != sawRun)
                {
                    soundSource.clip = sawRun;
                    soundSource.loop = true;
                    soundSource.Play();
                }
                if(!Input.GetMouseButton(0))
                {
                    soundSource.clip = sawStop;
                    soundSource.Play();
                    soundSource.loop = false;
                    state = "Stopping";
                }
                break;

                // Sheathing: every eased value shrinks by unsheathSpeed of itself, nearing zero
                // without reaching it, and the blade still orbits and still deals damage.
                case "Stopping":
                paktAnimator.SetBool("Blading", false);
                blade.transform.localScale -= blade.transform.localScale * unsheathSpeed;
                m_orbitRadius -= m_orbitRadius * unsheathSpeed;
                m_orbitAngle += Time.deltaTime * orbitSpeed;
                trailTarget.widthMultiplier -= trailTarget.widthMultiplier * unsheathSpeed;
                trailTarget.time += (0 - trailTarget.time) * unsheathSpeed;
                m_hit = Physics.OverlapSphere(blade.transform.position, damageRadius);
                if(m_hit.Length > 0)
                {
                    foreach(Collider hit in m_hit)
                    {
                        if(!hit.isTrigger && hit.GetComponent<Damageable>() != null)
                        {
                            hit.GetComponent<Damageable>().OnDamage(damage);
                            m_slicing = true;
                        }
                    }
                }
                // A new press during sheathing restarts the spool-up from the current sizes.
                if(Input.GetMouseButton(0))
                {
                    soundSource.clip = sawStart;
                    soundSource.Play();
                    state = "Spooling";
                }
                // Returns to Inactive only once sawStop has finished.
                if(!soundSource.isPlaying)
                {
                    state = "Inactive";
                }
                break;
            }
            // The blade circles flat around this object at radius m_orbitRadius. At radius 2 and
            // angle 0, it sits 2 units along +x.
            blade.transform.position = transform.position + new Vector3(Mathf.Cos(m_orbitAngle) * m_orbitRadius, 0, Mathf.Sin(m_orbitAngle) * m_orbitRadius);
            // Particles follow m_slicing, starting or stopping only on a change so they are not
            // restarted each step.
            if(m_slicing && !sliceParticles.isPlaying)
            {
                sliceParticles.Play();
            }
            else if(sliceParticles.isPlaying && !m_slicing)
            {
                sliceParticles.Stop();
            }
            // Cleared here so the next step's hits decide slicing afresh.
            m_slicing = false;
        }
    }

    /// <summary>
    /// Editor view of the damage sphere around the blade.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(blade.transform.position, damageRadius);
    }
}
