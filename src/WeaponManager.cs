using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class WeaponManager : MonoBehaviour {

    /// <summary>
    /// This counts the weapons unlocked, starting with the knife at 1.
    /// </summary>
    public static int posInUnlockArr = 1; // tracks position in unlocked weapons
    public GameObject[] weapons;
    private GameObject[] inMemWeapons; // an array of in memory game objects
    private static Dictionary<string, PlayerWeapon> weaponStats; // in memory sets of weapon stats

    /// <summary>
    /// This is static, so every WeaponManager shares one selection index.
    /// </summary>
    private static int posInWeaponsArr; // current player weapon, referenced indirectly through this array

    [SerializeField]
    private PlayerWeapon primaryWeapon;
    public Transform weaponHolder; // where to display in scene

    private PlayerWeapon currentWeapon;
    private WeaponGraphics currentWeaponGraphics;

    void Start()
    {
        /* Adding weapons to the player-controlled in-memory Array of GameObjects,
         * and setting their location to that of the playerholder - children of playerholder */
        inMemWeapons = new GameObject[4]; // there are 3 weapons & a knife
        // The weapons array needs at least four prefabs, or this indexing throws.
        inMemWeapons[0] = Instantiate(weapons[0], this.weaponHolder.position, this.weaponHolder.rotation);
        inMemWeapons[1] = Instantiate(weapons[1], this.weaponHolder.position, this.weaponHolder.rotation);
        inMemWeapons[2] = Instantiate(weapons[2], this.weaponHolder.position, this.weaponHolder.rotation);
        inMemWeapons[3] = Instantiate(weapons[3], this.weaponHolder.position, this.weaponHolder.rotation);

        /* Adding all weapon attributes to the dictionary */
        weaponStats = new Dictionary<string, PlayerWeapon>(); // dictionary of weaapon names corresponding to stat-storing objects

        weaponStats.Add(inMemWeapons[0].name, new PlayerWeapon
        {
            damage = 5f,
            fireRate = 0f, // no fire rate
            range = 30f,
            weaponGFX = inMemWeapons[0],
            weaponName = inMemWeapons[0].name
        }); // knife

        weaponStats.Add(inMemWeapons[1].name, new PlayerWeapon
        {
            damage = 10f,
            fireRate = 15f,
            range = 60f,
            weaponGFX = inMemWeapons[1],
            weaponName = inMemWeapons[1].name
        }); // pistol

        weaponStats.Add(inMemWeapons[2].name, new PlayerWeapon
        {
            damage = 30f,
            fireRate = 2f,
            range = 50f,
            weaponGFX = inMemWeapons[2],
            weaponName = inMemWeapons[2].name
        }); // m416
        weaponStats.Add(inMemWeapons[3].name, new PlayerWeapon
        {
            damage = 50f,
            fireRate = 0f,
            range = 100f,
            weaponGFX = inMemWeapons[3],
            weaponName = inMemWeapons[3].name
        }); // sniper

        /* Adding all weapons to their parents' hierarchy in-scene */
        foreach (GameObject i in inMemWeapons)
        {
            // Parenting makes the weapons move with the holder.
            i.transform.SetParent(this.weaponHolder.transform);
        }

        /* Equipping knife */
        posInWeaponsArr = 0;
        // Every player starts on the knife at index 0.
        primaryWeapon = weaponStats[inMemWeapons[0].name];
        EquipWeapon(primaryWeapon);
    }

    /* Returning current weapon variables to other classes */
    public PlayerWeapon getCurrentWeapon()
    {
        return this.currentWeapon;
    }

    public WeaponGraphics getCurrentWeaponGraphics()
    {
        return this.currentWeaponGraphics;
    }

    /* Equip weapon by hiding all other weapons and unhiding the one we want */
    void EquipWeapon(PlayerWeapon weapon)
    {
        // Exactly one weapon, the one at posInWeaponsArr, is left active.
        for (int i = 0; i < inMemWeapons.Length; i++)
        {
            if (i == posInWeaponsArr)
            {
                inMemWeapons[i].SetActive(true);
            }
            else
            {
                inMemWeapons[i].SetActive(false);
            }
        }

        // Stats are looked up by the instance's name, so each of the four spawned weapons must
        // have a distinct name, or Add in Start throws on the duplicate key.
        currentWeapon = weaponStats[inMemWeapons[posInWeaponsArr].name];
        currentWeaponGraphics = currentWeapon.weaponGFX.GetComponent<WeaponGraphics>();
        // A missing graphics component is only logged, so callers may receive null.
        if (currentWeaponGraphics == null)
        {
            Debug.Log("No weapon graphics component on curr weapon found...");
        }
    }

    /* Edge case checking for positionsInUnlockdWeaponsArr, as well as proper index
     * management (wrap around if you go too far left or right)
     */
    public void EquipWeaponLeft()
    {
        posInWeaponsArr--;
        if (posInWeaponsArr < 0)
        {
            if (posInUnlockArr <= weapons.Length - 1)
            {
                // Stepping left from the knife jumps to the last unlocked weapon; posInUnlockArr =
                // 1 gives 0, so only the knife stays in hand.
                posInWeaponsArr = posInUnlockArr - 1;
            }
            else
            {
                // If more weapons are unlocked than exist, the wrap target is capped at the last
                // array slot.
                posInWeaponsArr = weapons.Length - 1;
            }
        }
        EquipWeapon(weaponStats[inMemWeapons[posInWeaponsArr].name]);
    }

    public void EquipWeaponRight()
    {
        posInWeaponsArr++;
        // Reaching the slot just past the unlocked weapons wraps back to the knife; with
        // posInUnlockArr = 2 the cycle runs 0, 1, 0.
        if (posInWeaponsArr == posInUnlockArr) // the pos right after the unlocked ones, turn back to the knife
        {
            posInWeaponsArr = 0;
        }
        else // wrap around if we went past the unlocked ones and the end of the array
        {
            // This is a second wrap for when the unlocked count is larger than the array, so the
            // index never passes the last weapon.
            if (posInWeaponsArr > posInUnlockArr && posInWeaponsArr >= weapons.Length)
            {
                posInWeaponsArr = 0;
            }
        }
        EquipWeapon(weaponStats[inMemWeapons[posInWeaponsArr].name]);
    }
}
