/*
 * Returns a pooled particle effect to the "Effect" pool after its particles finish, checking every
 * half second from each spawn.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;

public class FX_AutoDespawn : MonoBehaviour 
{
    void OnSpawned()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.5f);

            // Passing true also counts child particle systems.
            if(!GetComponent<ParticleSystem>().IsAlive(true))
            {
                PoolManager.Pools["Effect"].Despawn(transform);
                break;
            }
        }
    }


}
