/*
 * Parses a depth and two hilt numbers, builds a room holding a MaterialHolder and the player, and
 * builds two weapons: one parented under the player and one with no parent. Main runs every
 * MaterialChooser, then every blade's WeaponDamage.Run, then sends one Update to each blade, and
 * finally prints the materials, stats, label text and colours, and the player's two fields. Main
 * and the tests reach every part by the child names that BuildWeapon gives, so renaming a child
 * breaks those lookups.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the room, the player and two weapons, runs the scripts, sends one
/// frame's Update and prints what they computed.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int depth = 0, heldHilt = 0, groundHilt = 0;
        // The checks short-circuit, so a wrong argument count or any non-integer prints the usage
        // line and exits with code 1 before anything is built.
        if (args.Length != 3 || !int.TryParse(args[0], out depth) || !int.TryParse(args[1], out heldHilt) || !int.TryParse(args[2], out groundHilt))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- <depth> <held hilt> <ground hilt>");
            return 1;
        }

        GameObject player = BuildRoom(depth);
        // The held weapon comes first, and the ground weapon is the one with a null holder.
        // BuildWeapon sets isHeld from whether a holder was given.
        GameObject[] weapons = { BuildWeapon(heldHilt, player.transform), BuildWeapon(groundHilt, null) };
        // Both weapons get their handle and blade materials before any WeaponDamage runs, because
        // the tests show that stats depend on those material names.
        foreach (GameObject weapon in weapons)
        {
            weapon.transform.Find("Handle").GetComponent<MaterialChooser>().Run();
            weapon.transform.Find("Blade").GetComponent<MaterialChooser>().Run();
        }
        foreach (GameObject weapon in weapons)
        {
            weapon.transform.Find("Blade").GetComponent<WeaponDamage>().Run();
        }
        foreach (GameObject weapon in weapons)
        {
            // SendMessage calls a parameterless Update on each blade component that has one,
            // whether public or private, standing in for one engine frame.
            weapon.transform.Find("Blade").gameObject.SendMessage("Update");
        }

        foreach (GameObject weapon in weapons)
        {
            ConstructWeapon construct = weapon.GetComponent<ConstructWeapon>();
            Transform blade = weapon.transform.Find("Blade");
            WeaponDamage stats = blade.GetComponent<WeaponDamage>();
            Console.WriteLine($"{weapon.name}: hilt {construct.chosenHilt}, handle {construct.handle.GetComponent<SpriteRenderer>().material.name}, blade {blade.GetComponent<SpriteRenderer>().material.name}");
            Console.WriteLine($"  attackDamage {stats.attackDamage}, attackSpeed {stats.attackSpeed}, playerSpeed {stats.playerSpeed}");
            foreach (string label in new[] { "DamageText", "PlayerSpeedText", "AttackSpeedText" })
            {
                TextMeshPro text = weapon.transform.Find("StatsBackground/" + label).GetComponent<TextMeshPro>();
                Console.WriteLine($"  {label} \"{text.text}\" {text.color}");
            }
        }
        // Both player fields keep their default of 0 unless something sets them during the Update
        // above.
        Console.WriteLine($"Cyrus: moveSpeed {player.GetComponent<PlayerMovement>().moveSpeed}, totalDuration {player.GetComponent<PlayerAttack>().totalDuration}");
        return 0;
    }

    /// <summary>
    /// The RoomManager with its MaterialHolder at that depth, and the player "Cyrus", whom it
    /// returns.
    /// </summary>
    public static GameObject BuildRoom(int depth)
    {
        // The tests look this object up with GameObject.Find("RoomManager"), which returns the
        // newest object of that name, so each BuildRoom call replaces the holder they see.
        MaterialHolder holder = new GameObject("RoomManager").AddComponent<MaterialHolder>();
        holder.currentDepth = depth;
        // Entry takes its arguments in this order: name, startValue, endValue, exponentialStart,
        // exponentialEnd, fadeOutValue, doesInverse, intervalValue. The weight is left at 0.
        holder.negativeMaterials = new List<MaterialData>
        {
            Entry("Rusty", 10, 2, 1, 10, 2, false, 0),
            Entry("PigIron", 2, 8, 1, 6, 2, true, 5),
            Entry("Bone", 0, 6, 4, 10, 6, false, 0),
            Entry("Bronze", 0, 5, 7, 10, 5, false, 0),
        };
        // The tests read this list when the depth is greater than 10 and read the negative list
        // otherwise.
        holder.positiveMaterials = new List<MaterialData>
        {
            Entry("Steel", 10, 3, 11, 20, 3, false, 0),
            Entry("Cobalt", 2, 8, 11, 15, 3, true, 4),
            Entry("Peridot", 0, 6, 13, 20, 6, false, 0),
            Entry("Mithril", 0, 5, 16, 20, 5, false, 0),
        };
        GameObject player = new GameObject("Cyrus");
        player.AddComponent<PlayerMovement>();
        player.AddComponent<PlayerAttack>();
        return player;
    }

    public static MaterialData Entry(string name, int startValue, int endValue, int exponentialStart, int exponentialEnd, int fadeOutValue, bool doesInverse, int intervalValue)
    {
        // Each entry gets its own new Material named after the entry, so a drawn material can be
        // matched to its entry by reference.
        return new MaterialData { material = new Material { name = name }, startValue = startValue, endValue = endValue, exponentialStart = exponentialStart, exponentialEnd = exponentialEnd, fadeOutValue = fadeOutValue, doesInverse = doesInverse, intervalValue = intervalValue };
    }

    /// <summary>
    /// A weapon with its handle, its blade and its stat labels; held when it lies under a holder.
    /// </summary>
    public static GameObject BuildWeapon(int chosenHilt, Transform holder)
    {
        GameObject weapon = new GameObject(holder == null ? "Ground weapon" : "Held weapon");
        // The parent setter adds the weapon to the holder's children. A null holder leaves the
        // weapon with no parent.
        weapon.transform.parent = holder;
        ConstructWeapon construct = weapon.AddComponent<ConstructWeapon>();
        construct.chosenHilt = chosenHilt;
        construct.isHeld = holder != null;
        construct.handle = Child(weapon, "Handle");
        construct.handle.AddComponent<SpriteRenderer>();
        construct.handle.AddComponent<MaterialChooser>();

        GameObject blade = Child(weapon, "Blade");
        blade.AddComponent<SpriteRenderer>();
        blade.AddComponent<MaterialChooser>();
        // These base stats are 5, 2 and 1. The stat cases in the tests are built on top of them.
        BladeDamage bladeDamage = blade.AddComponent<BladeDamage>();
        bladeDamage.attackDamage = 5;
        bladeDamage.attackSpeed = 2;
        bladeDamage.playerSpeed = 1;
        blade.AddComponent<WeaponDamage>();

        // The three labels sit under StatsBackground so that paths like
        // "StatsBackground/DamageText" resolve through Transform.Find.
        GameObject background = Child(weapon, "StatsBackground");
        Child(background, "DamageText").AddComponent<TextMeshPro>();
        Child(background, "PlayerSpeedText").AddComponent<TextMeshPro>();
        Child(background, "AttackSpeedText").AddComponent<TextMeshPro>();
        return weapon;
    }

    /// <summary>
    /// Creates a named object and parents it, which is what makes the name lookups work.
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
