using UnityEngine;

public class WeaponManagerScript : MonoBehaviour
{
    [SerializeField] GameObject startingWeapon;  //starting weapon
    public GameObject[] weaponPickups;  //public reference for static weaponPickups
    private static GameObject[] staticPickups;  //list for pickups that could drop
    private static int weaponPickupsCount;

    private void Start()
    {
        weaponPickupsCount = weaponPickups.Length;
        // Static copies let enemies roll drops without a reference; the last manager to start sets
        // them.
        staticPickups = weaponPickups;  //reference for static weaponPickups
        if (startingWeapon == null)  //check if null
        {
            Debug.Log("No starting weapon set!");
            return;
        }
        Instantiate(startingWeapon);  //instantiate starting weapon
    }

    public static void RollWeaponDrop(Vector3 pos)
    {
        // Int Range gives 0 to 99, so each pickup has a 1% chance; with 3 pickups there is a 3%
        // drop chance in all.
        int weaponIndex = Random.Range(0, 100);  //rand drop
        if(weaponIndex < weaponPickupsCount)
        {
            Instantiate(staticPickups[weaponIndex], pos, Quaternion.identity);  //if drop instantiate chosen weapon pickup object to the position
        }
    }
}
