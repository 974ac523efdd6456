using UnityEngine;

/// <summary>
/// Subclasses own their health and call Death with their point value when it reaches zero.
/// </summary>
public abstract class EnemyManager : MonoBehaviour  //parent abstract class used for both enemy types
{
    public abstract void Hit();  //method declaration for subclasses

    /// <summary>
    /// Score, drop roll and level count all run before Destroy, which only takes effect after this
    /// frame.
    /// </summary>
    public void Death(int points)  //not abstract since we can use the same method for subclasses
    {
        ScoreManagerScript.ModifyScorePoints(points);  //increase score points
        WeaponManagerScript.RollWeaponDrop(transform.position);  //roll percentages at position
        LevelManagerScript.EnemyDied();  //count down the enemies left in the level
        Destroy(gameObject);  //destroys this gameobject
    }
}
