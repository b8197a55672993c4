/*
 * Effect references playerShoot reads when firing: flash, hit effect, casing prefab, spawn point.
 */
using UnityEngine;

public class WeaponGraphics : MonoBehaviour {

    public ParticleSystem muzzleFlash;
    public GameObject hitEffect;

    public GameObject bullet; // Casing 
    public Transform bulletSpawn;
}
