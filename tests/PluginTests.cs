/*
 * Checks the plug-in by loading it as the loader does and then calling the gun stubs' ReloadedGun
 * methods. Each test first calls Load to replace the config file, so the costs that Load leaves in
 * ModAmmoTinPVComMain come from that text. Gun builds an M4Item or a RevolverItem held by a player
 * with the given slots. The tests expect regular ammo to be used first and tins only when none is
 * found. They also expect a tin to lose 1/count of its charge on each reload.
 */
using GameNetcodeStuff;
using LethalCompanyAmmoTinPiggyVarietyCompat;
using PiggyVarietyMod.Patches;
using UnityEngine;
using Xunit;

// The tests share the config file and the static costs: none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

public class PluginTests
{
    /// <summary>
    /// The stub's BaseUnityPlugin builds this path from the plug-in's BepInPlugin GUID, so the two
    /// must agree.
    /// </summary>
    private const string ConfigPath = "BepInEx/config/gardano.lethalcompany.ammotinPVCom.cfg";

    // Loads the plug-in as the loader does, with this config text or no config file.
    private static ModAmmoTinPVComMain Load(string config = null)
    {
        Directory.CreateDirectory("BepInEx/config");
        // Deleting first makes each call start with only the given text, or with no file, rather
        // than with what an earlier test left.
        File.Delete(ConfigPath);
        if (config != null)
        {
            File.WriteAllText(ConfigPath, config);
        }
        return new GameObject().AddComponent<ModAmmoTinPVComMain>();
    }

    /// <summary>
    /// The lines use Bind's "key = value" form under the [Reloads] section, so Bind reads these
    /// values back instead of writing defaults.
    /// </summary>
    private static string Counts(int rifle, int revolver) =>
        $"[Reloads]\nTotal M4(Rifle) Reloads from Full Ammo Tin = {rifle}\nTotal Revolver Reloads from Full Ammo Tin = {revolver}\n";

    private static GrabbableObject Item(float charge, string name = "Ammo Tin") =>
        new GrabbableObject { itemProperties = new Item { itemName = name }, insertedBattery = new Battery { charge = charge } };

    private static dynamic Gun(string name, params GrabbableObject[] slots)
    {
        dynamic gun = name == "m4" ? new M4Item() : new RevolverItem();
        gun.playerHeldBy = new PlayerControllerB { ItemSlots = slots };
        return gun;
    }

    [Fact]
    public void LoadingWritesTheMissingDefaultsAndHidesItsObject()
    {
        Assert.Equal(HideFlags.HideAndDontSave, Load().gameObject.hideFlags);
        string config = File.ReadAllText(ConfigPath);
        Assert.Contains("## If an Ammo Tin is full, this is the possible amount of reloads you can get.", config);
        Assert.Contains(Counts(2, 12).Split('\n')[1], config);
        Assert.Contains(Counts(2, 12).Split('\n')[2], config);
        Assert.Equal(0.5f, ModAmmoTinPVComMain.m4DrainCost);
        Assert.Equal(1f / 12, ModAmmoTinPVComMain.revolverDrainCost);
    }

    [Fact]
    public void LoadingReadsTheCountsThatAreSet()
    {
        // With 4 rifle reloads per tin, one reload costs 1/4, so a full tin drops from 1 to 0.75.
        Load(Counts(4, 6));
        GrabbableObject tin = Item(1);
        Assert.True(Gun("m4", tin).ReloadedGun());
        Assert.Equal(0.75f, tin.insertedBattery.charge);
        Assert.Equal(1f / 6, ModAmmoTinPVComMain.revolverDrainCost);
    }

    [Theory]
    [InlineData("m4", 0.5f)]
    [InlineData("revolver", 11f / 12)]
    public void GunReloadsFromATin(string name, float chargeAfter)
    {
        Load();
        GrabbableObject tin = Item(1);
        dynamic gun = Gun(name, tin);
        Assert.True(gun.ReloadedGun());
        Assert.Equal(100, gun.ammoSlotToUse);
        Assert.Equal(chargeAfter, tin.insertedBattery.charge);
    }

    [Theory]
    [InlineData("m4", "Rifle Magazine", 0.4f, 0.5f)]
    [InlineData("revolver", "Revolver Ammo", 0.05f, 11f / 12)]
    public void RegularAmmoFirstThenTheFirstTinThatCanPay(string name, string ammo, float shortCharge, float chargeAfter)
    {
        Load();
        // Slot 5 holds regular ammo, slot 2 a tin below one reload's cost, and slots 3 and 4 full
        // tins.
        GrabbableObject[] slots = { null, Item(1, "Flashlight"), Item(shortCharge), Item(1), Item(1), Item(1, ammo) };
        dynamic gun = Gun(name, slots);
        Assert.True(gun.ReloadedGun());
        Assert.Equal(5, gun.ammoSlotToUse);
        // The first three slots hold no regular ammo, and 0.4 < 0.5 or 0.05 < 1/12, so the short
        // tin cannot pay.
        Assert.False(Gun(name, slots[..3]).ReloadedGun());
        Assert.True(Gun(name, slots[..5]).ReloadedGun());
        // Only slot 3 changed: the first reload used regular ammo, and the second took from the
        // first full tin.
        Assert.Equal(new[] { 1f, shortCharge, chargeAfter, 1f, 1f }, Array.ConvertAll(slots[1..], item => item.insertedBattery.charge));
    }

    [Theory]
    [InlineData("m4")]
    [InlineData("revolver")]
    public void AFullTinGivesExactlyTheSetCount(string name)
    {
        // Trying every count up to 24 checks that repeated subtraction of 1/count stops after
        // exactly count reloads.
        for (int count = 1; count <= 24; count++)
        {
            Load(Counts(count, count));
            dynamic gun = Gun(name, Item(1));
            int reloads = 0;
            while (gun.ReloadedGun())
            {
                reloads++;
            }
            Assert.Equal(count, reloads);
        }
    }
}
