/*
 * Reports objects tagged with targetTag and holding positive health to the parent as SetTarget, on
 * every physics step they stay inside the trigger, and sends ClearTarget when they leave.
 */
using UnityEngine;

public class Vision : MonoBehaviour
{
    public string targetTag;
    GameObject target;
    void OnTriggerStay(Collider other)
    {
        if (other.tag != targetTag)
            return;

        if (other.GetComponent<Health>().health > 0)
        {
            target = other.gameObject;
            transform.parent.SendMessage("SetTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag != targetTag)
            return;

        target = null;
        transform.parent.SendMessage("ClearTarget", SendMessageOptions.DontRequireReceiver);
    }
}
