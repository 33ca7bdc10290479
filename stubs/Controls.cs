// Stand-in for the Borland runtime: Borland.Vcl.Controls and Graphics (a TControl wraps a
// Windows Forms control), with the Types, Windows, Messages and Math units that the package names.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Menus;
using Borland.Vcl.Types;
using Color = System.Drawing.Color;
using ColorTranslator = System.Drawing.ColorTranslator;

namespace Borland.Vcl.Types {
  public struct TPoint {
    public int X, Y;
    public TPoint(int X, int Y) { this.X = X; this.Y = Y; }
  }
}

namespace Borland.Vcl.Windows { public class Unit { } }
namespace Borland.Vcl.Messages { public class Unit { } }
namespace Borland.Vcl.Math { public class Unit { } }

namespace Borland.Vcl.Graphics {
  public class Unit { }

  /// <summary>Colours as OLE colours: RGB (as BGR), or 0x80000000 plus a system colour index.</summary>
  public enum TColor : uint {
    clBlack = 0, clRed = 0x0000FF, clSilver = 0xC0C0C0, clWindow = 0x80000005, clBtnFace = 0x8000000F
  }

  public enum TPenStyle { psSolid }

  public class TFont {
    string FName = "MS Sans Serif";
    int FSize = 8;
    TColor FColor = TColor.clBlack;
    internal Action OnChange;

    public string Name { get => FName; set { FName = value; OnChange?.Invoke(); } }
    public int Size { get => FSize; set { FSize = value; OnChange?.Invoke(); } }
    public TColor Color { get => FColor; set { FColor = value; OnChange?.Invoke(); } }

    public void Assign(TFont Source) {
      FName = Source.FName;
      FSize = Source.FSize;
      FColor = Source.FColor;
      OnChange?.Invoke();
    }

    internal System.Drawing.Font ToFont() => new System.Drawing.Font(FName, FSize);
  }

  public class TPen {
    TColor FColor = TColor.clBlack;
    internal Action OnChange;
    public TPenStyle Style { get; set; }
    public TColor Color { get => FColor; set { FColor = value; OnChange?.Invoke(); } }
  }
}

