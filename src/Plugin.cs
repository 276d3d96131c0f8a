using System;
using BepInEx;
using BepInEx.Logging;


namespace GameTweaks_melraria;

[BepInPlugin(MOD_ID, MOD_NAME, MOD_VERSION)]
internal partial class Plugin : BaseUnityPlugin
{
    public const string MOD_ID = "melraria.gametweaks";
    public const string MOD_NAME = "Wren's game tweaks";
    public const string MOD_VERSION = "0.1.0";

    internal static bool ShowLogs = true;

    // Logging
    public static ManualLogSource Logger { get; internal set; }

    public static Plugin instance;

    public Options configOptions;

    // Any hooks must be applied in this method
    public void OnEnable()
    {
        Logger = base.Logger;
        instance = this;
        On.RainWorld.OnModsInit += RainWorld_OnModsInit;
        On.Player.AddQuarterFood += Player_AddQuarterFood;
        On.Player.Update += Player_Update;
        IL.Player.UpdateAnimation += IL_Player_UpdateAnimation;
    }

    /// <summary>
    /// RainWorld.OnModsInit hook. Performs mod options menu setup.
    /// </summary>
    /// <param name="orig">The original On-hooked method.</param>
    /// <param name="self">The RainWorld class instance.</param>
    private void RainWorld_OnModsInit(
        On.RainWorld.orig_OnModsInit orig,
        RainWorld self)
    {
        orig(self);

        try
        {
            configOptions = new Options();
            MachineConnector.SetRegisteredOI(MOD_ID, configOptions);
            Log("INIT");
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Log message to the game log.
    /// </summary>
    /// <param name="text">Message to log.</param>
    public static void Log(params object[] text)
    {
        if (!ShowLogs) return;
        var message = $"[{MOD_ID}] : ";

        // create log output
        foreach (var line in text)
        {
            message += line.ToString();
            message += " ";
        }

        JollyCoop.JollyCustom.Log(message);
    }

    /// <summary>
    /// Log exception to the plugin logger.
    /// </summary>
    /// <param name="ex">Exception thrown.</param>
    public static void LogException(Exception ex)
    {
        if (!ShowLogs || Logger == null)
            return;

        Logger.LogError(ex);
    }

    /// <summary>
    /// Player.Update hook. Dispatches mod code to perform different subroutines per-frame.
    /// </summary>
    /// <param name="orig">The original On-hooked method.</param>
    /// <param name="self">The Player class instance.</param>
    /// <param name="eu">Even-update flag, passed to the original method.</param>
    private static void Player_Update(
        On.Player.orig_Update orig,
        Player self,
        bool eu)
    {
        // This runs before orig so that eatMeat and the grabbed player's meatPoints are zeroed
        // before the frame's eating logic reads them.
        CreatureTemplate heldTemplate = null;
        var heldMeatPoints = 0;
        if (Options.DontEatDeadSlugs.Value)
        {
            //when inpt.pckp, never eat dead players.
            var gidx = 0;//check for grasp0
            // With MMF the hand used is the second one when the first holds no creature but the
            // second does; otherwise the first hand is checked.
            if (ModManager.MMF && (self.grasps[0] == null || !(self.grasps[0].grabbed is Creature)) &&
                self.grasps[1] != null && self.grasps[1].grabbed is Creature) gidx = 1;//check for grasp1
            // Only acts while pickup is held, which is the input that drives eating.
            if (self.input[0].pckp && self.grasps[gidx] != null)//if grasping
            {
                if (self.grasps[gidx].grabbed is Player)//if grabbing a player
                {
                    Log("grabbed is Player, prevent eating");
                    self.eatMeat = 0;
                    heldTemplate = (self.grasps[gidx].grabbed as Player).Template;
                    heldMeatPoints = heldTemplate.meatPoints;
                    heldTemplate.meatPoints = 0;
                }
            }
        }
        
        orig(self, eu);
        if (heldTemplate != null)
            heldTemplate.meatPoints = heldMeatPoints;
        
        // Runs after orig so it overrides the spear and back-slug progress the frame just
        // computed.
        if (Options.RetrieveSlugFix.Value)
        {
            var tailSpecks = (self.graphicsModule as PlayerGraphics)?.tailSpecks;
            // While a spear is being drawn from the back, the tail-speck spear progress is reset
            // to zero.
            if (tailSpecks != null && self.spearOnBack!= null && self.spearOnBack.HasASpear && self.spearOnBack.counter > 0)
            {
                tailSpecks.setSpearProgress(0f);
            }
            else if (tailSpecks != null && tailSpecks.spearProg > 0f && self.slugOnBack.HasASlug)
            {
                self.slugOnBack.counter = 0;
            }
        }
    }

    /// <summary>
    /// Player.UpdateAnimation IL patch. Forces the straight-up stance on horizontal beams when enabled.
    /// </summary>
    /// <param name="il">The IL code context.</param>
    private static void IL_Player_UpdateAnimation(MonoMod.Cil.ILContext il)
    {
        var c = new MonoMod.Cil.ILCursor(il);

        // Go to the point where we want to extend the code
        if (c.TryGotoNext(MonoMod.Cil.MoveType.After, 
                i => i.MatchStfld<Player>("forceFeetToHorizontalBeamTile"), 
                i => i.MatchLdarg(0), 
                i => i.MatchLdfld<Player>("straightUpOnHorizontalBeam")))
        {
            // Takes the loaded field value off the stack and pushes it ORed with the option, so
            // enabling it forces the straight stance but never clears a true value.
            c.EmitDelegate<Func<bool, bool>>(orig => orig || Options.StraightUpOnBeams.Value);
        }
    }
}
