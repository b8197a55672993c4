/*
 * Serializable weapon stats; fireRate is shots per second, zero or less meaning single shots.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWeapon {

    public string weaponName = "Heavy";
    public float damage = 100f;
    public float range = 10f;
    public float fireRate = 10f;
    public GameObject weaponGFX;
}
