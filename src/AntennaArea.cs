/*
 * Marks troopers inside this trigger as online. It does the same each frame for its parent when
 * that parent is tagged trooper.
 */
using UnityEngine;

public class AntennaArea : MonoBehaviour
{
    void Update()
    {
        if(transform.parent.gameObject.tag == "trooper")
        {
            transform.parent.GetComponent<Trooper>().isOnline = true;
        }
    }
    
    void OnTriggerStay(Collider other)
    {
        if(other.tag == "trooper")
        {
            other.GetComponent<Trooper>().isOnline = true;
        }
    }
}
