using UnityEngine;

/// <summary>
/// Walks an agent to moveTowards and then deactivates the whole object when it arrives.
/// </summary>
public class CivilianWalk : MonoBehaviour
{
    public Transform moveTowards;

    private Animation _animation;
    private UnityEngine.AI.NavMeshAgent _navMeshAgent;

    private bool hasArrived = false;

    private void Start()
    {
        _animation = gameObject.GetComponent<Animation>();
        _navMeshAgent = gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();

        _animation.CrossFade("Move_Walk225");
        _navMeshAgent.SetDestination(moveTowards.position);
    }

    private void Update()
    {
        // remainingDistance can read 0 before the path has been computed, so it is only read once
        // the path exists. The agent stops at its stopping distance. The flag makes the arrival
        // run only once.
        if (!_navMeshAgent.pathPending && _navMeshAgent.remainingDistance <= _navMeshAgent.stoppingDistance && !hasArrived)
        {
            hasArrived = true;

            _animation.CrossFade("Idle_Combat_Base");
            gameObject.SetActive(false);
        }
    }
}
