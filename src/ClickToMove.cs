/*
 * On left click, sends the NavMesh agent to the point under the mouse. Clicks made with left Shift
 * held or over UI are ignored.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.EventSystems; // Required when using Event data.

[RequireComponent(typeof (NavMeshAgent))]

public class ClickToMove : MonoBehaviour
{
	private NavMeshAgent m_Agent;
	private RaycastHit m_HitInfo = new RaycastHit();
    EventSystem _eventSystem;

	void Start()
	{
        m_Agent = GetComponent<NavMeshAgent>();
        // Needs a scene object named EventSystem, looked up once here.
        _eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
    }

    void Update()
    {
		if (Input.GetMouseButtonDown(0))
		{
            if (Input.GetKey(KeyCode.LeftShift) || _eventSystem.IsPointerOverGameObject())
                return;

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			// Only a click that hits a collider moves the agent; otherwise the old destination
			// stays.
			if (Physics.Raycast(ray.origin, ray.direction, out m_HitInfo))
			{
                m_Agent.destination = m_HitInfo.point;
                Debug.Log(m_HitInfo.transform.gameObject.name);
            }
		}

	}
}
