// Stand-in for MonoMod's IL cursor, editing the instructions a Harmony transpiler hands in.
using System;
using System.Collections.Generic;
using System.Linq;
using HarmonyLib;

namespace MonoMod.Cil;

public enum MoveType
{
    After
}

/// <summary>
/// Unlike MonoMod's ILContext, which edits a Cecil method body, this is a list of Harmony
/// instructions.
/// </summary>
public class ILContext(IEnumerable<CodeInstruction> instructions) : List<CodeInstruction>(instructions)
{
    public delegate void Manipulator(ILContext il);
}

public class ILCursor(ILContext il)
{
    private int index;

    // Matches the predicates on consecutive instructions from the cursor.
    public bool TryGotoNext(MoveType moveType, params Func<CodeInstruction, bool>[] predicates)
    {
        for (var start = index; start + predicates.Length <= il.Count; start++)
        {
            if (predicates.Select((match, k) => match(il[start + k])).All(matched => matched))
            {
                index = moveType == MoveType.After ? start + predicates.Length : start;
                return true;
            }
        }
        return false;
    }

    public void EmitDelegate<T>(T callback) where T : Delegate => il.Insert(index++, CodeInstruction.CallClosure(callback));
}

public static class ILPatternMatchingExt
{
    public static bool MatchStfld<T>(this CodeInstruction instr, string name) => instr.StoresField(AccessTools.Field(typeof(T), name));

    public static bool MatchLdfld<T>(this CodeInstruction instr, string name) => instr.LoadsField(AccessTools.Field(typeof(T), name));

    public static bool MatchLdarg(this CodeInstruction instr, int index) => instr.IsLdarg(index);
}
