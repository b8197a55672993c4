/*
 * Holds a single public health value, editable in the Inspector.
 */
using UnityEngine;

public class Health : MonoBehaviour {

    public float health;

}
