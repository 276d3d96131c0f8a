/*
 * Loads the plugin once for all tests and captures standard and error output in one shared log. It
 * then drives stub players frame by frame with each option switched, and checks food, the slug on
 * the back, tail spear progress and wiggle. The options and ModManager.MMF are static and shared
 * across tests, so the option tests set the values they rely on before playing.
 */
using System;
using System.Linq;
using GameTweaks_melraria;
using Menu.Remix.MixedUI;
using SlugBase.Features;
using Xunit;

public class PluginTests
{
    private static readonly System.IO.StringWriter Log = new();
    private static readonly RainWorld Game = new();

    /// <summary>
    /// Output is redirected before OnEnable so the INIT line is captured.
    /// </summary>
    static PluginTests()
    {
        Console.SetOut(Log);
        Console.SetError(Log);
        new Plugin().OnEnable();
        Game.OnModsInit();
    }

    private static Player Play(Player player, int frames, string campaign = "White")
    {
        player.room.game.StoryCharacter = campaign;
        player.input[0].pckp = true;
        for (var frame = 0; frame < frames; frame++)
            player.Update(false);
        return player;
    }

    [Fact]
    public void LoadingRegistersOptionsAndLogsASecondInit()
    {
        Assert.IsType<Options>(MachineConnector.RegisteredOIs[Plugin.MOD_ID]);
        Assert.Contains("[melraria.gametweaks] : INIT", Log.ToString());
        // The stub registers with Dictionary.Add, so registering the mod ID again throws
        // ArgumentException; the test only checks that its name reaches the log.
        Game.OnModsInit();
        Assert.Contains("ArgumentException", Log.ToString());
    }

    [Fact]
    public void MenuHasFourRowsBoundToTheirOptions()
    {
        var menu = new Options();
        menu.Initialize();
        var rows = menu.Tabs[0].items.Chunk(2).Select(row => (label: (OpLabel)row[0], box: (OpCheckBox)row[1]));
        // Rows run 50 apart, from 500 down to 350.
        Assert.Equal("General 500 Spearmaster SlugOnBack fix RetrieveSlugFix True 450 Straight up on beams StraightUpOnBeams False " +
            "400 Don't eat dead slugs DontEatDeadSlugs True 350 Slugbase diet fix FixQuarterFood True", string.Join(" ",
            rows.Select(row => $"{row.box.pos.y} {row.label.text} {row.box.cfg.key} {row.box.cfg.Value}").Prepend(menu.Tabs[0].name)));
        Assert.All(rows, row => Assert.Equal((row.label.pos.y, row.label.description), (row.box.pos.y, row.box.description)));
    }

    [Theory]
    [InlineData(true, 0, 0)]
    [InlineData(false, 0, 2)]
    [InlineData(true, 1, 0)]
    public void DontEatDeadSlugsStopsEatingAHeldDeadPlayer(bool on, int handWithMmf, int quarters)
    {
        Options.DontEatDeadSlugs.Value = on;
        ModManager.MMF = handWithMmf == 1;
        var dead = new Player { dead = true, Template = { meatPoints = 4 } };
        // Off: eatMeat hits 15 and 30, giving two quarters. With MMF on and hand 0 empty, the stub
        // eats from hand 1.
        var player = Play(new Player { grasps = { [handWithMmf] = new() { grabbed = dead } } }, 30);
        // Reset before the assert, so a failing case still leaves MMF off for the other tests.
        ModManager.MMF = false;
        Assert.Equal((quarters, 4), (player.quarterFood, dead.Template.meatPoints));
    }

    [Theory]
    [InlineData(true, false, true, 1f)]
    [InlineData(false, false, false, 1f)]
    [InlineData(true, true, false, 0f)]
    public void RetrieveSlugFixKeepsTheSlugOnTheBackOrResetsTheTailSpear(bool on, bool spearOnBack, bool slugOnBack, float spear)
    {
        Options.RetrieveSlugFix.Value = on;
        var specks = new PlayerGraphics.TailSpecks();
        // Without hooks, the stub moves the slug to the free hand at frame 20, and spear progress
        // reaches its cap of 1 well before frame 30.
        var player = Play(new Player { graphicsModule = new PlayerGraphics { tailSpecks = specks }, slugOnBack = { slug = new() },
            spearOnBack = new() { HasASpear = spearOnBack } }, 30);
        Assert.Equal((slugOnBack, spear), (player.slugOnBack.HasASlug, specks.spearProg));
    }

    [Theory]
    [InlineData(true, 0f)]
    [InlineData(false, 1f)]
    public void StraightUpOnBeamsStopsTheWiggle(bool on, float wiggle)
    {
        Options.StraightUpOnBeams.Value = on;
        // One frame is enough, since UpdateAnimation sets wiggle afresh on each call.
        Assert.Equal(wiggle, Play(new Player(), 1).wiggle);
    }

    [Theory]
    [InlineData(true, "White", 3)]
    [InlineData(true, "Sprout", 7)]
    [InlineData(false, "White", 7)]
    public void DietFixGivesCorpsesTheCharactersMultiplierInOtherCampaigns(bool on, string campaign, int quarters)
    {
        Options.FixQuarterFood.Value = on;
        PlayerFeatures.Diet.Characters["Sprout"] = new DietFeature { Corpses = 0.5f };
        var corpse = new Creature { dead = true, Template = { meatPoints = 3 } };
        // 105 frames make 7 calls; in White with the fix, orig runs on calls 2, 4 and 6 for 3
        // quarters, with 0.5 left owed.
        var player = Play(new Player { SlugCatClass = "Sprout", grasps = { [0] = new() { grabbed = corpse } } }, 105, campaign);
        Assert.Equal(quarters, player.food * 4 + player.quarterFood);
    }
}
