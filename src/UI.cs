/*
 * Runs the level's HUD. Each frame it checks for defeat or victory, and while a trooper is
 * selected it turns mouse clicks into a list of orders with a marker at each point. Clicking a
 * trooper calls ShowTrooperPanel, which selects it. Left clicks append orders and right clicks
 * remove the last one or cancel. The GO, Stop and Cancel buttons hand the list over or drop it
 * through ClearData. Troopers reach this panel through the static _UI reference, and Awake resets
 * the static trooper list and antenna counters so a reloaded scene starts from zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it is not yet assigned while other objects run Awake.
    /// </summary>
    public static UI _UI;
    EventSystem _eventSystem;
    public AudioClip[] yesSir;
    public AudioClip radioOpen;
    public AudioClip estatica;
    public AudioClip[] botones;
    public GameObject congratulationsPanel;
    public GameObject fracasoPanel;
    public GameObject nowifi;
    public GameObject trooperPanel;
    public Image face;
    public Text nick;
    public GameObject nodePrefab;
    public Sprite[] nodeSprite;
    private Trooper trooper;
    /// <summary>
    /// orders and orderNodes grow and shrink together, one marker per order, index for index.
    /// </summary>
    private List<Order> orders = new List<Order>();
    private List<GameObject> orderNodes = new List<GameObject>();
    RaycastHit hitInfo = new RaycastHit();

    void Awake()
    {
        Trooper.trooperList.Clear();
        Antenna.total = 0;
        Antenna.activated = 0;
    }

    // Start is called before the first frame update
    void Start()
    {
        _UI = this;
        _eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();

        fracasoPanel.SetActive(false);
        congratulationsPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Defeat needs at least one dead medic and at least one dead engineer, not all troopers
        // dead.
        bool medicDie = false;
        bool engineerDie = false;

        foreach (Trooper t in Trooper.trooperList)
        {
            if (t.die && t.type == Trooper.Trooper_type.medic)
                medicDie = true;

            if (t.die && t.type == Trooper.Trooper_type.engineer)
                engineerDie = true;
        }

        if (medicDie && engineerDie)
        {
            trooperPanel.GetComponent<Animator>().Play("trooperPanelHidde");
            fracasoPanel.SetActive(true);
        }
        else if (Antenna.activated == Antenna.total)
        {
            trooperPanel.GetComponent<Animator>().Play("trooperPanelHidde");
            congratulationsPanel.SetActive(true);
        }

        if (trooper)
        {
            // Clicks over UI elements are ignored so button presses do not also add orders.
            if (Input.GetMouseButtonDown(0) && !_eventSystem.IsPointerOverGameObject(-1))
            {
                // generamos el rayo que pincha la escena
                Ray clickRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(clickRay.origin, clickRay.direction, out hitInfo))
                {
                    string tag;

                    // The hit object picks the order: the selected trooper itself gives NEW,
                    // another trooper HELP, an antenna REPAIR, an enemy ATTACK, anything else GO
                    // to the hit point.
                    if (hitInfo.transform.gameObject.GetComponent<Trooper>() == trooper)
                    {
                        tag = "NEW";
                    }
                    else if (hitInfo.transform.gameObject.tag == "trooper")
                    {
                        tag = "HELP";
                    }
                    else if (hitInfo.transform.gameObject.tag == "antenna")
                    {
                        tag = "REPAIR";
                    }
                    else if (hitInfo.transform.gameObject.tag == "enemy")
                    {
                        tag = "ATTACK";
                    }
                    else
                    {
                        tag = "GO";
                    }

                    Debug.Log("ADD : " + tag);

                    orders.Add(new Order(tag, hitInfo.point, hitInfo.transform.gameObject));

                    orderNodes.Add(Instantiate(nodePrefab, hitInfo.point, Quaternion.identity));
                }
            }
            // Right click undoes the newest order and destroys its marker; with no orders left it
            // cancels the selection.
            if (Input.GetMouseButtonDown(1))
            {
                if (orders.Count > 0)
                {
                    Debug.Log("REMOVE : " + orders[orders.Count - 1].order);
                    orders.Remove(orders[orders.Count - 1]);
                    Destroy(orderNodes[orderNodes.Count - 1]);
                    orderNodes.Remove(orderNodes[orderNodes.Count - 1]);
                }
                else
                {
                    Cancel();
                }
            }
        }
    }

    public void Repeat()
    {
        SceneManager.LoadScene("level");
    }

    public void Exit()
    {
        SceneManager.LoadScene("menu");
    }

    public void GO()
    {
        // Trooper.GO copies the list, so ClearData may empty it straight afterwards.
        trooper.GO(orders);
        ClearData();
        trooperPanel.GetComponent<Animator>().Play("trooperPanelHidde");
        GetComponent<AudioSource>().PlayOneShot(botones[Random.Range(0, botones.Length)]);
    }

    public void Stop()
    {
        trooper.Stop();
        ClearData();
        GetComponent<AudioSource>().PlayOneShot(botones[Random.Range(0, botones.Length)]);
        trooperPanel.GetComponent<Animator>().Play("trooperPanelHidde");
    }

    public void Cancel()
    {
        ClearData();
        GetComponent<AudioSource>().PlayOneShot(botones[Random.Range(0, botones.Length)]);
        trooperPanel.GetComponent<Animator>().Play("trooperPanelHidde");
    }

    public void StopAll()
    {
        foreach (Trooper t in Trooper.trooperList)
        {
            t.Stop();
        }
        GetComponent<AudioSource>().PlayOneShot(botones[Random.Range(0, botones.Length)]);
        GetComponent<AudioSource>().PlayOneShot(yesSir[Random.Range(0, yesSir.Length)]);
    }

    /// <summary>
    /// Plays an acknowledgement or static depending on the trooper's link, then deselects it and
    /// discards pending orders and markers; a trooper must be selected.
    /// </summary>
    void ClearData()
    {
        if (trooper.isOnline)
        {
            GetComponent<AudioSource>().PlayOneShot(yesSir[Random.Range(0, yesSir.Length)]);
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(estatica);
        }
        trooper.Select(false);
        trooper = null;
        orders.Clear();
        foreach (GameObject g in orderNodes)
        {
            Destroy(g);
        }
        orderNodes.Clear();
    }

    public void ShowTrooperPanel(Trooper _trooper)
    {
        // Ignored while another trooper is selected; it must first be released via GO, Stop,
        // Cancel or right click.
        if (trooper != null)
            return;

        trooper = _trooper;
        trooper.Select(true);
        face.sprite = trooper.face;
        nick.text = _trooper.nick;
        orders.Clear();
        trooperPanel.GetComponent<Animator>().Play("trooperPanelShow");

        // The no-signal marker shows when the trooper has no radio link, since its commands would
        // be ignored.
        if (!trooper.isOnline)
        {
            nowifi.SetActive(true);
        }
        else
        {
            nowifi.SetActive(false);
        }

        GetComponent<AudioSource>().PlayOneShot(radioOpen);

    }
}
