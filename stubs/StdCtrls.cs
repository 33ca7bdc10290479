// Stand-in for the Borland runtime: Borland.Vcl.StdCtrls, ExtCtrls and Buttons on Windows Forms
// controls. Holds only what the package calls.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Borland.Vcl.ActnList;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;

namespace Borland.Vcl.StdCtrls {
  public class Unit { }

  public enum TEditCharCase { ecNormal, ecUpperCase, ecLowerCase }
  public enum TComboBoxStyle { csDropDown, csDropDownList = 2 }

  public class TButton : TWinControl {
    public int ModalResult { get; set; }
    public TAction Action { get; set; }

    public TButton(Component AOwner) : base(AOwner, new Button()) { }

    /// <summary>Gives the form its ModalResult, then runs the action or OnClick.</summary>
    protected override void Click() {
      if (ModalResult != 0 && FControl.FindForm()?.Tag is TForm Form) Form.ModalResult = ModalResult;
      // With an action set, OnClick never runs here; the VCL runs an assigned OnClick that differs
      // from the action's OnExecute instead of the action.
      if (Action == null) base.Click();
      else {
        Action.ActionComponent = this;
        Action.OnExecute?.Invoke(Action);
      }
    }
  }

  public class TEdit : TWinControl {
    public TEdit(Component AOwner) : base(AOwner, new TextBox()) { }
    public string Text { get => FControl.Text; set => FControl.Text = value; }
  }

  public class TLabel : TControl {
    public TLabel(Component AOwner) : base(AOwner, new Label { AutoSize = true }) { }
  }

  public class TGroupBox : TWinControl {
    public TGroupBox(Component AOwner) : base(AOwner, new GroupBox()) { }
  }

  public class TComboBox : TWinControl {
    public TComboBox(Component AOwner) : base(AOwner, new ComboBox()) { }
    public IList Items => ((ComboBox) FControl).Items;
    public int ItemIndex { get => ((ComboBox) FControl).SelectedIndex; set => ((ComboBox) FControl).SelectedIndex = value; }
    public TComboBoxStyle Style {
      set => ((ComboBox) FControl).DropDownStyle = value == TComboBoxStyle.csDropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
    }
  }
}

namespace Borland.Vcl.ExtCtrls {
  public class Unit { }

  public enum TShapeType { stRectangle }

  public class TCustomPanel : TWinControl {
    TBevelCut FBevelOuter = TBevelCut.bvRaised, FBevelInner;
    Forms.TBorderStyle FBorderStyle;

    public TCustomPanel(Component AOwner) : base(AOwner, new Panel()) => UpdateBorder();

    /// <summary>
    /// Any bevel gives one Fixed3D border, ignoring BevelWidth, and bsSingle counts only when both
    /// bevels are bvNone.
    /// </summary>
    void UpdateBorder() => ((Panel) FControl).BorderStyle = FBevelOuter != TBevelCut.bvNone || FBevelInner != TBevelCut.bvNone
      ? System.Windows.Forms.BorderStyle.Fixed3D : FBorderStyle == Forms.TBorderStyle.bsSingle ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None;

    public TBevelCut BevelOuter { get => FBevelOuter; set { FBevelOuter = value; UpdateBorder(); } }
    public TBevelCut BevelInner { get => FBevelInner; set { FBevelInner = value; UpdateBorder(); } }
    public TBevelWidth BevelWidth { get; set; } = (TBevelWidth) 1;
    public Forms.TBorderStyle BorderStyle { get => FBorderStyle; set { FBorderStyle = value; UpdateBorder(); } }
    public TBorderWidth BorderWidth { get => (TBorderWidth) FControl.Padding.All; set => FControl.Padding = new Padding((int) value); }

    [System.CLSCompliant(false)]
    public class __nde9186c65e245920356fb073 : TComponentClass {
      public static readonly __nde9186c65e245920356fb073 __nb235c1e93c71e7796b98d39c =
        new __nde9186c65e245920356fb073 { FInstanceTypeHandle = typeof(TCustomPanel).TypeHandle };
    }
  }

  public class TPanel : TCustomPanel {
    public TPanel(Component AOwner) : base(AOwner) { }
  }

  /// <summary>Drawn in its pen's colour: the package's shapes are one-pixel grid lines.</summary>
  public class TShape : TControl {
    public TShapeType Shape { get; set; }
    public TPen Pen { get; } = new TPen();

    public TShape(Component AOwner) : base(AOwner, new Control()) {
      // The whole control is filled with the pen colour, where the VCL's TShape outlines with the
      // pen and fills with its brush.
      Pen.OnChange = () => FControl.BackColor = ToColor(Pen.Color);
      Pen.OnChange();
    }
  }

  /// <summary>Radio buttons made from Items; OnClick fires when ItemIndex changes, in code too.</summary>
  public class TRadioGroup : TWinControl {
    public List<string> Items { get; } = new List<string>();
    readonly List<RadioButton> FButtons = new List<RadioButton>();
    int FItemIndex = -1;

    public TRadioGroup(Component AOwner) : base(AOwner, new GroupBox()) { }

    /// <summary>
    /// Buttons are made only here, so a group never loaded, or Items changed afterwards, shows no
    /// new buttons; the VCL rebuilds them when Items changes.
    /// </summary>
    protected internal override void Loaded() {
      base.Loaded();
      for (int I = 0; I < Items.Count; I++) {
        int Index = I;
        var Button = new RadioButton {
          Text = Items[I], Left = 8, Top = 18 + I * ((ClientHeight - 24) / Items.Count), Width = ClientWidth - 16, Height = 18, Checked = I == FItemIndex
        };
        Button.CheckedChanged += (s, e) => { if (Button.Checked) ItemIndex = Index; };
        FButtons.Add(Button);
        FControl.Controls.Add(Button);
      }
    }

    public int ItemIndex {
      get => FItemIndex;
      set {
        if (value == FItemIndex) return;
        FItemIndex = value;
        if (value >= 0 && value < FButtons.Count) FButtons[value].Checked = true;
        if ((FComponentState & TComponentState.csLoading) == 0) Click();
      }
    }
  }
}

namespace Borland.Vcl.Buttons {
  public class Unit { }

  /// <summary>A button that takes no focus.</summary>
  public class TSpeedButton : TControl {
    class SpeedButton : Button {
      public SpeedButton() => SetStyle(ControlStyles.Selectable, false);
    }

    public TSpeedButton(Component AOwner) : base(AOwner, new SpeedButton()) { }

    [System.CLSCompliant(false)]
    public class __nb6f97c0e7e9e7df0cf518e23 : TComponentClass {
      public static readonly __nb6f97c0e7e9e7df0cf518e23 __nb235c1e93c71e7796b98d39c =
        new __nb6f97c0e7e9e7df0cf518e23 { FInstanceTypeHandle = typeof(TSpeedButton).TypeHandle };
    }
  }
}
