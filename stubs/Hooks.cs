// Stand-in for the loader's hook classes: On hooks wrap a body; IL hooks rewrite a method through Harmony.
using System;
using System.Collections.Generic;
using HarmonyLib;
using MonoMod.Cil;

namespace On
{
    internal static class Hooks
    {
        // Each hook's orig calls the next older hook, the oldest's the body.
        internal static O Wrap<H, O>(H hooks, O body, Func<H, O, O> wrap) where H : Delegate
        {
            foreach (H hook in hooks?.GetInvocationList() ?? new Delegate[0])
                body = wrap(hook, body);
            return body;
        }
    }

    public static class RainWorld
    {
        public delegate void orig_OnModsInit(global::RainWorld self);

        public static event Action<orig_OnModsInit, global::RainWorld> OnModsInit;

        internal static void Run(global::RainWorld self, orig_OnModsInit body) =>
            Hooks.Wrap(OnModsInit, body, (hook, orig) => s => hook(orig, s))(self);
    }

    public static class Player
    {
        public delegate void orig_Update(global::Player self, bool eu);

        public delegate void orig_AddQuarterFood(global::Player self);

        public static event Action<orig_Update, global::Player, bool> Update;

        public static event Action<orig_AddQuarterFood, global::Player> AddQuarterFood;

        internal static void Run(global::Player self, bool eu, orig_Update body) =>
            Hooks.Wrap(Update, body, (hook, orig) => (s, e) => hook(orig, s, e))(self, eu);

        internal static void Run(global::Player self, orig_AddQuarterFood body) =>
            Hooks.Wrap(AddQuarterFood, body, (hook, orig) => s => hook(orig, s))(self);
    }
}

namespace IL
{
    public static class Player
    {
        private static ILContext.Manipulator updateAnimation;

        public static event ILContext.Manipulator UpdateAnimation
        {
            add
            {
                updateAnimation += value;
                new Harmony("IL.Player").Patch(AccessTools.Method(typeof(global::Player), nameof(UpdateAnimation)),
                    transpiler: new HarmonyMethod(typeof(Player), nameof(Transpiler)));
            }
            // Removing drops the manipulator from the list but keeps the Harmony patch; MonoMod's
            // IL events undo the hook when a handler is removed.
            remove => updateAnimation -= value;
        }

        private static IEnumerable<CodeInstruction> Transpiler(IEnumerable<CodeInstruction> instructions)
        {
            var il = new ILContext(instructions);
            updateAnimation?.Invoke(il);
            return il;
        }
    }
}
