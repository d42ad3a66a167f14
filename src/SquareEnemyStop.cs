/*
 * Checks whether a colliding object is tagged "SQUARE" and takes no action either way.
 */
using UnityEngine;

public class SquareEnemyStop : MonoBehaviour
{
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "SQUARE")
        {
        }
    }

  
}
