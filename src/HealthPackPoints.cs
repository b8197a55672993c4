/*
 * Pickup state DetectCollision reads: health, explosion prefab and explosion spawn point.
 */
using UnityEngine;

public class HealthPackPoints : MonoBehaviour
{
    //particle
    public GameObject explosion;
    public Transform explodeSpot;

    public float health = 100f;
}
