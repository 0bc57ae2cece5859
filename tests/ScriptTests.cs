/*
 * Each test builds a new room and new weapons through Program. Earlier objects stay in
 * GameObject's static list, but Find returns the newest one. The tests check which material list a
 * depth draws from, the weights at depth 5, the stats for given hilts and material names, the
 * colours of the ground weapon's labels, and the player fields set by a held weapon.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The scripts run in the example's own scene. GameObject.Find is global, so every test stays in
/// this one class, whose tests xunit runs one at a time.
/// </summary>
public class ScriptTests
{
    /// <summary>
    /// The list boundary falls between depths 10 and 11. Rusty is expected to weigh 2, which is its
    /// endValue at its exponentialEnd of 10. Steel is expected to weigh 10, which is its startValue
    /// at its exponentialStart of 11.
    /// </summary>
    [Theory]
    [InlineData(10, 2f)]
    [InlineData(11, 10f)]
    public void MaterialIsDrawnFromTheDepthsList(int depth, float firstWeight)
    {
        Transform blade = Program.BuildWeapon(0, Program.BuildRoom(depth).transform).transform.Find("Blade");
        MaterialHolder holder = GameObject.Find("RoomManager").GetComponent<MaterialHolder>();
        List<MaterialData> list = depth > 10 ? holder.positiveMaterials : holder.negativeMaterials;
        blade.GetComponent<MaterialChooser>().Run();
        Assert.Equal(firstWeight, list[0].weight);
        Assert.Contains(list, m => m.material == blade.GetComponent<SpriteRenderer>().material);
    }

    [Fact]
    public void WeightsFollowTheCurveAndTheFloors()
    {
        MaterialChooser chooser = Program.BuildWeapon(0, Program.BuildRoom(5).transform).transform.Find("Blade").GetComponent<MaterialChooser>();
        MaterialHolder holder = GameObject.Find("RoomManager").GetComponent<MaterialHolder>();
        // Expected weights at depth 5: BelowStart gets 0 because depth 5 is below its
        // exponentialStart of 6. Curve gets 2.5 at the midpoint of its 0..10 range. EaseBack gets
        // 7.5 and FadeOut gets 3.
        holder.negativeMaterials = new List<MaterialData>
        {
            Program.Entry("BelowStart", 0, 10, 6, 10, 0, false, 0),
            Program.Entry("Curve", 0, 10, 0, 10, 0, false, 0),
            Program.Entry("EaseBack", 0, 8, 0, 4, 0, true, 4),
            Program.Entry("FadeOut", 0, 8, 0, 4, 3, false, 0),
        };
        chooser.Run();
        Assert.Equal(new[] { 0f, 2.5f, 7.5f, 3f }, holder.negativeMaterials.Select(m => m.weight));

        // The same zero-weight entry is expected to get 0 at index 0 but 0.5 and 0.1 at indices 2
        // and 3, so the floor depends on the entry's position in the list.
        holder.negativeMaterials[2] = Program.Entry("BelowStart", 0, 10, 6, 10, 0, false, 0);
        holder.negativeMaterials[3] = Program.Entry("BelowStart", 0, 10, 6, 10, 0, false, 0);
        chooser.Run();
        Assert.Equal(new[] { 0f, 2.5f, 0.5f, 0.1f }, holder.negativeMaterials.Select(m => m.weight));
    }

    [Theory]
    [InlineData(3, "Bone (Instance)", "Bronze", 14f, 6f, 0.5f)]
    [InlineData(0, "Glass", "Rusty", 6f, 5f, 0.5f)]
    [InlineData(7, "Bronze", "Rusty", 5f, 2f, 1f)]
    [InlineData(2, "Bronze", "Rusty", 14f, 2f, -2.5f)]
    public void WeaponStatsFollowTheSwitches(int hilt, string handle, string blade, float attackDamage, float attackSpeed, float playerSpeed)
    {
        // BuildRoom runs only so that a RoomManager exists. This weapon has no holder and gets no
        // Update.
        Program.BuildRoom(5);
        WeaponDamage stats = Arm(Program.BuildWeapon(hilt, null), handle, blade);
        Assert.Equal(new[] { attackDamage, attackSpeed, playerSpeed }, new[] { stats.attackDamage, stats.attackSpeed, stats.playerSpeed });
    }

    [Fact]
    public void GroundWeaponLabelsAreColouredAgainstTheHeldOne()
    {
        // The held weapon is armed first so that the ground weapon's Update has something to
        // compare against.
        Arm(Program.BuildWeapon(0, Program.BuildRoom(5).transform), "Rusty", "Rusty");
        GameObject ground = Program.BuildWeapon(0, null);
        Arm(ground, "Bronze", "Rusty").gameObject.SendMessage("Update");
        // The expected colours are converted from Color32, with each byte divided by 255.
        Assert.Equal(("10", (Color)new Color32(0, 145, 34, 255)), Label(ground, "DamageText"));
        Assert.Equal(("1", (Color)new Color32(198, 44, 63, 255)), Label(ground, "PlayerSpeedText"));
        Assert.Equal(("10", (Color)new Color32(50, 76, 91, 255)), Label(ground, "AttackSpeedText"));
    }

    [Theory]
    [InlineData(0, 9.5f, 0.3f)]
    [InlineData(1, 10f, 0.05f)]
    public void HeldWeaponSetsThePlayersSpeedAndSwing(int hilt, float moveSpeed, float totalDuration)
    {
        GameObject player = Program.BuildRoom(5);
        Arm(Program.BuildWeapon(hilt, player.transform), "Rusty", "Rusty").gameObject.SendMessage("Update");
        Assert.Equal(moveSpeed, player.GetComponent<PlayerMovement>().moveSpeed);
        // The duration is compared to five decimal places because float arithmetic may not give
        // exactly 0.3 or 0.05.
        Assert.Equal(totalDuration, player.GetComponent<PlayerAttack>().totalDuration, 5);
    }

    /// <summary>
    /// Sets materials by name instead of running MaterialChooser, so the stats depend only on the
    /// names given.
    /// </summary>
    private static WeaponDamage Arm(GameObject weapon, string handle, string blade)
    {
        weapon.transform.Find("Handle").GetComponent<SpriteRenderer>().material = new Material { name = handle };
        weapon.transform.Find("Blade").GetComponent<SpriteRenderer>().material = new Material { name = blade };
        WeaponDamage stats = weapon.transform.Find("Blade").GetComponent<WeaponDamage>();
        stats.Run();
        return stats;
    }

    /// <summary>
    /// Returns the label's text and colour as one tuple, so a single Assert.Equal checks both.
    /// </summary>
    private static (string, Color) Label(GameObject weapon, string name)
    {
        TextMeshPro label = weapon.transform.Find("StatsBackground/" + name).GetComponent<TextMeshPro>();
        return (label.text, label.color);
    }
}
