using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Uses the same firing rules as the pistol and sniper shoot scripts.
/// </summary>
public class GrenadeLauncherShootScript : MonoBehaviour
{
    public float reloadTime = 1f;  //how long to reload when mag is empty
    public float cooldown = 0.2f;  //cooldown between bullets
    public int clipSize = 5;  //how many bullets in a mag
    public bool useReload;  //should we use reload
    public bool rapidFire;  //is gun rapidfire
    [SerializeField] GameObject bullet;  //object to bullet
    private GameObject muzzleFire;  //object to muszzlefire

    private float nextFireTime;  //private variable to start cooldown
    private int bulletsLeft;  //used to count how many bullets are left in mag

    private void Start()
    {
        bulletsLeft = clipSize;  //fill mag
        // The muzzle flash must be the parent's first child.
        muzzleFire = transform.parent.GetChild(0).gameObject;  //get muzzlefire object
        muzzleFire.SetActive(false);  //should not be active from the start
    }

    private void Update()
    {
        if (rapidFire == true)  //player can hold down and shoot all the bullets at max speed
        {
            // Rapid fire ignores cooldown and fires once per frame while held; at 60 fps a 5-round
            // mag empties in about 5 frames.
            if (Input.GetButton("Fire1") && bulletsLeft > 0)
            {
                Shoot();
                // Without useReload the mag never drains, so ammo is unlimited.
                if (useReload == true) { bulletsLeft--; }
            }
        }
        else  //player has to shoot with mouse clicks
        {
            // GetButtonDown needs a fresh click; holding the button does nothing in this mode.
            if (Input.GetButtonDown("Fire1") && bulletsLeft > 0 && Time.time > nextFireTime)  //assing cooldown
            {
                nextFireTime = Time.time + cooldown;
                Shoot();
                StartCoroutine(ActivateMuzzleFire());
                if (useReload == true) { bulletsLeft--; }
            }
        }

        if (bulletsLeft == 0)  //when mag is empty use bulletsLeft value to never go inside this again during reload time. then call the coroutine
        {
            // -1 fails both > 0 and == 0 until Reload refills the mag after reloadTime.
            --bulletsLeft;
            StartCoroutine(Reload());
        }
    }

    void Shoot()
    {
        Instantiate(bullet, transform.position, transform.rotation);  //instantiate a bullet to player position
    }

    IEnumerator Reload()  //wait reload time and fill mag
    {
        yield return new WaitForSeconds(reloadTime);
        bulletsLeft = clipSize;
    }

    IEnumerator ActivateMuzzleFire()  //turn on muzzlefire for a short moment
    {
        muzzleFire.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        muzzleFire.SetActive(false);
    }
}
