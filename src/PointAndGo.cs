/*
 * Moves the object toward a target held at a fixed height. When far, it steps straight toward the
 * target at speed units per second. Within range, it faces the target and drifts sideways.
 */
using UnityEngine;

public class PointAndGo : MonoBehaviour
{
    public Vector3 target;
    public float speed = 10;
    public float range = 3;
    private void Start()
    {
        SetTarget(new Vector3(-0.09f, 0,6.69f));    //sets target position
    }
 
    void Update()
    {
        if (Vector3.Distance(transform.position, target) < range)
        {
            transform.LookAt(target);
            transform.Translate(Vector3.right * (Time.deltaTime/5));
        }
        else
        {
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target, step);
        }
    }
 
    public void SetTarget(Vector3 pos)
    {
        // The height is pinned at 0.243 whatever pos.y is.
        target.Set(pos.x, 0.243f, pos.z);
    }
}
