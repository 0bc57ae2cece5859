/*
 * Works out a built weapon's damage, attack speed and player-speed stats and shows them on its
 * stat panel. Run must be called first. It gathers the parent ConstructWeapon, the handle and
 * blade renderers, BladeDamage and the player object "Cyrus", then calls UpdateStats once. After
 * that, Update writes the panel text a single time. While the weapon is held, it pushes the stats
 * into the player's movement and attack every frame. While it is not held, it colours each figure
 * by comparing it with the weapon found under the player.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WeaponDamage : MonoBehaviour
{
    private SpriteRenderer bladeMaterial;
    private SpriteRenderer handleMaterial;
    private ConstructWeapon constructWeapon;
    private PlayerAttack playerAttack;
    private PlayerMovement playerMovement;
    private BladeDamage bladeDamage;
    private GameObject player;
    
    private TextMeshPro damageText;
    private TextMeshPro playerSpeedText;
    private TextMeshPro attackSpeedText;

    /// <summary>
    /// Colour choices: green means this weapon's figure is higher than the player's current weapon,
    /// red means lower, and blue means equal.
    /// </summary>
    private Color green = new Color32(0,145,34,255);
    private Color red = new Color32(198,44,63,255);
    private Color blue = new Color32(50,76,91,255);


    /// <summary>
    /// Set once the panel text has been filled, so the lookups and text writes happen only once.
    /// </summary>
    private bool changedWeaponStats;

    [Header("Weapon Stats")]
    public float attackDamage;
    public float attackSpeed;
    public float playerSpeed;

    /// <summary>
    /// Scratch values shared by the handle and blade passes in UpdateStats.
    /// </summary>
    private float materialAttackDamageModifier;
    private float materialPlayerSpeedModifier;

    public void Run()

    {
        GameObject parentObject = gameObject.transform.parent.gameObject;
        constructWeapon = parentObject.GetComponent<ConstructWeapon>();
        
        handleMaterial = constructWeapon.handle.GetComponentInChildren<SpriteRenderer>();
        bladeMaterial = gameObject.GetComponent<SpriteRenderer>();
        bladeDamage = gameObject.GetComponent<BladeDamage>();
        player = GameObject.Find("Cyrus");
        playerAttack = player.GetComponent<PlayerAttack>();
        playerMovement = player.GetComponent<PlayerMovement>();
        
        UpdateStats();
    }

   
    
    private void UpdateStats()
    {
        // Unity names an instanced material "Name (Instance)", so the suffix is stripped before
        // matching. If a name matches no case, the modifiers keep their earlier values, which
        // start at 0.
        switch (handleMaterial.material.name.Replace(" (Instance)", ""))

        {
            case "Rusty":
                materialAttackDamageModifier = 0;
                materialPlayerSpeedModifier = 0;
                break;
            case "PigIron":
                materialAttackDamageModifier = 1;
                materialPlayerSpeedModifier = 0;
                break;
            case "Bone":
                materialAttackDamageModifier = 2;
                materialPlayerSpeedModifier = 1;
                break;
            case "Bronze":
                materialAttackDamageModifier = 4;
                materialPlayerSpeedModifier = -1;
                break;
                    
                    
            case "Steel":
                materialAttackDamageModifier = 0;
                materialPlayerSpeedModifier = 0;
                break;
            case "Cobalt":
                materialAttackDamageModifier = 0;
                materialPlayerSpeedModifier = 0;
                break;
            case "Peridot":
                materialAttackDamageModifier = 0;
                materialPlayerSpeedModifier = 0;
                break;
            case "Mithril":
                materialAttackDamageModifier = 0;
                materialPlayerSpeedModifier = 0;
                break;
        }
        
        
        // Hilt bonuses combine with the handle modifiers. For example, hilt 2 with a Bronze handle
        // adds 5 + 4 = 9 damage and sets player speed to −1 − 2.5 = −3.5, with attack speed
        // unchanged. A hilt index outside 0–3 adds nothing.
        switch (constructWeapon.chosenHilt)

        {
            case 0:
                attackDamage = attackDamage + 1 + materialAttackDamageModifier;
                attackSpeed = attackSpeed + 3;
                playerSpeed = playerSpeed + materialPlayerSpeedModifier - .5f;
                break;
            case 1:
                attackDamage = attackDamage + 0 + materialAttackDamageModifier;
                attackSpeed = attackSpeed + 8;
                playerSpeed = playerSpeed + materialPlayerSpeedModifier;
                break;
            case 2:
                attackDamage = attackDamage + 5 + materialAttackDamageModifier;
                playerSpeed = playerSpeed + materialPlayerSpeedModifier - 2.5f;
                break;
            case 3:
                attackDamage = attackDamage + 3 + materialAttackDamageModifier;
                attackSpeed = attackSpeed + 4;
                playerSpeed = playerSpeed + materialPlayerSpeedModifier - 1.5f;
                break;

        }
        
 
        // The same material table runs again for the blade, with different values. An unmatched
        // blade name leaves the handle's modifiers in place, so they would be added a second time.
        switch (bladeMaterial.material.name.Replace(" (Instance)", ""))

        {
            case "Rusty":
                materialAttackDamageModifier = 0;
                materialPlayerSpeedModifier = 0;
                break;
            case "PigIron":
                materialAttackDamageModifier = 2;
                materialPlayerSpeedModifier = 0;
                break;
            case "Bone":
                materialAttackDamageModifier = 2;
                materialPlayerSpeedModifier = .5f;
                break;
            case "Bronze":
                materialAttackDamageModifier = 4;
                materialPlayerSpeedModifier = 0;
                break;
            case "Steel":
                materialAttackDamageModifier = 0;
                materialPlayerSpeedModifier = 0;
                break;
            case "Cobalt":
                materialAttackDamageModifier = 0;
                materialPlayerSpeedModifier = 0;
                break;
            case "Peridot":
                materialAttackDamageModifier = 0;
                materialPlayerSpeedModifier = 0;
                break;
            case "Mithril":
                materialAttackDamageModifier = 0;
                materialPlayerSpeedModifier = 0;
                break;

        }
        // The blade adds its own BladeDamage stats on top of the material modifier.
        attackDamage = attackDamage  + bladeDamage.attackDamage + materialAttackDamageModifier;
        attackSpeed = attackSpeed + bladeDamage.attackSpeed;
        playerSpeed = playerSpeed + materialPlayerSpeedModifier + bladeDamage.playerSpeed;
    }

    private void Update()
    {
        // The lookups are retried each frame until the damage and player-speed texts are found.
        // Only then is the flag set.
        if (changedWeaponStats == false)
        {
            damageText = transform.parent.Find("StatsBackground/DamageText").GetComponent<TextMeshPro>();
            
            playerSpeedText = transform.parent.Find("StatsBackground/PlayerSpeedText").GetComponent<TextMeshPro>();
            
            attackSpeedText = transform.parent.Find("StatsBackground/AttackSpeedText").GetComponent<TextMeshPro>();

            if (damageText != null && playerSpeedText != null)
            {
                damageText.text = attackDamage.ToString();
                // Both speed figures are shown as the absolute value of twice the stat. So −3.5
                // reads as 7, and the sign is lost on the panel.
                playerSpeedText.text = Mathf.Abs(playerSpeed * 2f).ToString();
                attackSpeedText.text = Mathf.Abs(attackSpeed * 2f).ToString();
                changedWeaponStats = true;
            }
        }
        
        
        
        if (constructWeapon.isHeld == true)
        {
            // Player speed is an offset from a base move speed of 9.
            playerMovement.moveSpeed = 9 + playerSpeed;
            // Each point of attack speed cuts 0.1 from a 0.8 attack duration, with a floor of
            // 0.05. Attack speed 3 gives 0.5, while 8 gives 0 and is raised to 0.05.
            playerAttack.totalDuration = Mathf.Max(0.05f, 0.8f - (attackSpeed / 10));

        }
            
        else
        {
            // This finds the first WeaponDamage under the player, which is the weapon this one is
            // compared against.
            WeaponDamage playerWeaponDamage = player.transform.GetComponentInChildren<WeaponDamage>();
            
            if (playerWeaponDamage != null)
            {
                if (playerWeaponDamage.attackDamage < attackDamage)
                {
                    damageText.color = green;
                }
                else if (playerWeaponDamage.attackDamage > attackDamage)
                {
                    damageText.color = red;
                }
                else
                {
                    damageText.color = blue;
                }
                
                // A higher playerSpeed counts as better here even when both values are negative.
                // For example, −0.5 against −2.5 shows green.
                if (playerWeaponDamage.playerSpeed < playerSpeed)
                {
                    playerSpeedText.color = green;
                }
                else if (playerWeaponDamage.playerSpeed > playerSpeed)
                {
                    playerSpeedText.color = red;
                }
                else
                {
                    playerSpeedText.color = blue;
                }
                
                if (playerWeaponDamage.attackSpeed < attackSpeed)
                {
                    attackSpeedText.color = green;
                }
                else if (playerWeaponDamage.attackSpeed > attackSpeed)
                {
                    attackSpeedText.color = red;
                }
                else
                {
                    attackSpeedText.color = blue;
                }
            }
        }
    }
}
