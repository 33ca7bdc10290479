/*
 * A panel-based visual editor for keyboard layouts. It owns a TKeyCollection, gives each key a
 * TKeyControl child whose mouse events it handles, and draws a grid of one-pixel shapes behind
 * them. Pressing the left button records the start point; moving more than 2 pixels while it is
 * held turns on drag mode, and each later move snaps the key to the grid. When LimitDesignArea is
 * on, each move also clamps the key to the client area. A click after a drag only clears drag
 * mode, and the batch move methods shift either all keys or none.
 */
using System;
using Borland.Delphi.System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Types;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Windows;

namespace KeyboardLayoutEditor {
public partial class TKeyboardLayoutEditor : Borland.Vcl.ExtCtrls.TCustomPanel {

  /// <summary>
  /// Set once a held left button moves more than 2 pixels. It is cleared only by the next BtnClick,
  /// not by mouse-up, so it also swallows that click.
  /// </summary>
  internal bool FDrag;
  internal bool FMouseDown;
  /// <summary>
  /// The press position in the key control's own coordinates. BtnMouseMove compares later moves
  /// against it.
  /// </summary>
  internal int FX0;
  internal int FY0;
  /// <summary>
  /// Grid spacing in pixels, 4 by default. CreateGrid uses it for line spacing and BtnMouseMove for
  /// snapping.
  /// </summary>
  internal int FHGrid;
  internal int FVGrid;
  internal Borland.Vcl.Graphics.TFont FDefaultFont;
  internal Borland.Vcl.Graphics.TColor FGridColor;
  internal TKeyClickedEvent FOnKeyClicked;
  internal TKeyClickedEvent FOnKeyRightClicked;
  /// <summary>
  /// When true, drags and batch moves keep keys inside the client area.
  /// </summary>
  internal bool FLimitDesignArea;
  internal Keyboard.TKeyCollection FKeys;
  /// <summary>
  /// Makes Destroy free the collection and font only once.
  /// </summary>
  protected internal bool Disposed_;

  /// <summary>
  /// Every key control is parented to the editor and routed through the same four handlers, so all
  /// keys share one drag state.
  /// </summary>
  internal Keyboard.TKeyControl CreateKeyControl() {
    Keyboard.TKeyControl BtnCap = new Keyboard.TKeyControl(this);
    BtnCap.Parent = this;
    BtnCap.OnMouseMove = BtnMouseMove;
    BtnCap.OnMouseDown = BtnMouseDown;
    BtnCap.OnMouseUp = BtnMouseUp;
    BtnCap.OnClick = BtnClick;
    return BtnCap;
  }

  /// <summary>
  /// Gives each key in the collection a new control, in collection order. LoadLayout calls it after
  /// the file has been read.
  /// </summary>
  internal void CreateControls() {
    Keyboard.TKeyControl Item;
    int Index;
    for (Index = 0; Index <= FKeys.Count - 1; Index++) {
      Item = CreateKeyControl();
      FKeys[Index].AssignControl(Item);
    }
  }

  /// <summary>
  /// Detaches and frees each key's control, then clears the key's reference. The keys themselves
  /// stay in the collection.
  /// </summary>
  internal void DestroyControls() {
    Keyboard.TKeyControl Item;
    int Index;
    for (Index = 0; Index <= FKeys.Count - 1; Index++) {
      Item = FKeys[Index].Control;
      if (Item != null) {
        Item.Parent = null;
        Item.Free();
        FKeys[Index].Control = null;
      }
    }
  }

  /// <summary>
  /// Only an OK result refreshes the key's control. The form is freed even if ShowModal throws.
  /// </summary>
  internal void ShowPropertiesForm(Keyboard.TKey Key) {
    KeyPropertiesF.TKeyPropertiesForm Form;
    Form = new KeyPropertiesF.TKeyPropertiesForm(this, Key);
    try {
      if (Form.ShowModal() == Borland.Vcl.Controls.TModalResult.mrOk) Key.UpdateControl();
    }
    finally {
      Form.Free();
    }
  }

