// Stand-in for the game: only the members used, plainly.
using System;
using System.Collections.Generic;
using Menu.Remix.MixedUI;
using UnityEngine;

public class RainWorld
{
    public InGameTranslator inGameTranslator = new();

    public RainWorld()
    {
        RWCustom.Custom.rainWorld = this;
    }

    public void OnModsInit() => On.RainWorld.Run(this, self => { });
}

public class InGameTranslator
{
    /// <summary>
    /// Text comes back unchanged here; the game's translator returns it in the chosen language.
    /// </summary>
    public string Translate(string text) => text;
}

public static class ModManager
{
    public static bool MMF;
}

public static class MachineConnector
{
    public static readonly Dictionary<string, OptionInterface> RegisteredOIs = new();

    public static void SetRegisteredOI(string modID, OptionInterface oi) => RegisteredOIs.Add(modID, oi);
}

public class PhysicalObject
{
    public GraphicsModule graphicsModule;
}

public class GraphicsModule
{
}

public class PlayerGraphics : GraphicsModule
{
    public TailSpecks tailSpecks;

    public class TailSpecks
    {
        public float spearProg;

        public void setSpearProgress(float progress) => spearProg = progress;
    }
}

public class CreatureTemplate
{
    public int meatPoints;
}

public class Creature : PhysicalObject
{
    public Grasp[] grasps = new Grasp[2];
    public CreatureTemplate Template = new();
    public bool dead;

    public class Grasp
    {
        public PhysicalObject grabbed;
    }
}

public class RainWorldGame
{
    public string StoryCharacter;
}

public class Room
{
    public RainWorldGame game;
}

public class Player : Creature
{
    public InputPackage[] input = new InputPackage[1];
    public int eatMeat, food, quarterFood;
    public bool forceFeetToHorizontalBeamTile, straightUpOnHorizontalBeam;
    public float wiggle;
    public SpearOnBack spearOnBack;
    public SlugOnBack slugOnBack = new();
    public string SlugCatClass = "White";
    public Room room = new() { game = new() { StoryCharacter = "White" } };

    public struct InputPackage
    {
        public bool pckp;
    }

    public class SpearOnBack
    {
        public bool HasASpear;
        public int counter;
    }

    public class SlugOnBack
    {
        public Player slug;
        public int counter;

        public bool HasASlug => slug != null;
    }

    /// <summary>
    /// Update here handles only the held pickup button and UpdateAnimation, far less than the
    /// game's Player.Update.
    /// </summary>
    public void Update(bool eu) => On.Player.Run(this, eu, (self, _) => self.OwnUpdate());

    private void OwnUpdate()
    {
        if (input[0].pckp)
        {
            var hand = ModManager.MMF && !(grasps[0]?.grabbed is Creature) && grasps[1]?.grabbed is Creature ? 1 : 0;
            if (grasps[hand]?.grabbed is Creature { dead: true } meal && meal.Template.meatPoints > 0 && ++eatMeat % 15 == 0)
                AddQuarterFood();
            var freeHand = Array.IndexOf(grasps, null);
            if (slugOnBack.HasASlug && ++slugOnBack.counter >= 20 && freeHand >= 0)
            {
                grasps[freeHand] = new Grasp { grabbed = slugOnBack.slug };
                slugOnBack = new();
            }
            if (spearOnBack?.HasASpear == true)
                spearOnBack.counter++;
            if ((graphicsModule as PlayerGraphics)?.tailSpecks is { } specks)
                specks.setSpearProgress(Math.Min(1f, specks.spearProg + 0.05f));
        }
        UpdateAnimation();
    }

    public void AddQuarterFood() => On.Player.Run(this, self =>
    {
        self.food += ++self.quarterFood / 4;
        self.quarterFood %= 4;
    });

    // The test follows the store at once, as the mod's IL pattern expects.
    public void UpdateAnimation()
    {
        wiggle = 1f;
        forceFeetToHorizontalBeamTile = true;
        if (straightUpOnHorizontalBeam)
            wiggle = 0f;
    }
}

namespace RWCustom
{
    public static class Custom
    {
        public static RainWorld rainWorld;
    }
}

namespace JollyCoop
{
    public static class JollyCustom
    {
        public static void Log(string message) => Console.WriteLine(message);
    }
}
