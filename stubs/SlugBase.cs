// Stand-in for the SlugBase mod's player features, which the host gives characters.
using System.Collections.Generic;

namespace SlugBase.Features;

public class PlayerFeature<T>
{
    public readonly Dictionary<string, T> Characters = new();

    public bool TryGet(Player player, out T value) => Characters.TryGetValue(player.SlugCatClass, out value);
}

public class DietFeature
{
    public float Corpses;
}

public static class PlayerFeatures
{
    public static readonly PlayerFeature<DietFeature> Diet = new();
}