  /// <summary>
  /// Adds a vertical line every FHGrid pixels from 0 to 2000 and a horizontal line every FVGrid
  /// pixels from 0 to 1500, each 1 pixel wide. With spacing 4 this makes 501 vertical and 376
  /// horizontal shapes. The lines become children, which is how SetGridColor finds them later.
  /// </summary>
  internal void CreateGrid() {
    Borland.Vcl.ExtCtrls.TShape Shape;
    int i;
    i = 0;
    do {
      Shape = new Borland.Vcl.ExtCtrls.TShape(this);
      Shape.Shape = TShapeType.stRectangle;
      Shape.Pen.Style = TPenStyle.psSolid;
      Shape.Pen.Color = FGridColor;
      Shape.Top = 0;
      Shape.Height = 1500;
      Shape.Left = i;
      Shape.Width = 1;
      i +=  FHGrid;
      Shape.Parent = this;
    } while(!(i > 2000));
    i = 0;
    do {
      Shape = new Borland.Vcl.ExtCtrls.TShape(this);
      Shape.Shape = TShapeType.stRectangle;
      Shape.Pen.Style = TPenStyle.psSolid;
      Shape.Pen.Color = GridColor;
      Shape.Top = i;
      Shape.Height = 1;
      Shape.Left = 0;
      Shape.Width = 2000;
      i +=  FVGrid;
      Shape.Parent = this;
    } while(!(i > 1500));
  }

  /// <summary>
  /// While dragging, the cursor's client position is rounded down to the grid, the key is centred
  /// on it, and the result is converted to base units. Example: cursor X 103 with grid 4 rounds to
  /// 100, and a 32-pixel-wide control gives (100 − 16) / 4 = 21.
  /// </summary>
  internal void BtnMouseMove(System.Object Sender, Borland.Vcl.Classes.TShiftState Shift, int X, 
     int Y) {
    Keyboard.TKeyControl BtnCap = Sender as Keyboard.TKeyControl;
    if (FMouseDown) if ((Math.Abs(X - FX0) > 2) || (Math.Abs(Y - FY0) > 2)) FDrag = true;
    if (FDrag) {
      int XMargin;
      int YMargin;
      // Uses the live cursor position, not X and Y, because X and Y are relative to the key
      // control, which moves with every step.
      Borland.Vcl.Types.TPoint P = ScreenToClient(Borland.Vcl.Controls.Unit.Mouse.CursorPos);
      BtnCap.Key.Left = (P.X / FHGrid * FHGrid - BtnCap.Width / 2) / Keyboard.Unit.HORZ_BASE_UNIT;
      BtnCap.Key.Top = (P.Y / FHGrid * FHGrid - BtnCap.Height / 2) / Keyboard.Unit.VERT_BASE_UNIT;
      // The clamp tests the cursor, not the key. Within half the key's width of an edge, the key
      // is pinned to that edge. Example: width value 8 gives XMargin 16; in a 400-pixel client,
      // cursor X beyond 384 sets Left to (400 − 32) / 4 = 92.
      if (FLimitDesignArea) {
        XMargin = (int) BtnCap.Key.Width * Keyboard.Unit.HORZ_BASE_UNIT / 2;
        YMargin = (int) BtnCap.Key.Height * Keyboard.Unit.VERT_BASE_UNIT / 2;
        if (P.X < XMargin) BtnCap.Key.Left = 0;
        if (P.X >( ClientWidth - XMargin)) BtnCap.Key.Left = (ClientWidth - 2 * XMargin) / Keyboard.Unit.HORZ_BASE_UNIT;
        if (P.Y < YMargin) BtnCap.Key.Top = 0;
        if (P.Y >( ClientHeight - YMargin)) BtnCap.Key.Top = (ClientHeight - 2 * YMargin) / Keyboard.Unit.VERT_BASE_UNIT;
      }
    }
  }

  /// <summary>
  /// Only the left button starts drag tracking. Any other button fires OnKeyRightClicked with the
  /// control's key right on the press.
  /// </summary>
  internal void BtnMouseDown(System.Object Sender, Borland.Vcl.Controls.TMouseButton Button, 
     Borland.Vcl.Classes.TShiftState Shift, int X, int Y) {
    Keyboard.TKeyControl BtnCap;
    Keyboard.TKey Key;
    if (Button == Borland.Vcl.Controls.TMouseButton.mbLeft) {
      FMouseDown = true;
      FX0 = X;
      FY0 = Y;
    }
    else {
      BtnCap = Sender as Keyboard.TKeyControl;
      Key = BtnCap.Key;
      if (FOnKeyRightClicked != null) FOnKeyRightClicked(Key);
    }
  }

  /// <summary>
  /// Clears the held state but leaves FDrag for BtnClick to reset.
  /// </summary>
  internal void BtnMouseUp(System.Object Sender, Borland.Vcl.Controls.TMouseButton Button, 
     Borland.Vcl.Classes.TShiftState Shift, int X, int Y) {
    if (Button == Borland.Vcl.Controls.TMouseButton.mbLeft) FMouseDown = false;
  }

