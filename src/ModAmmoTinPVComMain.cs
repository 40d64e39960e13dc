/*
 * Reads two reload counts from the BepInEx config and turns each into a drain cost per reload, the
 * share of a full Ammo Tin's charge that one reload uses. The M4 and revolver ReloadedGun
 * postfixes subtract these static costs from a carried tin. Awake sets the costs before it applies
 * the patches.
 */
using BepInEx.Configuration;
using BepInEx.Logging;
using GameNetcodeStuff;
using HarmonyLib;
using UnityEngine;
using BepInEx;

namespace LethalCompanyAmmoTinPiggyVarietyCompat
{
    [BepInPlugin(GUID, ModName, Version)]
    public class ModAmmoTinPVComMain : BaseUnityPlugin
    {
        public const string Version = "1.0.1";
        public const string ModName = "Ammo Tin Piggys Variety Compatability";
        public const string GUID = "gardano.lethalcompany.ammotinPVCom";
        public static ManualLogSource Log;

        public static int maxM4Reloads = 2;
        /// <summary>
        /// These defaults match the config defaults, giving 0.5 and about 0.083 until Awake
        /// replaces them.
        /// </summary>
        public static float m4DrainCost = (1f / maxM4Reloads);

        public static int maxRevolverReloads = 12;
        public static float revolverDrainCost = (1f / maxRevolverReloads);

        private Harmony _Harmony = new Harmony(GUID);
        private void Awake()
        {
            // Config for the M4 (Rifle) to say how many reloads are possible
            maxM4Reloads = Config.Bind<int>("Reloads",
                "Total M4(Rifle) Reloads from Full Ammo Tin",
                2,
                "If an Ammo Tin is full, this is the possible amount of reloads you can get.").Value;
            // Float division, so 4 reloads gives 0.25 per reload, and 0 gives infinity, which no
            // tin's charge can reach.
            m4DrainCost = (1f / maxM4Reloads);

            // Config for the Revolver to say how many reloads are possible
            maxRevolverReloads = Config.Bind<int>("Reloads",
                "Total Revolver Reloads from Full Ammo Tin",
                12,
                "If an Ammo Tin is full, this is the possible amount of reloads you can get.").Value;
            revolverDrainCost = (1f / maxRevolverReloads);


            // Applies every HarmonyPatch class in this assembly, including both gun postfixes.
            _Harmony.PatchAll();
            gameObject.hideFlags = HideFlags.HideAndDontSave;
        }
    }
}
