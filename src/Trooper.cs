/*
 * Defines an order record and the player-controlled trooper that works through a queue of orders,
 * fights targets reported by Vision, and dies or revives through Health messages. UI builds a list
 * of Order objects and hands it to GO, which copies it and starts NextOrder. Update then waits for
 * arrival, loops the matching animation and, after the order's wait time, applies repair or heal
 * before advancing. A live target overrides the queue and clears it. GO and Stop act only while
 * isOnline is true, a flag Update resets to false at the start of each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Order
{
    /// <summary>
    /// Order kind as a tag string; UI builds NEW, GO, REPAIR, HELP or ATTACK.
    /// </summary>
    public string order;
    public Vector3 coords;
    /// <summary>
    /// The clicked object; REPAIR and HELP send their message to it when the order completes.
    /// </summary>
    public GameObject go;

    public Order(string _order, Vector3 _coords, GameObject _go)
    {
        order = _order;
        coords = _coords;
        go = _go;
    }
}

public class Trooper : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene loads; UI.Awake empties it when a level starts.
    /// </summary>
    public static List<Trooper> trooperList = new List<Trooper>();
    public enum Trooper_type { soldier, engineer, medic, radio };
    public Trooper_type type;
    public Sprite face;
    public string nick;
    public GameObject selectionCircle;
    public GameObject model;
    public GameObject firePrefab;
    public Transform firePosition;
    private static string[] names = new string[] { "Bram", "Teodor", "FrostKite", "Nori", "Pikk", "Alan", "Gregori", "Ryan", "Steve", "Sadam", "Adolf", "George", "Rambo", "Jimmy" };

    /// <summary>
    /// Public radio flag; Update resets it each frame, so Stop and GO only act if it was set true
    /// since then.
    /// </summary>
    public bool isOnline;

    private List<Order> orders = new List<Order>();
    private int orderIndex;
    private bool haveOrders;
    private NavMeshAgent navMeshAgent;
    /// <summary>
    /// Half-second grace after a destination change before arrival is tested.
    /// </summary>
    private float orderDelay;
    /// <summary>
    /// Seconds to spend at the destination before the order completes, set per kind in NextOrder.
    /// </summary>
    private float orderWait;
    public bool die;
    private GameObject target;
    public float damage = 10f;

    void Awake()
    {
        trooperList.Add(this);
    }

    void Start()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        Select(false);
    }

    void Update()
    {
        isOnline = false; // RESET Radio Signal
        if (die)
            return;

        if (target)
        {  // Attack and seek target
            transform.LookAt(target.transform);
            // One shot, one muzzle effect and one hit per start of the shoot animation; firing
            // repeats only after the state leaves shoopers_shoot.
            if (!model.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("shoopers_shoot"))
            { // Not animation attack playing
                model.GetComponent<Animator>().Play("shoopers_shoot");
                Instantiate(firePrefab, firePosition.position, firePosition.rotation);
                target.GetComponent<Health>().Damage(damage, transform.position);
            }

            if (target.GetComponent<Health>().health <= 0)
            { // target dead
                ClearTarget();
            }
        }
        else if (haveOrders)
        {
            orderDelay -= Time.deltaTime;
            // Arrival means within 0.5 units once the grace period is over; the order kind then
            // picks the animation to keep playing.
            if (orderDelay < 0 && navMeshAgent.remainingDistance < 0.5f)
            {
                switch (orders[orderIndex].order)
                {
                    case "REPAIR":
                        if (!model.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("troopers_repair"))
                        {
                            model.GetComponent<Animator>().Play("troopers_repair");
                        }
                        break;
                    case "HELP":
                        if (!model.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("troopers_heal"))
                        {
                            model.GetComponent<Animator>().Play("troopers_heal");
                        }
                        break;
                    case "GO":
                        if (!model.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("troopers_walk"))
                        {
                            model.GetComponent<Animator>().Play("troopers_walk");
                        }
                        break;
                }

                // The wait counts down only while arrived; for example REPAIR starts at 10, so the
                // trooper stands ten seconds at the antenna.
                orderWait -= Time.deltaTime;
                if (orderWait < 0)
                {
                    switch (orders[orderIndex].order)
                    {  // order complete
                        case "REPAIR":
                            // Only an engineer completes a repair and only a medic heals; other
                            // types just wait and move on.
                            if (type == Trooper_type.engineer)
                            {
                                orders[orderIndex].go.SendMessage("Repair");
                            }
                            break;
                        case "HELP":
                            if (type == Trooper_type.medic)
                            {
                                // Health.Help restores 100 health and sends Revive, which undoes
                                // Die on the receiving trooper.
                                orders[orderIndex].go.SendMessage("Help");
                            }
                            break;
                    }
                    NextOrder();
                }
            }
        }
    }

    public void Die()
    {
        die = true;
        model.GetComponent<Animator>().Play("trooper_dead");
        navMeshAgent.isStopped = true;
    }
    /// <summary>
    /// Clears the dead flag and restarts the agent so Update resumes work.
    /// </summary>
    public void Revive()
    {
        die = false;
        model.GetComponent<Animator>().Play("troopers_idle");
        navMeshAgent.isStopped = false;
    }

    public void Stop()
    {
        if (!isOnline)
            return;

        // Empties the queue and halts the agent; Update has nothing to run until the next GO.
        orders.Clear();
        haveOrders = false;
        navMeshAgent.isStopped = true;
    }

    public void GO(List<Order> newOrders)
    {
        if (!isOnline)
            return;

        orders.Clear();
        haveOrders = true;
        // Starting at -1 lets the first NextOrder call move to order 0; the list is copied, so UI
        // clearing its own list afterwards leaves this one intact.
        orderIndex = -1;
        orders = new List<Order>(newOrders);
        Debug.Log(orders.Count);
        NextOrder();
        model.GetComponent<Animator>().Play("troopers_walk");
    }

    void NextOrder()
    {
        orderIndex++;
        Debug.Log("Next " + orderIndex);
        if (orderIndex < orders.Count)
        { // new Order
            switch (orders[orderIndex].order)
            {
                case "NEW":
                    orderWait = 0;
                    break;
                case "GO":
                    orderWait = 2; // para andar
                    break;
                case "REPAIR":
                    orderWait = 10f; // tiempo arreglo
                    break;
                case "HELP":
                    orderWait = 5f; // tiempo curación
                    break;
            }
            navMeshAgent.SetDestination(orders[orderIndex].coords);
            navMeshAgent.isStopped = false;
            orderDelay = 0.5f;
        }
        else
        { // no new orders
            // Past the last order the queue ends and the trooper idles.
            haveOrders = false;
            model.GetComponent<Animator>().Play("troopers_idle");
        }
    }

    public void Select(bool b)
    {
        selectionCircle.SetActive(b);
    }
    void OnMouseDown()
    {
        UI._UI.ShowTrooperPanel(this);
    }

    public void SetTarget(GameObject t)
    { //linked with script function : SendMessage
        if (die)
            return;

        // A target cancels all queued orders and pins the agent at its current position so the
        // trooper stands and shoots.
        target = t;
        navMeshAgent.isStopped = true;
        orders.Clear();
        haveOrders = false;
        navMeshAgent.SetDestination(transform.position);
    }

    public void ClearTarget()
    { //linked with script function : SendMessage
        // Only drops the target; cancelled orders are not restored, so the trooper stands until it
        // receives new ones.
        target = null;
    }
}
