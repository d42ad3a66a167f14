/*
 * Lets other code remove an enemy from the scene by destroying its object.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public void KillEnemy()
    {
        Destroy(gameObject);
    }
}
