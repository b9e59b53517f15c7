/*
 * Declares an Enemy subtype with no members of its own, so it inherits all behaviour from Enemy
 * unchanged.
 */
using UnityEngine;

public class EnemyZombieFake : Enemy
{

}
