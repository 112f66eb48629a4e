/*
 * Plays a random clip from the shot, repair or heal set on this object's AudioSource; each array
 * must hold at least one clip.
 */
using UnityEngine;

public class SoundEvents : MonoBehaviour
{
    public AudioClip[] disparos;
    public AudioClip[] arreglar;
    public AudioClip[] curar;

    public void DisparoSound()
    {
        GetComponent<AudioSource>().PlayOneShot(disparos[Random.Range(0, disparos.Length)]);
    }

    public void RepairSound()
    {
        GetComponent<AudioSource>().PlayOneShot(arreglar[Random.Range(0, arreglar.Length)]);
    }

    public void CurarSound()
    {
        GetComponent<AudioSource>().PlayOneShot(curar[Random.Range(0, curar.Length)]);
    }
}
