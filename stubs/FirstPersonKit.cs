// Stand-in for the first-person kit: the player's input state, weapon, hit points and the
// enemies' hit points, plain, each with one way in for what the world would do.
using UnityEngine;

public class InputControl : MonoBehaviour
{
    public WeaponBehavior weapon;
    public bool firing, reloading, sprinting, forward, toggled;
    public int grenadesThrown, gunNumber;

    /// <summary>
    /// A press fires one round of the player's weapon.
    /// </summary>
    public void FirePressed(bool check)
    {
        firing = check;
        if (check)
        {
            weapon.Fire();
        }
    }

    public void ReloadPressed(bool check)
    {
        reloading = check;
        if (check)
        {
            weapon.Reload();
        }
    }

    public void SprintButtonPressed(bool check)
    {
        sprinting = check;
    }

    public void ForwardButtonPressed(bool check)
    {
        forward = check;
    }

    public void TogglePressed()
    {
        toggled = !toggled;
    }

    public void GrendadePressed()
    {
        grenadesThrown++;
    }

    public void SwitchGunsPressed(int gun)
    {
        gunNumber = gun;
    }
}

public class WeaponBehavior : MonoBehaviour
{
    public delegate void BulletsCount(string bulletsCount);
    public static event BulletsCount UpdateBulletsCount;
    public int bulletsPerClip = 30, bulletsLeft = 30;

    public void Fire()
    {
        if (bulletsLeft > 0)
        {
            bulletsLeft--;
            ReportBullets();
        }
    }

    public void Reload()
    {
        bulletsLeft = bulletsPerClip;
        ReportBullets();
    }

    void ReportBullets()
    {
        if (UpdateBulletsCount != null)
        {
            UpdateBulletsCount(bulletsLeft.ToString());
        }
    }
}

public class PlayerWeapons : MonoBehaviour
{
    public int firstWeapon;
}

public class FPSPlayer : MonoBehaviour
{
    public delegate void HealthPoints(float normalizedHp);
    public static event HealthPoints UpdateHealthPoints;
    public delegate void HpButton();
    public static event HpButton ShowHpButton;
    public float hitPoints = 100f, maximumHitPoints = 100f;
    public bool crosshairEnabled = true;

    public void OffCrossHair()
    {
        crosshairEnabled = false;
    }

    /// <summary>
    /// A hit, which the example can type.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        hitPoints -= damage;
        ReportHealth();
        if (ShowHpButton != null)
        {
            ShowHpButton();
        }
    }

    public void HealPlayer(float healAmount, bool isHitPoint)
    {
        hitPoints = System.Math.Min(hitPoints + healAmount, maximumHitPoints);
        ReportHealth();
    }

    void ReportHealth()
    {
        if (UpdateHealthPoints != null)
        {
            UpdateHealthPoints(hitPoints / maximumHitPoints);
        }
    }
}

public class CharacterDamage : MonoBehaviour
{
    public delegate void Died();
    public static event Died EnemyDied;
    public float hitPoints = 100f;

    /// <summary>
    /// A hit, which the example can type: the one that brings the hit points to 0 hides the enemy.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        if (hitPoints <= 0)
        {
            return;
        }
        hitPoints -= damage;
        if (hitPoints <= 0)
        {
            gameObject.SetActive(false);
            if (EnemyDied != null)
            {
                EnemyDied();
            }
        }
    }
}
