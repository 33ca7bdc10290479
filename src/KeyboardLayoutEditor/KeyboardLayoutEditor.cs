/*
 * Declares the callback type for a clicked key and a resource key string for an invalid delta
 * error; the unit initializer method is empty.
 */
using Borland.Delphi.System;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.Menus;
using Borland.Vcl.Classes;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.ActnList;
using Borland.Vcl.StdCtrls;
using Keyboard;
using Borland.Vcl.Graphics;
using Borland.Vcl.Dialogs;

namespace KeyboardLayoutEditor
{
    public delegate void TKeyClickedEvent(Keyboard.TKey Key);

    public class Unit
    {
        [TResourceKeyString]
        public const string ERR_DELTA_INVALID = "KeyboardLayoutEditor:ERR_DELTA_INVALID";
        public static void KeyboardLayoutEditor()
        {
        }
    }
}
