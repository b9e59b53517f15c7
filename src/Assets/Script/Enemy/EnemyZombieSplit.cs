/*
 * An enemy type that adds nothing to its Enemy base class.
 */
using UnityEngine;

public class EnemyZombieSplit : Enemy
{
}
