/*
 * Hides the renderer of each direct child node at start, so every child needs a Renderer.
 */
using UnityEngine;

public class Route : MonoBehaviour
{

    void Start()
    {
        foreach (Transform t in transform)
        { // hide nodes
            t.gameObject.GetComponent<Renderer>().enabled = false;
        }
    }
}
