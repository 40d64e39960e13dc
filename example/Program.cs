// Plays the mod loader's part (loads the plug-in) and a player's (reloads a gun once).
using System.Globalization;
using GameNetcodeStuff;
using LethalCompanyAmmoTinPiggyVarietyCompat;
using PiggyVarietyMod.Patches;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
new GameObject().AddComponent<ModAmmoTinPVComMain>();

PlayerControllerB player = new PlayerControllerB { ItemSlots = args.Skip(1).Select(ToItem).ToArray() };
dynamic gun = args[0] == "m4" ? new M4Item() : new RevolverItem();
gun.playerHeldBy = player;
Console.WriteLine($"reloaded: {gun.ReloadedGun()}, ammoSlotToUse: {gun.ammoSlotToUse}");
foreach (GrabbableObject item in player.ItemSlots)
{
    Console.WriteLine(item == null ? "(empty)" : $"{item.itemProperties.itemName}: {item.insertedBattery.charge}");
}

// NAME:CHARGE, or "" for an empty slot
static GrabbableObject ToItem(string arg) => arg == "" ? null : new GrabbableObject
{
    itemProperties = new Item { itemName = arg[..arg.LastIndexOf(':')] },
    insertedBattery = new Battery { charge = float.Parse(arg[(arg.LastIndexOf(':') + 1)..]) }
};
