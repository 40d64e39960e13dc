using BepInEx;
using BepInEx.Configuration;
using GameNetcodeStuff;
using HarmonyLib;
using PiggyVarietyMod.Patches;

namespace LethalCompanyAmmoTinPiggyVarietyCompat
{
    /// <summary>
    /// Runs after the revolver's own reload check, so regular ammo is always used before any tin
    /// charge.
    /// </summary>
    [HarmonyPatch(typeof(RevolverItem))]
    public class RevolverItemPatches
    {
        [HarmonyPatch("ReloadedGun")]
        [HarmonyPostfix]
        public static void Postfix(RevolverItem __instance, ref bool __result)
        {
            // Only steps in when the game found no usable ammo, so a normal reload never touches a
            // tin.
            if (!__result)
            {
                for (int i = 0; i < __instance.playerHeldBy.ItemSlots.Length; i++)
                {
                    if (__instance.playerHeldBy.ItemSlots[i] != null)
                    {
                        if (__instance.playerHeldBy.ItemSlots[i].itemProperties.itemName == "Ammo Tin")
                        {
                            // A tin holding less than one drain cost is skipped. With 12 reloads
                            // per tin, a tin at 0.05 charge gives nothing.
                            // The tolerance absorbs float rounding, so a full tin gives every reload.
                            if (__instance.playerHeldBy.ItemSlots[i].insertedBattery.charge >= ModAmmoTinPVComMain.revolverDrainCost - 0.0001f)
                            {
                                __instance.playerHeldBy.ItemSlots[i].insertedBattery.charge -= ModAmmoTinPVComMain.revolverDrainCost;
                                __result = true;
                                __instance.ammoSlotToUse = 100;
                                // Stops at the first tin that can pay, so one reload drains only
                                // one tin.
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