namespace Borland.Vcl.Controls {
  public delegate void TMouseEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y);
  public delegate void TMouseMoveEvent(object Sender, TShiftState Shift, int X, int Y);

  public enum TMouseButton { mbLeft, mbRight, mbMiddle }
  public enum TBevelCut { bvNone, bvRaised = 2 }
  public enum TBevelWidth { MinValue = 1, MaxValue = int.MaxValue }
  public enum TBorderWidth { MinValue = 0, MaxValue = int.MaxValue }
  /// <summary>Valued as Windows Forms' DockStyle.</summary>
  public enum TAlign { alTop = 1, alClient = 5 }

  public static class TModalResult {
    public const int mrOk = 1, mrCancel = 2;
  }

  public class TSizeConstraints { }

  public class TMouse {
    public TPoint CursorPos => new TPoint(Cursor.Position.X, Cursor.Position.Y);
  }

  public class Unit {
    public static readonly TMouse Mouse = new TMouse();
  }

  /// <summary>
  /// A control wraps a Windows Forms control (its Tag points back here). A control given a parent
  /// later paints above those given one earlier.
  /// </summary>
  public class TControl : TComponent {
    protected internal readonly Control FControl;
    readonly TFont FFont = new TFont();
    TWinControl FParent;
    TPopupMenu FPopupMenu;
    TColor? FColor;

    public TNotifyEvent OnClick { get; set; }
    public TMouseEvent OnMouseDown { get; set; }
    public TMouseEvent OnMouseUp { get; set; }
    public TMouseMoveEvent OnMouseMove { get; set; }
    public TSizeConstraints Constraints { get; set; } = new TSizeConstraints();

    protected TControl(Component AOwner, Control Wrapped) : base(AOwner) {
      FControl = Wrapped;
      FControl.Tag = this;
      // The wrapped control keeps the Windows Forms default font and colour until this Font is
      // changed, unlike the VCL, where a control uses its Font from the start.
      FFont.OnChange = () => { FControl.Font = FFont.ToFont(); FControl.ForeColor = ToColor(FFont.Color); };
      FControl.Click += (s, e) => Click();
      FControl.MouseDown += (s, e) => OnMouseDown?.Invoke(this, ToButton(e.Button), Shift, e.X, e.Y);
      FControl.MouseUp += (s, e) => OnMouseUp?.Invoke(this, ToButton(e.Button), Shift, e.X, e.Y);
      FControl.MouseMove += (s, e) => OnMouseMove?.Invoke(this, Shift, e.X, e.Y);
      // VCL sizes a window when it is made: Resize runs from then on, never before.
      FControl.HandleCreated += (s, e) => Resize();
      FControl.Resize += (s, e) => { if (FControl.IsHandleCreated) Resize(); };
    }

    internal static Color ToColor(TColor Value) => Value == TColor.clWindow ? System.Drawing.SystemColors.Window
      : Value == TColor.clBtnFace ? System.Drawing.SystemColors.Control : ColorTranslator.FromOle((int) Value);
    static TMouseButton ToButton(MouseButtons B) =>
      B.HasFlag(MouseButtons.Left) ? TMouseButton.mbLeft : B.HasFlag(MouseButtons.Right) ? TMouseButton.mbRight : TMouseButton.mbMiddle;
    /// <summary>
    /// Only keyboard modifiers are reported: the VCL's TShiftState also carries held mouse buttons
    /// and double clicks, which this stub lacks.
    /// </summary>
    static TShiftState Shift =>
      (Control.ModifierKeys.HasFlag(Keys.Shift) ? TShiftState.ssShift : 0) | (Control.ModifierKeys.HasFlag(Keys.Alt) ? TShiftState.ssAlt : 0) |
      (Control.ModifierKeys.HasFlag(Keys.Control) ? TShiftState.ssCtrl : 0);

    protected virtual void Click() => OnClick?.Invoke(this);
    protected virtual void Resize() { }

    public int Left { get => FControl.Left; set => FControl.Left = value; }
    public int Top { get => FControl.Top; set => FControl.Top = value; }
    public int Width { get => FControl.Width; set => FControl.Width = value; }
    public int Height { get => FControl.Height; set => FControl.Height = value; }
    public int ClientWidth { get => FControl.ClientSize.Width; set => FControl.ClientSize = new System.Drawing.Size(value, ClientHeight); }
    public int ClientHeight { get => FControl.ClientSize.Height; set => FControl.ClientSize = new System.Drawing.Size(ClientWidth, value); }
    public bool Enabled { get => FControl.Enabled; set => FControl.Enabled = value; }
    public bool Visible { get => FControl.Visible; set => FControl.Visible = value; }
    public string Caption { get => FControl.Text; set => FControl.Text = value; }
    public TFont Font => FFont;
    public TColor Color {
      get => FColor ?? (TColor) ColorTranslator.ToOle(FControl.BackColor);
      set { FColor = value; FControl.BackColor = ToColor(value); }
    }
    public TAlign Align { get => (TAlign) FControl.Dock; set => FControl.Dock = (DockStyle) value; }
    /// <summary>
    /// Both always report stored, where the VCL's stored tests for Color and Enabled depend on
    /// ParentColor and the action link.
    /// </summary>
    public bool stored_Color() => true;
    public bool stored_Enabled() => true;

    public TWinControl Parent {
      get => FParent;
      set {
        FParent?.FControl.Controls.Remove(FControl);
        FParent = value;
        if (value == null) return;
        value.FControl.Controls.Add(FControl);
        FControl.BringToFront();
      }
    }

    public TPopupMenu PopupMenu {
      get => FPopupMenu;
      set { FPopupMenu = value; FControl.ContextMenuStrip = value?.FMenu; }
    }

    public TPoint ScreenToClient(TPoint P) {
      var Q = FControl.PointToClient(new System.Drawing.Point(P.X, P.Y));
      return new TPoint(Q.X, Q.Y);
    }

    public override void Destroy() {
      base.Destroy();
      FControl.Dispose();
    }
  }

  public class TWinControl : TControl {
    public TNotifyEvent OnEnter { get; set; }
    public TNotifyEvent OnExit { get; set; }

    protected TWinControl(Component AOwner, Control Wrapped) : base(AOwner, Wrapped) {
      FControl.Enter += (s, e) => OnEnter?.Invoke(this);
      FControl.Leave += (s, e) => OnExit?.Invoke(this);
    }

    /// <summary>
    /// Counts every Windows Forms child, including ones the stub makes itself, such as a
    /// TRadioGroup's buttons, for which get_Controls gives null; the VCL's Controls holds only
    /// TControls.
    /// </summary>
    public int ControlCount => FControl.Controls.Count;
    public TControl get_Controls(int Index) => FControl.Controls[Index].Tag as TControl;

    static readonly MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>Hands the message to the Windows Forms control's window procedure.</summary>
    public int Perform(int Msg, int WParam, int LParam) {
      // Reading Handle creates the window if it does not exist yet, which the VCL's Perform,
      // calling WindowProc directly, does not.
      object[] Args = { Message.Create(FControl.Handle, Msg, (IntPtr) WParam, (IntPtr) LParam) };
      WndProc.Invoke(FControl, Args);
      return (int) ((Message) Args[0]).Result;
    }
  }
}
