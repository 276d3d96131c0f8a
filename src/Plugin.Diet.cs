using System.Runtime.CompilerServices;

namespace GameTweaks_melraria;

internal partial class Plugin
{
    // Quarter pips each player is owed from corpses: a bite adds diet.Corpses, the fraction waits for the next.
    private static readonly ConditionalWeakTable<Player, StrongBox<float>> CorpseQuartersOwed = new();

    /// <summary>
    /// Player.AddQuarterFood hook. Applies a SlugBase character's corpse diet multiplier in other campaigns.
    /// </summary>
    /// <param name="orig">The original On-hooked method.</param>
    /// <param name="self">The Player class instance.</param>
    private static void Player_AddQuarterFood(On.Player.orig_AddQuarterFood orig, Player self)
    {
        if (Options.FixQuarterFood.Value && self.eatMeat > 0 && self.room.game.StoryCharacter != self.SlugCatClass &&
            SlugBase.Features.PlayerFeatures.Diet.TryGet(self, out var diet))
        {
            var owed = CorpseQuartersOwed.GetOrCreateValue(self);
            owed.Value += diet.Corpses;
            for (; owed.Value >= 1f; owed.Value--)
                orig(self);
        }
        else
            orig(self);
    }
}
