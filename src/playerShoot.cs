using UnityEngine;

/// <summary>
/// Shooting reads weapons from a WeaponManager on this object.
/// </summary>
[RequireComponent(typeof(WeaponManager))]

public class playerShoot : MonoBehaviour {

    [SerializeField]
    private Camera playerCamera;

    [SerializeField]
    private LayerMask mask;

    private WeaponManager weaponManager;

    public AudioSource sound;

    // Use this for initialization
    void Start () {
        if (playerCamera == null)
        {
            Debug.Log("No camera is referenced... IN: PlayerShoot");
        }

        weaponManager = GetComponent<WeaponManager>();

    }
	
	// Update is called once per frame
	void Update () {
        // Don't do methods if the player has a free cursor
        if (PlayerController.cursorIsFree == true)
        {
            // No weapon switching or firing while the cursor is free; a release still stops the
            // automatic fire.
            if (Input.GetButtonUp("Fire1")) { CancelInvoke("Shoot"); }
            return;
        }

        // Q and E step through unlocked weapons; only one works per frame.
        if (Input.GetKeyDown(KeyCode.Q) )
        {
            Debug.Log("Position in arr: " + WeaponManager.posInUnlockArr);
            weaponManager.EquipWeaponLeft();
        }
        else if (Input.GetKeyDown(KeyCode.E))
        {
            Debug.Log("Position in arr: " + WeaponManager.posInUnlockArr);
            weaponManager.EquipWeaponRight();
        }


        currentWeapon = weaponManager.getCurrentWeapon();

        if (currentWeapon == null) { Debug.Log("Got some issues"); }

        // A fire rate of zero or less means one shot per click; higher rates keep firing while the
        // button is held.
        if (currentWeapon.fireRate <= 0.0f){
            if (Input.GetButtonDown("Fire1")){
                Shoot();
            }
        }else if(Input.GetButtonDown("Fire1")){
            // Fires immediately, then every 1/fireRate seconds; for example 10 gives a shot every
            // 0.1 s.
            InvokeRepeating("Shoot", 0f, 1f / currentWeapon.fireRate);
        }
        if (Input.GetButtonUp("Fire1")){
            // Automatic fire stops when the button is released, whatever weapon is now in hand.
            CancelInvoke("Shoot");
        }
    }


    private PlayerWeapon currentWeapon;

    void Shoot(){

        // Play particle effect
        sound.PlayOneShot(sound.clip);
        weaponManager.getCurrentWeaponGraphics().muzzleFlash.Play();

        WeaponGraphics curWeaponGraphics = weaponManager.getCurrentWeaponGraphics();
        GameObject bullet = Instantiate<GameObject>(curWeaponGraphics.bullet, 
                               curWeaponGraphics.bulletSpawn.position, curWeaponGraphics.bulletSpawn.rotation);

        // The spawned bullet flies forward at 40 units per second and is removed after 1.5
        // seconds.
        bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * 40.0f;
        Destroy(bullet, 1.5f);

        RaycastHit _hit;

        //Shoot Toward player forward.
        // Hit paramater is stored in _hit
        if (Physics.Raycast(playerCamera.transform.position, playerCamera.transform.forward, out _hit, currentWeapon.range, mask)){
            
            // On a hit the visible bullet is removed sooner, after 0.5 seconds.
            if (bullet != null) { Destroy(bullet, 0.5f); }

            // The hit effect faces out along the surface normal.
            GameObject _hitEffect = Instantiate<GameObject>(weaponManager.getCurrentWeaponGraphics().hitEffect, _hit.point, Quaternion.LookRotation(_hit.normal));
            Destroy(_hitEffect, 2f);
        }
    }
}
