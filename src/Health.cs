using UnityEngine;

/// <summary>
/// Every object starts at 100 health. Damage and Help talk to the other components through
/// SendMessage, so the receivers are found by method name.
/// </summary>
public class Health : MonoBehaviour
{
    public AudioClip[] herido;
    public AudioClip[] muerte;
    public float health;
    public GameObject bloodPrefab;

    void Start()
    {
        health = 100f;
    }

    public void Help()
    { //linked with script : SendMessage
        Debug.Log("Curado");
        health = 100f;
        // This needs a receiver named Revive on the same object, or SendMessage logs an error.
        SendMessage("Revive");
    }

    public void Damage(float d, Vector3 pos)
    { // linked with script : SendMessage
        // Tell the receiver where the damage came from
        SendMessage("Alarm", pos, SendMessageOptions.DontRequireReceiver); // Alien
        health -= d;
        Instantiate(bloodPrefab, transform.position, transform.rotation);
        if (health <= 0)
        {
            // Clamped to 0 so that checks for health <= 0 elsewhere keep seeing the target as
            // dead.
            health = 0;
            // Die is sent on every hit that lands at 0 or below, including hits on something
            // already dead.
            SendMessage("Die"); // Alien or Trooper
            GetComponent<AudioSource>().PlayOneShot(muerte[Random.Range(0, muerte.Length)]);
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(herido[Random.Range(0, herido.Length)]);
        }

    }
}
