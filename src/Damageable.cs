using UnityEngine;

/// <summary>
/// Takes damage off health and destroys its object when health reaches 0.
/// </summary>
public class Damageable : MonoBehaviour
{
    //general
    public float health = 1;

    public void OnDamage(float damage)
    {
        health -= damage;
        if(health <= 0)
        {
            Destroy(gameObject);
        }
    }
}
