/*
 * Contains only an empty unit initializer method, with no state or logic.
 */
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Dialogs;

namespace KeyPropertiesF
{
    public class Unit
    {
        public static void KeyPropertiesF()
        {
        }
    }
}
