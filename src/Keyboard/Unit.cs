/*
 * Shared constants for the keyboard code: the pixel size of one layout unit in each direction,
 * default key dimensions, byte character codes, a font name and two resource key strings. The
 * static constructor forces the static constructors of the listed library units to run in a fixed
 * order before any member here is used.
 */
using System;
using Borland.Delphi.System;
using Borland.Vcl.Messages;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Buttons;
using Borland.Vcl.Forms;
using Borland.Vcl.Windows;
using Borland.Vcl.Math;
using Borland.Vcl.Dialogs;

namespace Keyboard {
public class Unit {
  /// <summary>
  /// Key positions are stored in these units. The editor divides pixel coordinates by 4 and
  /// multiplies key widths by 4, so Left 10 means 40 pixels.
  /// </summary>
  public const byte HORZ_BASE_UNIT = 4;
  public const byte VERT_BASE_UNIT = 4;
  public const byte DEFAULT_KEY_WIDTH = 8;
  public const byte DEFAULT_KEY_HEIGHT = 8;
  public const byte WINGDINGS_PAGEUP = 241;
  public const byte WINGDINGS_PAGEDOWN = 242;
  public const byte WINGDINGS_LEFT = 223;
  public const byte WINGDINGS_RIGHT = 224;
  public const byte WINGDINGS_UP = 225;
  public const byte WINGDINGS_DOWN = 226;
  public const byte WINGDINGS_ENTER = 195;
  public const string WINGDINGS = "Wingdings";
  /// <summary>
  /// Marked as resource key strings, so each value is a lookup key of the form "unit:identifier"
  /// and not the message text itself.
  /// </summary>
  [TResourceKeyString]
  public const string ERR_FILE_NOT_FOUND = "Keyboard:ERR_FILE_NOT_FOUND";
  [TResourceKeyString]
  public const string TXT_SHAREWARE_MSG = "Keyboard:TXT_SHAREWARE_MSG";

  /// <summary>
  /// The order of these calls sets the order in which the units initialise. Keyboard is called
  /// last.
  /// </summary>
  static Unit() {
    RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
    RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Windows.Unit).TypeHandle);
    RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Messages.Unit).TypeHandle);
    RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
    RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
    RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Controls.Unit).TypeHandle);
    RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.ExtCtrls.Unit).TypeHandle);
    RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.StdCtrls.Unit).TypeHandle);
    RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Graphics.Unit).TypeHandle);
    RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Buttons.Unit).TypeHandle);
    RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Forms.Unit).TypeHandle);
    RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Math.Unit).TypeHandle);
    RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Dialogs.Unit).TypeHandle);
    Keyboard();
  }

  public static void Keyboard() {
  }
}

// Unit Keyboard 

}
