// Stand-in for the Borland runtime: Borland.Vcl.Forms (a form built from its text form file),
// Dialogs, Menus and ActnList on Windows Forms. Holds only what the package calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Menus;

namespace Borland.Vcl.Forms {
  public class Unit { }

  public enum TBorderStyle { bsNone, bsSingle }
  public enum TCloseAction { caHide = 1 }
  public enum __n5282dcb73b7e25acd120ba7d { }
  public delegate void TCloseEvent(object Sender, ref TCloseAction Action);

  public class TForm : TWinControl {
    int FModalResult;
    public TCloseEvent OnClose { get; set; }
    public TNotifyEvent OnDestroy { get; set; }

    /// <summary>Builds the form from its view, the form file embedded beside its class.</summary>
    public TForm(Component AOwner) : this(AOwner, 0, 0) => TFormReader.Read(this);

    /// <summary>An empty form, with no view.</summary>
    public TForm(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d i) : base(AOwner, new Form()) {
      ((Form) FControl).FormClosing += (s, e) => {
        // The action that OnClose sets is ignored and the form always closes, where the VCL
        // cancels on caNone and frees on caFree.
        var Action = TCloseAction.caHide;
        OnClose?.Invoke(this, ref Action);
      };
    }

    /// <summary>A button's ModalResult closes the modal form; its title bar leaves it 0.</summary>
    public int ModalResult {
      get => FModalResult;
      set { FModalResult = value; if (value != 0) ((Form) FControl).DialogResult = DialogResult.OK; }
    }

    /// <summary>
    /// A title-bar close returns 0 here, where the VCL's ShowModal gives mrCancel.
    /// </summary>
    public int ShowModal() {
      FModalResult = 0;
      ((Form) FControl).ShowDialog();
      return FModalResult;
    }

    public override void Destroy() {
      OnDestroy?.Invoke(this);
      base.Destroy();
    }

    [CLSCompliant(false)]
    public class __n5b1e0a34e8ae09a62a0eb5a3 : TComponentClass {
      public static readonly __n5b1e0a34e8ae09a62a0eb5a3 __nb235c1e93c71e7796b98d39c =
        new __n5b1e0a34e8ae09a62a0eb5a3 { FInstanceTypeHandle = typeof(TForm).TypeHandle };
      public virtual object __n031d950c2947446590b0e203(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d i) => new TForm(AOwner, Dummy, i);
    }
  }

  /// <summary>
  /// Reads a text form file: creates each object with the form as owner, sets the form's field of
  /// that name, its properties and events, resolves references by name and calls Loaded.
  /// </summary>
  static class TFormReader {
    internal static void Read(TForm Form) {
      var Type = Form.GetType();
      string[] Lines;
      using (var Reader = new StreamReader(Type.Assembly.GetManifestResourceStream(Type.Name + ".nfm")))
        Lines = Reader.ReadToEnd().Split('\n').Select(L => L.Trim()).Where(L => L != "").ToArray();
      var Names = new Dictionary<string, object>();
      var Created = new List<TComponent>();
      var Fixups = new List<Action>();
      var Stack = new Stack<object>();
      for (int I = 0; I < Lines.Length; I++) {
        string Line = Lines[I];
        if (Line == "end") { Stack.Pop(); continue; }
        // Headers other than object, such as inherited or inline, are not handled here, unlike the
        // VCL's form reader.
        if (Line.StartsWith("object ")) {
          string[] Parts = Line.Substring(7).Split(':').Select(P => P.Trim()).ToArray();
          TComponent Component = Form;
          if (Stack.Count > 0) {
            // Classes are looked up by short name only in the assembly that holds TForm, where the
            // VCL finds them among registered classes.
            Component = (TComponent) Activator.CreateInstance(typeof(TForm).Assembly.GetTypes().First(T => T.Name == Parts[1]), Form);
            if (Component is TControl Control && Stack.Peek() is TWinControl Parent) Control.Parent = Parent;
            if (Component is TMenuItem Item && Stack.Peek() is TPopupMenu Menu) Item.SetMenu(Menu);
            Type.GetField(Parts[0], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(Form, Component);
          }
          Component.FComponentState |= TComponentState.csLoading;
          Created.Add(Component);
          Names[Parts[0]] = Component;
          Stack.Push(Component);
          continue;
        }
        int Equals = Line.IndexOf('=');
        string[] Path = Line.Substring(0, Equals).Trim().Split('.');
        string Value = Line.Substring(Equals + 1).Trim();
        object Target = Stack.Peek();
        foreach (string Name in Path.Take(Path.Length - 1)) Target = Target.GetType().GetProperty(Name).GetValue(Target);
        if (Value == "(") {
          while (true) {
            string Item = Lines[++I];
            ((IList) Target).Add(Unquote(Item.TrimEnd(')')));
            if (Item.EndsWith(")")) break;
          }
          continue;
        }
        var Property = Target.GetType().GetProperty(Path.Last());
        var PropertyType = Property.PropertyType;
        object Result;
        if (Value.StartsWith("'")) Result = Unquote(Value);
        else if (PropertyType == typeof(int)) Result = int.Parse(Value);
        else if (PropertyType == typeof(bool)) Result = Value == "True";
        else if (PropertyType.IsEnum) Result = Enum.Parse(PropertyType, Value);
        else if (typeof(Delegate).IsAssignableFrom(PropertyType)) Result = Delegate.CreateDelegate(PropertyType, Form, Value);
        else {
          object Owner = Target;
          Fixups.Add(() => Property.SetValue(Owner, Names[Value]));
          continue;
        }
        Property.SetValue(Target, Result);
      }
      Fixups.ForEach(F => F());
      Created.ForEach(C => C.Loaded());
    }

    static string Unquote(string S) => S.Substring(1, S.Length - 2).Replace("''", "'");
  }
}

namespace Borland.Vcl.ActnList {
  public class TAction : TComponent {
    public TAction(Component AOwner) : base(AOwner) { }
    public TNotifyEvent OnExecute { get; set; }
    /// <summary>The button or menu item that ran the action.</summary>
    public TComponent ActionComponent { get; set; }
  }
}

namespace Borland.Vcl.Menus {
  public class TPopupMenu : TComponent {
    internal readonly ContextMenuStrip FMenu = new ContextMenuStrip();

