/*
 * Registers the keyboard and layout editor components on the "Touch Screen" palette page, then a
 * property editor for the keyboard's Keys property; the LayoutProperty unit initializer is empty.
 */
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using KeyboardLayoutEditor;
using LayoutF;

namespace LayoutProperty
{
    public class Unit
    {
        public static void LayoutProperty()
        {
        }
    }
}


namespace CompReg
{
   public class Unit
    {
        public static void Register()
        {
            Borland.Vcl.Classes.Unit.RegisterComponents("Touch Screen", new Borland.Delphi.System._TClass[] {
            Keyboard.TKeyboard.Class });
            Borland.Vcl.Classes.Unit.RegisterComponents("Touch Screen", new Borland.Delphi.System._TClass[] {
            KeyboardLayoutEditor.TKeyboardLayoutEditor.Class });
            // The editor applies only to a property named "Keys" of type TKeyCollection on
            // TKeyboard and its descendants.
            Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Keyboard.TKeyCollection), Keyboard.TKeyboard.Class,
                "Keys", LayoutProperty.TLayoutProperty.Class);
        }
        public static void CompReg()
        {
       }
    }
}
