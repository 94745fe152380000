// Stand-in for the A* Pathfinding Project's AIPath, as the game extends it: moves its object to a
// target along a path (straight, here: no graph is authored), at Speed units a second, on the
// plane of x and y, through the object's CharacterController when it has one; a chased target is
// followed where it goes. At the path's end the path is done and OnPathCompleteAction runs.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AIPath : MonoBehaviour
{
    public float Speed = 1f;
    /// <summary>The kind of speed (walk, run...) that Speed was chosen for: the game's own enum.</summary>
    public Enum CurrSpeedType;
    public Action OnPathCompleteAction;

    private Transform _target;
    private bool _chase;
    private List<Vector3> _path;
    private int _nextPoint;

    /// <summary>Starts the object's pathing afresh for its owner (the game's character): no target, no path.</summary>
    public void Init(object owner)
    {
        _target = null;
        _chase = false;
        ReleasePathData();
    }

    public void SetTarget(Transform target, bool chase)
    {
        _target = target;
        _chase = chase;
    }

    /// <summary>Finds the path from where the object is to the target's position, and follows it from the next frame.</summary>
    public void SearchPath(Transform target)
    {
        _target = target;
        if (target == null)
        {
            ReleasePathData();
            return;
        }
        Vector3 start = transform.position;
        Vector3 end = new Vector3(target.position.x, target.position.y, start.z);
        _path = new List<Vector3> { start, end };
        _nextPoint = 1;
    }

    /// <summary>Drops the current path: the object stops where it is.</summary>
    public void ReleasePathData()
    {
        _path = null;
        _nextPoint = 0;
    }

    private void Update()
    {
        if (_path == null)
            return;
        if (_chase && _target != null)
            _path[_path.Count - 1] = new Vector3(_target.position.x, _target.position.y, transform.position.z);

        float step = Speed * Time.deltaTime;
        while (_nextPoint < _path.Count)
        {
            Vector3 here = transform.position;
            Vector3 point = _path[_nextPoint];
            Vector3 toPoint = new Vector3(point.x - here.x, point.y - here.y, 0f);
            float distance = toPoint.magnitude;
            if (distance > step)
            {
                Move(toPoint / distance * step);
                return;
            }
            Move(toPoint);
            step -= distance;
            _nextPoint++;
        }

        ReleasePathData();
        OnPathCompleteAction?.Invoke();
    }

    private void Move(Vector3 motion)
    {
        CharacterController controller = GetComponent<CharacterController>();
        if (controller != null && controller.enabled)
            controller.Move(motion);
        else
            transform.position += motion;
    }
}
