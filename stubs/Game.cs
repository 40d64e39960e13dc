// Stand-in for the game's player and items: only the fields that src/ reads and writes.
namespace GameNetcodeStuff
{
    public class PlayerControllerB
    {
        // null for an empty slot
        public GrabbableObject[] ItemSlots;
    }
}

public class GrabbableObject
{
    public GameNetcodeStuff.PlayerControllerB playerHeldBy;
    public Item itemProperties;
    public Battery insertedBattery;
}

public class Item
{
    public string itemName;
}

public class Battery
{
    public float charge;
}