    public TPopupMenu(Component AOwner) : base(AOwner) =>
      FMenu.Opening += (s, e) => PopupComponent = FMenu.SourceControl?.Tag as TComponent;

    /// <summary>The control that was right-clicked to open the menu.</summary>
    public TComponent PopupComponent { get; private set; }
  }

  public class TMenuItem : TComponent {
    readonly ToolStripMenuItem FItem = new ToolStripMenuItem();
    TPopupMenu FMenu;

    public TMenuItem(Component AOwner) : base(AOwner) => FItem.Click += (s, e) => {
      // With no action a click does nothing: this stub has no OnClick, which the VCL's TMenuItem
      // runs.
      if (Action == null) return;
      Action.ActionComponent = this;
      Action.OnExecute?.Invoke(Action);
    };

    public string Caption { get => FItem.Text; set => FItem.Text = value; }
    public ActnList.TAction Action { get; set; }

    internal void SetMenu(TPopupMenu Menu) {
      FMenu = Menu;
      Menu.FMenu.Items.Add(FItem);
    }

    public TPopupMenu GetParentMenu() => FMenu;
  }
}

namespace Borland.Vcl.Dialogs {
  public enum TMsgDlgType { mtConfirmation = 3 }
  public enum TMsgDlgBtn { mbYes, mbNo }
  [Flags] public enum TMsgDlgButtons { }

  public class Unit {
    public static void ShowMessage(string Msg) => MessageBox.Show(Msg);

    /// <summary>Returns the button's result: 1 OK, 6 Yes, 7 No.</summary>
    public static int MessageDlg(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx) {
      // Any set with mbYes gives Yes and No buttons, else OK; the caption is the product name, not
      // the VCL's type title such as Confirm.
      bool YesNo = ((int) Buttons & (1 << (int) TMsgDlgBtn.mbYes)) != 0;
      return (int) MessageBox.Show(Msg, Application.ProductName, YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK,
        DlgType == TMsgDlgType.mtConfirmation ? MessageBoxIcon.Question : MessageBoxIcon.None);
    }
  }

  public class TOpenDialog : TComponent {
    public TOpenDialog(Component AOwner) : base(AOwner) { }
    public string FileName { get; set; } = "";
    protected virtual FileDialog CreateDialog() => new OpenFileDialog();

    public bool Execute() {
      using (var Dialog = CreateDialog()) {
        Dialog.FileName = FileName;
        if (Dialog.ShowDialog() != DialogResult.OK) return false;
        FileName = Dialog.FileName;
        return true;
      }
    }
  }

  public class TSaveDialog : TOpenDialog {
    public TSaveDialog(Component AOwner) : base(AOwner) { }
    protected override FileDialog CreateDialog() => new SaveFileDialog();
  }

  public class TFontDialog : TComponent {
    public TFontDialog(Component AOwner) : base(AOwner) { }
    public TFont Font { get; } = new TFont();

    public bool Execute() {
      using (var Dialog = new FontDialog { Font = Font.ToFont(), ShowColor = true, Color = TControl.ToColor(Font.Color) }) {
        if (Dialog.ShowDialog() != DialogResult.OK) return false;
        // Bold, italic and other styles chosen in the dialog are dropped, as this TFont has no
        // Style.
        Font.Name = Dialog.Font.Name;
        Font.Size = (int) System.Math.Round(Dialog.Font.SizeInPoints);
        Font.Color = (TColor) System.Drawing.ColorTranslator.ToOle(Dialog.Color);
        return true;
      }
    }
  }
}
