/*
 * Turns native records, quoted key/value text, operand codes and running processes into managed
 * data, and supplies the values for an account page (PairParser, for quoted key/value text, now
 * stands in PairParser.cs). ItemExtensions reads packed bits from
 * ItemData.jel or tests fixed numeric ranges of Operand codes (ProcessScanner, which lists the
 * running processes, now stands in ProcessScanner.cs). AccountViewModel starts loading the PIN
 * in its constructor and shows a resource placeholder until that finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

/// <summary>
/// Keeps three operands and, on Visit, passes one of them to aeez: ajr when the instruction's mtp
/// is Area, ajq for Line, and ajp for any other kind.
/// </summary>
internal sealed class TierSelector : TableEntry
{
    private readonly Operand ajp;

    private readonly Operand ajq;

    private readonly Operand ajr;

    public TierSelector(Operand logic, Operand line, Operand area)
    {
        this.ajp = logic;
        this.ajq = line;
        this.ajr = area;
    }

    public override void Visit(Instruction code, ref CodeWriter2 state)
    {
        ref Instruction.InstructionState ptr = ref code.mqz;
        if (ptr.mtp == OperandKind.Area)
        {
            state.aeez(this.ajr);
            return;
        }
        if (ptr.mtp == OperandKind.Line)
        {
            state.aeez(this.ajq);
            return;
        }
        state.aeez(this.ajp);
    }
}

/// <summary>
/// ItemData.jel holds two uints per Operand, and these methods read the second, at index 2t+1. Bits
/// 0-2 hold the category, bits 17, 18 and 19 are single flags, bits 20-23 hold the group, and bits
/// 24-31 hold an ItemSlot used as an index into LookupTables2.aagh. The range tests use (uint)(t -
/// a) &lt;= n, which is true exactly when a &lt;= t &lt;= a+n, because codes below a wrap to large
/// values.
/// </summary>
public static class ItemExtensions
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ItemCategory GetCategory(this Operand t)
    {
        uint[] list = ItemData.jel;
        int num = (int)t * 2 + 1;
        // The unsigned compare also rejects a negative index, for example one produced by a
        // negative Operand value.
        if ((uint)num >= (uint)list.Length)
        {
            ThrowHelpers.ThrowOutOfRange12();
        }
        return (ItemCategory)(int)(list[num] & 7U);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ItemVariant[] GetVariants(this Operand t)
    {
        uint[] list = ItemData.jel;
        int num = (int)t * 2 + 1;
        if ((uint)num >= (uint)list.Length)
        {
            ThrowHelpers.ThrowOutOfRange12();
        }
        ItemSlot slot = (ItemSlot)(int)(list[num] >> 24 & 255U);
        return LookupTables2.aagh[(int)slot];
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ElementKind2 GetGroup(this Operand t)
    {
        uint[] list = ItemData.jel;
        int num = (int)t * 2 + 1;
        if ((uint)num >= (uint)list.Length)
        {
            ThrowHelpers.ThrowOutOfRange12();
        }
        return (ElementKind2)(int)(list[num] >> 20 & 15U);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasFlag20(this Operand t)
    {
        uint[] list = ItemData.jel;
        int num = (int)t * 2 + 1;
        if ((uint)num >= (uint)list.Length)
        {
            ThrowHelpers.ThrowOutOfRange12();
        }
        return (list[num] & 524288U) != 0U;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasFlag18(this Operand t)
    {
        uint[] list = ItemData.jel;
        int num = (int)t * 2 + 1;
        if ((uint)num >= (uint)list.Length)
        {
            ThrowHelpers.ThrowOutOfRange12();
        }
        return (list[num] & 262144U) != 0U;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasFlag17(this Operand t)
    {
        uint[] list = ItemData.jel;
        int num = (int)t * 2 + 1;
        if ((uint)num >= (uint)list.Length)
        {
            ThrowHelpers.ThrowOutOfRange12();
        }
        return (list[num] & 131072U) != 0U;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsGroupOne(this Operand t)
    {
        // Covers codes 1854 to 1901, which are 48 codes forming 16 triples.
        bool flag = (uint)((int)t - 1854) <= 47U;
        return flag;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsGroupTwo(this Operand t)
    {
        // Covers codes 159 to 206, the block matched one-to-one with 1854 to 1901 by ToAlternate
        // and ToPrimary.
        bool flag = (uint)((int)t - 159) <= 47U;
        return flag;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsGroupThree(this Operand t)
    {
        bool flag = (uint)((int)t - 699) <= 2U;
        return flag;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsGroupFour(this Operand t)
    {
        bool flag = (uint)((int)t - 694) <= 2U;
        return flag;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsGroupThreeOrFour(this Operand t)
    {
        if ((uint)((int)t - 699) <= 2U)
        {
            return true;
        }
        bool flag = (uint)((int)t - 694) <= 2U;
        return flag;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsGroupSix(this Operand t)
    {
        // Covers 697 and 698, the two codes between the 694 and 699 triples.
        bool flag = (uint)((int)t - 697) <= 1U;
        return flag;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsGroupSeven(this Operand t)
    {
        bool flag = (uint)((int)t - 691) <= 2U;
        return flag;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsGroupEight(this Operand t)
    {
        bool flag = (uint)((int)t - 312) <= 1U;
        return flag;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsGroupNine(this Operand t)
    {
        bool flag = (uint)((int)t - 763) <= 2U;
        return flag;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsGroupTen(this Operand t)
    {
        bool flag = (uint)((int)t - 766) <= 2U;
        return flag;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsGroupEleven(this Operand t)
    {
        bool flag = (uint)((int)t - 757) <= 2U;
        return flag;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsGroupTwelve(this Operand t)
    {
        bool flag = (uint)((int)t - 760) <= 2U;
        return flag;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static ItemKind2 GetKind(this Operand t)
    {
        return ToKind(t);
    }

    /// <summary>
    /// Each of the three 48-code blocks (1854, 159 and 1169) maps a triple to one kind from 1 to 16
    /// via offset/3+1; for example 1860 has offset 6 and gives 3. Codes 1902 to 1917 map to
    /// offset+1. Codes 657 to 663 give 6 and codes 664 to 670 give 5. Anything else gives default,
    /// which is 0.
    /// </summary>
    public static ItemKind2 ToKind(this Operand t)
    {
        uint num = (uint)((int)t - 1854);
        if (num <= 47u)
        {
            return (ItemKind2)(int)(num / 3u + 1u);
        }
        num = (uint)((int)t - 159);
        if (num <= 47u)
        {
            return (ItemKind2)(int)(num / 3u + 1u);
        }
        num = (uint)((int)t - 1169);
        if (num <= 47u)
        {
            return (ItemKind2)(int)(num / 3u + 1u);
        }
        num = (uint)((int)t - 1902);
        if (num <= 15u)
        {
            return (ItemKind2)(int)(num + 1u);
        }
        num = (uint)((int)t - 657);
        if (num <= 6u)
        {
            return (ItemKind2)6;
        }
        num = (uint)((int)t - 664);
        if (num <= 6u)
        {
            return (ItemKind2)5;
        }
        return default;
    }

    /// <summary>
    /// When a 48-code block matches, num keeps that code's offset for the final step. Adjacent
    /// triples swap: 1854 (triple 0) gives 1857, and 1857 (triple 1) gives 1854. Codes 1902 to 1917
    /// swap with their neighbour through XOR 1, so 1902 pairs with 1903. In 657 to 670, adding 7
    /// modulo 14 swaps the two seven-code halves, so 657 pairs with 664. Other codes come back
    /// unchanged.
    /// </summary>
    public static Operand GetOpposite(this Operand t)
    {
        uint num = (uint)((int)t - 1854);
        if (num > 47u)
        {
            num = (uint)((int)t - 159);
            if (num > 47u)
            {
                num = (uint)((int)t - 1169);
                if (num > 47u)
                {
                    num = (uint)((int)t - 1902);
                    if (num <= 15u)
                    {
                        return (Operand)(int)((num ^ 1u) + 1902u);
                    }
                    num = (uint)((int)t - 657);
                    if (num <= 13u)
                    {
                        return (Operand)(int)(657u + (num + 7u) % 14u);
                    }
                    return t;
                }
            }
        }
        if ((num / 3u & 1u) != 0u)
        {
            return (Operand)((int)t - 3);
        }
        return (Operand)((int)t + 3);
    }

    /// <summary>
    /// Moves a code from the 1854 block to the same offset in the 159 block (1860 gives 165), and
    /// from 694-696 to 699-701. ToPrimary below is the exact inverse, and other codes pass through
    /// unchanged.
    /// </summary>
    public static Operand ToAlternate(this Operand t)
    {
        uint num = (uint)((int)t - 1854);
        if (num <= 47u)
        {
            return (Operand)(int)(num + 159u);
        }
        num = (uint)((int)t - 694);
        if (num <= 2u)
        {
            return (Operand)(int)(num + 699u);
        }
        return t;
    }

    public static Operand ToPrimary(this Operand t)
    {
        uint num = (uint)((int)t - 159);
        if (num <= 47u)
        {
            return (Operand)(int)(num + 1854u);
        }
        num = (uint)((int)t - 699);
        if (num <= 2u)
        {
            return (Operand)(int)(num + 694u);
        }
        return t;
    }

    /// <summary>
    /// True for either 48-code block that ToAlternate and ToPrimary pair; the 1169 block is not
    /// included.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsPairedGroup(this Operand t)
    {
        bool flag = (uint)((int)t - 159) <= 47U;
        if (flag)
        {
            return true;
        }
        bool flag2 = (uint)((int)t - 1854) <= 47U;
        return flag2;
    }
}