  /// <summary>
  /// A finished drag reaches here with FDrag still set, so its click raises no event and only
  /// resets the flag.
  /// </summary>
  internal void BtnClick(System.Object Sender) {
    Keyboard.TKeyControl BtnCap;
    Keyboard.TKey Key;
    if (!FDrag) {
      BtnCap = Sender as Keyboard.TKeyControl;
      Key = BtnCap.Key;
      if (FOnKeyClicked != null) FOnKeyClicked(Key);
    }
    else FDrag = false;
  }

  /// <summary>
  /// No range check here; the collection's indexer decides what an out-of-range index does.
  /// </summary>
  internal Keyboard.TKey GetKey(int i) {
    return FKeys[i];
  }

  /// <summary>
  /// Recolours every child that is a TShape, which is how the grid lines are found. Other children
  /// are skipped by the cast.
  /// </summary>
  internal void SetGridColor([In] Borland.Vcl.Graphics.TColor Value) {
    int Index;
    Borland.Vcl.ExtCtrls.TShape Shape;
    FGridColor = Value;
    for (Index = 0; Index <= ControlCount - 1; Index++) {
      Shape = get_Controls(Index) as Borland.Vcl.ExtCtrls.TShape;
      if (Shape != null) Shape.Pen.Color = FGridColor;
    }
  }

  /// <summary>
  /// Copies the settings into the existing font, so the editor and the caller each keep their own
  /// TFont object.
  /// </summary>
  internal void SetDefaultFont([In] Borland.Vcl.Graphics.TFont Value) {
    FDefaultFont.Assign(Value);
  }

  /// <summary>
  /// Clears any caption that streaming restored.
  /// </summary>
  protected override void Loaded() {
    base.Loaded();
    Caption = "";
  }

  [IndexerName("Keys")]
  [System.ComponentModel.Browsable(false)]
  public Keyboard.TKey this[int i] {
    get {return GetKey(i);}}

  /// <summary>
  /// Grid spacing and colour are set before CreateGrid, which reads them.
  /// </summary>
  public TKeyboardLayoutEditor(System.ComponentModel.Component AOwner) : base (AOwner) {
    FHGrid = 4;
    FVGrid = 4;
    FKeys = new Keyboard.TKeyCollection();
    FGridColor = Borland.Vcl.Graphics.TColor.clSilver;
    FLimitDesignArea = true;
    Caption = "";
    FDefaultFont = new Borland.Vcl.Graphics.TFont();
    FDefaultFont.Name = "MS Sans Serif";
    FDefaultFont.Size = 8;
    CreateGrid();
  }

  /// <summary>
  /// Frees the collection and default font before the inherited destroy. The flag stops a second
  /// call from freeing them again.
  /// </summary>
  public override void Destroy() {
    if (!Disposed_) {
      FKeys.Free();
      FDefaultFont.Free();
      base.Destroy();
      Disposed_ = true;
    }
  }

  /// <summary>
  /// Old controls must be destroyed while the old keys still point to them. After loading, each new
  /// key gets a new control.
  /// </summary>
  public void LoadLayout(string LayoutFileName) {
    DestroyControls();
    FKeys.LoadFromFile(LayoutFileName);
    CreateControls();
  }

  public void SaveLayout(string LayoutFileName) {
    FKeys.SaveToFile(LayoutFileName);
  }
  /// <summary>
  /// Controls are freed before the keys are deleted, so no control is left on the panel without a
  /// key.
  /// </summary>
  public void ClearAll() {
    DestroyControls();
    FKeys.DeleteAllKeys();
  }

  /// <summary>
  /// A new key starts at the top-left, sized kwW4 by khH4, with a copy of the default font. It
  /// joins the collection before its control is created.
  /// </summary>
  public void NewKey() {
    Keyboard.TKey Key = new Keyboard.TKey(Keyboard.TKeyType.ktNormal);
    Key.Top = 0;
    Key.Left = 0;
    Key.Width = Keyboard.TKeyWidth.kwW4;
    Key.Height = Keyboard.TKeyHeight.khH4;
    Key.Font.Assign(FDefaultFont);
    FKeys.AddKey(Key);
    Keyboard.TKeyControl Btn = CreateKeyControl();
    Key.AssignControl(Btn);
  }

  /// <summary>
  /// The control reference is read first because DeleteAndFreeKey frees the key. The control is
  /// freed afterwards.
  /// </summary>
  public void DeleteKey(Keyboard.TKey Key) {
    Keyboard.TKeyControl Btn = Key.Control;
    FKeys.DeleteAndFreeKey(Key);
    Btn.Free();
  }

