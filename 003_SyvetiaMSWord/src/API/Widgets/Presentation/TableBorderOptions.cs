/*
 * Table border sides as bit flags; AllOuter is 15, AllInner 48 and All 63, so combinations can be
 * tested with HasFlag.
 */
using System;

namespace Syvetia.MSWord.API.Widgets.Presentation
{
    [Flags]
    public enum TableBorderOptions
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        Left = 4,
        Right = 8,
        InnerHorizontal = 16,
        InnerVertical = 32,

        AllOuter = Top | Bottom | Left | Right,
        AllInner = InnerHorizontal | InnerVertical,
        All = AllOuter | AllInner
    }
}
