/*
 * An enemy projectile type that adds nothing to EnemyBullet.
 */
using UnityEngine;

public class ZombieBullet : EnemyBullet 
{
}