  /// <summary>
  /// Replaces every key's font with the new default and refreshes each control. Any font set on a
  /// single key is overwritten.
  /// </summary>
  public void SetKeyFont(Borland.Vcl.Graphics.TFont Font) {
    int Index;
    FDefaultFont.Assign(Font);
    for (Index = 0; Index <= FKeys.Count - 1; Index++) {
      FKeys[Index].Font.Assign(FDefaultFont);
      FKeys[Index].UpdateControl();
    }
  }

  public void ShowKeyPropertiesDialog(Keyboard.TKey Key) {
    ShowPropertiesForm(Key);
  }
  /// <summary>
  /// A Delta below 1 raises a formatted exception. With LimitDesignArea on, if any key's Left is
  /// below Delta, no key moves, so the layout keeps its shape. Example: Left values 3 and 10 with
  /// Delta 4 leave everything in place.
  /// </summary>
  public void MoveKeysLeft(int Delta = 4) {
    Int32 Index;
    if (Delta < 1) throw new System.Exception(Borland.Vcl.SysUtils.Unit.Format(
 Borland.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Unit), "KeyboardLayoutEditor:ERR_DELTA_INVALID"),
       new object[] {Delta}));
    if (FLimitDesignArea) {
      for (Index = 0; Index <= FKeys.Count - 1; Index++) {
        if (FKeys[Index].Left < Delta) return;
      }
    }
    for (Index = 0; Index <= FKeys.Count - 1; Index++) {
      FKeys[Index].Left = FKeys[Index].Left - Delta;
    }
  }

  /// <summary>
  /// The right-edge check works in base units: Left plus the width value plus Delta must not exceed
  /// ClientWidth / 4. Example: in a 400-pixel client (100 units), a key at Left 90 with width value
  /// 8 and Delta 4 reaches 102, so no key moves.
  /// </summary>
  public void MoveKeysRight(int Delta = 4) {
    Int32 Index;
    if (Delta < 1) throw new System.Exception(Borland.Vcl.SysUtils.Unit.Format(
 Borland.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Unit), "KeyboardLayoutEditor:ERR_DELTA_INVALID"),
       new object[] {Delta}));
    if (FLimitDesignArea) {
      for (Index = 0; Index <= FKeys.Count - 1; Index++) {
        if (FKeys[Index].Left + (Byte) (FKeys[Index].Width) + Delta > ClientWidth / Keyboard.Unit.HORZ_BASE_UNIT) 
           return;
      }
    }
    for (Index = 0; Index <= FKeys.Count - 1; Index++) {
      FKeys[Index].Left = FKeys[Index].Left + Delta;
    }
  }

  /// <summary>
  /// Same all-or-nothing rule as MoveKeysLeft, applied to Top.
  /// </summary>
  public void MoveKeysUp(int Delta = 4) {
    Int32 Index;
    if (Delta < 1) throw new System.Exception(Borland.Vcl.SysUtils.Unit.Format(
 Borland.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Unit), "KeyboardLayoutEditor:ERR_DELTA_INVALID"),
       new object[] {Delta}));
    if (FLimitDesignArea) {
      for (Index = 0; Index <= FKeys.Count - 1; Index++) {
        if (FKeys[Index].Top < Delta) return;
      }
    }
    for (Index = 0; Index <= FKeys.Count - 1; Index++) {
      FKeys[Index].Top = FKeys[Index].Top - Delta;
    }
  }

  /// <summary>
  /// Same test as MoveKeysRight, using Top, the height value and ClientHeight / 4.
  /// </summary>
  public void MoveKeysDown(int Delta = 4) {
    Int32 Index;
    if (Delta < 1) throw new System.Exception(Borland.Vcl.SysUtils.Unit.Format(
 Borland.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Unit), "KeyboardLayoutEditor:ERR_DELTA_INVALID"),
       new object[] {Delta}));
    if (FLimitDesignArea) {
      for (Index = 0; Index <= FKeys.Count - 1; Index++) {
        if (FKeys[Index].Top + (Byte) (FKeys[Index].Height) + Delta > ClientHeight / Keyboard.Unit.VERT_BASE_UNIT) 
           return;
      }
    }
    for (Index = 0; Index <= FKeys.Count - 1; Index++) {
      FKeys[Index].Top = FKeys[Index].Top + Delta;
    }
  }

  /// <summary>
  /// These inherited properties are redeclared to make them browsable with the stated defaults;
  /// reads and writes go straight to the base.
  /// </summary>
  [System.ComponentModel.DefaultValue(((Int16) (0)))]
  [System.ComponentModel.Browsable(true)]
  public new Borland.Vcl.Controls.TAlign Align {
    get {return base.Align;}
    set {base.Align = value;}}

  [System.ComponentModel.Browsable(true)]
  [System.ComponentModel.DefaultValue(((Int16) (2)))]
  public new Borland.Vcl.Controls.TBevelCut BevelOuter {
    get {return base.BevelOuter;}
    set {base.BevelOuter = value;}}

  [System.ComponentModel.DefaultValue(((Int16) (0)))]
  [System.ComponentModel.Browsable(true)]
  public new Borland.Vcl.Controls.TBevelCut BevelInner {
    get {return base.BevelInner;}
    set {base.BevelInner = value;}}

  [System.ComponentModel.DefaultValue(1)]
  [System.ComponentModel.Browsable(true)]
  public new Borland.Vcl.Controls.TBevelWidth BevelWidth {
    get {return base.BevelWidth;}
    set {base.BevelWidth = value;}}

  [System.ComponentModel.Browsable(true)]
  [System.ComponentModel.DefaultValue(((Int16) (0)))]
  public new Borland.Vcl.Forms.TBorderStyle BorderStyle {
    get {return base.BorderStyle;}
    set {base.BorderStyle = value;}}

  [System.ComponentModel.DefaultValue(0)]
  [System.ComponentModel.Browsable(true)]
  public new Borland.Vcl.Controls.TBorderWidth BorderWidth {
    get {return base.BorderWidth;}
    set {base.BorderWidth = value;}}

  /// <summary>
  /// Accessor pairs that pass straight through to the inherited Color and Enabled.
  /// </summary>
  [SpecialName]
  public new Borland.Vcl.Graphics.TColor get_Color() {return base.Color;}
  [SpecialName]
  public new void set_Color(Borland.Vcl.Graphics.TColor Value) {base.Color = Value;}
  public new bool stored_Color() {return base.stored_Color();}

  [System.ComponentModel.Browsable(true)]
  public new Borland.Vcl.Controls.TSizeConstraints Constraints {
    get {return base.Constraints;}
    set {base.Constraints = value;}}

  [SpecialName]
  public new bool get_Enabled() {return base.Enabled;}
  [SpecialName]
  public new void set_Enabled(bool Value) {base.Enabled = Value;}
  public new bool stored_Enabled() {return base.stored_Enabled();}

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new Borland.Vcl.Classes.TNotifyEvent get_OnEnter() {return base.OnEnter;}
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnEnter(Borland.Vcl.Classes.TNotifyEvent Value) {base.OnEnter = Value;}

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new Borland.Vcl.Classes.TNotifyEvent get_OnExit() {return base.OnExit;}
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnExit(Borland.Vcl.Classes.TNotifyEvent Value) {base.OnExit = Value;}

  /// <summary>
  /// The setter copies through SetDefaultFont. The getter returns the owned font itself, so edits
  /// to it apply to keys created later by NewKey.
  /// </summary>
  [System.ComponentModel.Browsable(true)]
  public Borland.Vcl.Graphics.TFont DefaultKeyFont {
    get {return FDefaultFont;}
    set {SetDefaultFont(value);}}

  /// <summary>
  /// Goes through SetGridColor, so lines that already exist are recoloured.
  /// </summary>
  [System.ComponentModel.Browsable(true)]
  public Borland.Vcl.Graphics.TColor GridColor {
    get {return FGridColor;}
    set {SetGridColor(value);}}

  /// <summary>
  /// Checked only on later drags and moves; keys already outside the area are not moved back.
  /// </summary>
  [System.ComponentModel.Browsable(true)]
  public bool LimitDesignArea {
    get {return FLimitDesignArea;}
    set {FLimitDesignArea = value;}}

  /// <summary>
  /// Holds a single handler: add replaces any current one, and remove clears it only when the given
  /// delegate is the current one.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public TKeyClickedEvent get_OnKeyClicked() {return FOnKeyClicked;}
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void set_OnKeyClicked(TKeyClickedEvent Value) {FOnKeyClicked = Value;}
  public event TKeyClickedEvent OnKeyClicked {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add {set_OnKeyClicked(value);}
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove {if (get_OnKeyClicked() == value) set_OnKeyClicked(null);}}

  /// <summary>
  /// Same single-handler rule as OnKeyClicked.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public TKeyClickedEvent get_OnKeyRightClicked() {return FOnKeyRightClicked;}
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void set_OnKeyRightClicked(TKeyClickedEvent Value) {FOnKeyRightClicked = Value;}
  public event TKeyClickedEvent OnKeyRightClicked {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add {set_OnKeyRightClicked(value);}
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove {if (get_OnKeyRightClicked() == value) set_OnKeyRightClicked(null);}}

  static TKeyboardLayoutEditor() {
    RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
  }

}

// Unit KeyboardLayoutEditor 

}
