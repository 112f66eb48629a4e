/*
 * Counts antennas in static totals shared by every instance, covering those that start active and
 * those repaired later. An active antenna regrows its area toward the saved scale each frame, and
 * a repair alerts the listed enemies.
 */
using UnityEngine;

public class Antenna : MonoBehaviour
{
    public static int total;
    public static int activated;
    public Transform area;
    public bool active;
    public AudioClip conexion;
    public Transform[] enemyAlarm;
    public float radio;

    private Animator ani;	
    void Start()
    {
        // Saves the set area scale before an inactive antenna shrinks it to 1, so LateUpdate can
        // grow it back.
        radio = area.localScale.x;

        ani = GetComponent<Animator>();
        if(active && ani)
        { 
            GetComponent<Animator>().Play("radio_on");
        }

        total++;
        if(!active)
        {
            area.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            activated++;   
        }
    }

    public void Repair()
    {
        // Counts only the first repair, so repeated repairs leave activated unchanged.
        if(!active)
        {
            activated ++;
        }
        active = true;
        if(ani)
        { 
            GetComponent<Animator>().Play("radio_on");
        }
        GetComponent<AudioSource>().PlayOneShot(conexion);
        foreach(Transform enem in enemyAlarm)
        {
            // Receivers without an Alarm method are skipped.
            enem.SendMessage("Alarm", transform.position + new Vector3(2, 0, 0), SendMessageOptions.DontRequireReceiver);
        }
    }

    void LateUpdate()
    {
        if(active)
        {
            // Lerping by deltaTime closes a fraction of the remaining gap each frame, so growth
            // slows as it nears radio.
            area.localScale = Vector3.Lerp(area.localScale, new Vector3(radio, radio, radio), Time.deltaTime);
        }
    }
}
