// The host: loads the mod, prints its menu, sets options (Key=true|false), plays scenes.
using System;
using System.Linq;
using System.Reflection;
using BepInEx;
using Menu.Remix.MixedUI;
using SlugBase.Features;

var rainWorld = new RainWorld();
var pluginType = Assembly.Load("GameTweaks").GetTypes().First(type => type.IsDefined(typeof(BepInPlugin)));
// OnEnable must come first: OnModsInit runs only the hooks subscribed by then, and without a
// registered options interface the GUID lookup below throws KeyNotFoundException.
pluginType.GetMethod("OnEnable").Invoke(Activator.CreateInstance(pluginType), null);
rainWorld.OnModsInit();

var options = MachineConnector.RegisteredOIs[pluginType.GetCustomAttribute<BepInPlugin>().GUID];
options.Initialize();
// Items are read in pairs, label then checkbox, or the casts throw; the lazy query is run again
// for each argument over the same element objects.
var rows = options.Tabs[0].items.Chunk(2).Select(row => (label: (OpLabel)row[0], box: (OpCheckBox)row[1]));
foreach (var (label, box) in rows)
    Console.WriteLine($"{label.pos.y}  {label.text}  {box.cfg.key} = {box.cfg.Value}  ({label.description})");
foreach (var arg in args)
{
    var parts = arg.Split('=');
    // An unknown key yields the default tuple with a null box; Key=a=b gives three parts and a
    // bare key gives one, so both are skipped.
    var box = rows.FirstOrDefault(row => row.box.cfg.key == parts[0]).box;
    if (box != null && parts.Length == 2 && bool.TryParse(parts[1], out var value))
        box.cfg.Value = value;
    else
        Console.WriteLine($"skipped {arg}");
}

Player Play(Player player, int frames)
{
    player.input[0].pckp = true;
    for (var frame = 0; frame < frames; frame++)
        player.Update(false);
    return player;
}

// In the stub, eating calls AddQuarterFood when eatMeat reaches 15 and 30, so this prints two
// quarters unless a hook stops the bite.
var eater = Play(new Player { grasps = { [0] = new() { grabbed = new Player { dead = true, Template = { meatPoints = 4 } } } } }, 30);
Console.WriteLine($"dead player held 30 frames: food {eater.food} + {eater.quarterFood}/4");

var specks = new PlayerGraphics.TailSpecks();
var carrier = Play(new Player { graphicsModule = new PlayerGraphics { tailSpecks = specks }, slugOnBack = { slug = new() } }, 30);
Console.WriteLine($"spear growing 30 frames: slug on back {carrier.slugOnBack.HasASlug}, spear {specks.spearProg}");

Console.WriteLine($"getting up on a beam: wiggle {Play(new Player(), 1).wiggle}");

PlayerFeatures.Diet.Characters["Sprout"] = new DietFeature { Corpses = 0.5f };
var corpse = new Creature { dead = true, Template = { meatPoints = 3 } };
// 120 frames give 8 calls; with the diet fix on, each call adds 0.5 owed, so 4 quarter pips reach
// orig: food 1 + 0/4.
var sprout = Play(new Player { SlugCatClass = "Sprout", grasps = { [0] = new() { grabbed = corpse } } }, 120);
Console.WriteLine($"Sprout (corpses 0.5), 8 bites in another campaign: food {sprout.food} + {sprout.quarterFood}/4");
