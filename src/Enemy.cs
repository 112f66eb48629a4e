/*
 * Drives an alien that patrols the child transforms of a route, chases and strikes a target handed
 * to it, walks toward the spot it was hit from, and shuts itself down on death. Update gives a
 * live target priority over patrol. SetTarget and ClearTarget arrive from a Vision trigger through
 * SendMessage, and Alarm and Die arrive from Health.Damage. The walking speed read in Start is the
 * base that SetTarget doubles and ClearTarget restores.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{

    /// <summary>
    /// Parent whose children are the patrol nodes in visiting order; null means no patrol.
    /// </summary>
    public Transform route;
    public int nodeIndex = 0;
    /// <summary>
    /// Gives the agent half a second after each new destination before arrival is tested.
    /// </summary>
    private float nodeDelay = 0;
    private UnityEngine.AI.NavMeshAgent navMeshAgent;
    private float speed;
    private GameObject target;
    private bool die;
    public float damage = 100f;
    void Start()
    {
        navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        speed = navMeshAgent.speed; // alien speed

        if (route)
        { // start patrol
            navMeshAgent.SetDestination(route.GetChild(nodeIndex).transform.position);
            nodeDelay = 0.5f;
            GetComponent<Animator>().Play("alien_walk");
        }
    }

    void Update()
    {
        if (die)
            return;

        if (target)
        {  // Attack and seek target
            navMeshAgent.destination = target.transform.position;
            if (navMeshAgent.remainingDistance < 1f)
            {
                // Damage lands once per start of the attack animation; while alien_attack is the
                // current state no further hit is dealt.
                if (!GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("alien_attack"))
                { // Not animation attack playing
                    GetComponent<Animator>().Play("alien_attack");
                    target.GetComponent<Health>().Damage(damage, transform.position);
                }
            }

            if (target.GetComponent<Health>().health <= 0)
            { // target dead
                ClearTarget();
            }
        }
        else if (route)
        {  // patrol
            nodeDelay -= Time.deltaTime;
            // Both the grace time and arrival within 0.5 units are required; with four nodes,
            // index 3 advances to 4 and wraps to 0.
            if (nodeDelay < 0 && navMeshAgent.remainingDistance < 0.5f)
            {
                nodeIndex++;
                if (nodeIndex >= route.childCount)
                {
                    nodeIndex = 0;
                }
                navMeshAgent.SetDestination(route.GetChild(nodeIndex).transform.position);
                nodeDelay = 0.5f;
            }
        }
    }

    public void Alarm(Vector3 pos)
    {
        navMeshAgent.SetDestination(pos);
        GetComponent<Animator>().Play("alien_walk");
        // Dropping the route means that once a later target is cleared the alien idles instead of
        // resuming patrol.
        route = null;
    }

    public void SetTarget(GameObject t)
    { //linked with script function : SendMessage
        if (die)
            return;

        target = t;
        GetComponent<Animator>().Play("alien_run");
        navMeshAgent.speed = speed * 2;
    }

    public void ClearTarget()
    { //linked with script function : SendMessage
        target = null;
        if (route)
        {
            navMeshAgent.SetDestination(route.GetChild(nodeIndex).transform.position);
            nodeDelay = 0.5f;
            GetComponent<Animator>().Play("alien_walk");
        }
        else
        {
            GetComponent<Animator>().Play("alien_idle");
        }
        navMeshAgent.speed = speed;
    }

    public void Die()
    {
        Debug.Log("Alien muere");

        die = true;
        GetComponent<Animator>().Play("alien_dead");
        navMeshAgent.isStopped = true;
        Destroy(GetComponent<Vision>());
        // Removing Vision stops new SetTarget messages, and destroying this component ends Update;
        // the die flag blocks SetTarget calls that come before the destroy takes effect.
        Destroy(this);
    }
}
