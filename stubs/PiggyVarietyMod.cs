// Stand-in for the gun mod's rifle and revolver: each gun's own reload check, which looks for
// that gun's regular ammo in the holder's slots.
using System.Runtime.CompilerServices;

namespace PiggyVarietyMod.Patches;

public class M4Item : GrabbableObject
{
    public int ammoSlotToUse = -1;

    // Not inlined, so that every call runs the Harmony patch.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ReloadedGun() => Ammo.Find(this, "Rifle Magazine", ref ammoSlotToUse);
}

public class RevolverItem : GrabbableObject
{
    public int ammoSlotToUse = -1;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ReloadedGun() => Ammo.Find(this, "Revolver Ammo", ref ammoSlotToUse);
}

internal static class Ammo
{
    internal static bool Find(GrabbableObject gun, string ammoName, ref int ammoSlotToUse)
    {
        int slot = Array.FindIndex(gun.playerHeldBy.ItemSlots, item => item?.itemProperties.itemName == ammoName);
        if (slot >= 0)
        {
            ammoSlotToUse = slot;
        }
        return slot >= 0;
    }
}
