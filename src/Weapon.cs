/*
 * Applies melee damage: when this trigger touches a Human-tagged object that has
 * AICharacterControl, it passes a hit flag, the damage for currentWeapon and the weapon itself to
 * setGotHitStatus.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {

    public Weapons currentWeapon;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Human")
        {
            AICharacterControl target = other.GetComponent<AICharacterControl>();
            if (target != null)
            {
                target.setGotHitStatus(true, getHittingDamage(), currentWeapon);
            }
        }
    }
    /// <summary>
    /// Hands deal 25, feet 35, bat and baton 50, Ranch 70 and Dager 100; any value outside these
    /// members, such as a cast int, falls back to 50.
    /// </summary>
    private int getHittingDamage()
    {
        switch (currentWeapon)
        {
            case Weapons.Left_Hand:
                {
                    return 25;
                }
            case Weapons.Right_Hand:
                {
                    return 25;
                }
            case Weapons.Left_Foot:
                {
                    return 35;
                }
            case Weapons.Right_Foot:
                {
                    return 35;
                }
            case Weapons.Bat:
                {
                    return 50;
                }
            case Weapons.Baton:
                {
                    return 50;
                }
            case Weapons.Ranch:
                {
                    return 70;
                }
            case Weapons.Dager:
                {
                    return 100;
                }
        }
        return 50;
    }


    /// <summary>
    /// Declaration order sets the values 0 to 7, so Bat is 4.
    /// </summary>
    public enum Weapons
    {
        Left_Hand,
        Right_Hand,
        Left_Foot,
        Right_Foot,
        Bat,
        Baton,
        Ranch,
        Dager
    };
}
