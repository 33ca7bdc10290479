/*
 * Holds resource key strings for the confirmation prompts about deleting and about changing the
 * font, plus an empty unit initializer method.
 */
using Borland.Delphi.System;
using KeyboardLayoutEditor;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Graphics;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Dialogs;

namespace LayoutF
{
    public class Unit
    {
        [TResourceKeyString]
        public const string TXT_CONFIRM_DELETE = "LayoutF:TXT_CONFIRM_DELETE";

        [TResourceKeyString]
        public const string TXT_CONFIRM_FONT_CHANGE = "LayoutF:TXT_CONFIRM_FONT_CHANGE";

        public static void LayoutF()
        {
        }
    }
}
