/*
 * Plays its sound when a trooper enters, then destroys itself two seconds later.
 */
using UnityEngine;

public class Chatarra : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "trooper")
        {
            GetComponent<AudioSource>().Play();
            Destroy(gameObject, 2);
        }
    }
}
