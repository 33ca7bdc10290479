// The host's part: a program that puts the package's controls on a form, and in design mode the
// part of the IDE that installs the package and runs its property editor.
using System;
using System.Linq;
using Borland.Vcl.Classes;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Dialogs;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using Keyboard;
using KeyboardLayoutEditor;

static class Program {
  [STAThread]
  static void Main(string[] Args) {
    if (Args[0] == "editor") Editor(Args[1]);
    else if (Args[0] == "design") Design(Args[1]);
    else KeyboardForm(Args[0]);
  }

  /// <summary>Example.exe FILE: an edit and a keyboard that types into it.</summary>
  static void KeyboardForm(string FileName) {
    var Form = new TForm(null, 0, 0) { Caption = "Keyboard", ClientWidth = 640, ClientHeight = 260 };
    var Edit = new TEdit(Form) { Parent = Form, Left = 8, Top = 8, Width = 624 };
    var Keyboard = new TKeyboard(Form) { Parent = Form, Left = 8, Top = 40, Width = 624, Height = 212, LinkedControl = Edit };
    Keyboard.LoadKeyLayout(FileName);
    Keyboard.OnKey += (Sender, Key, Level, Value) => Console.WriteLine($"{Level} {Value}");
    Form.ShowModal();
  }

  /// <summary>Example.exe editor FILE: the layout editor with a button for each public job.</summary>
  static void Editor(string FileName) {
    var Form = new TForm(null, 0, 0) { Caption = "Layout editor", ClientWidth = 640, ClientHeight = 400 };
    var Editor = new TKeyboardLayoutEditor(Form) { Parent = Form, Top = 33, Width = 640, Height = 367 };
    var FontDialog = new TFontDialog(Form);
    var Jobs = new (string, Action)[] {
      ("New key", Editor.NewKey), ("Load", () => Editor.LoadLayout(FileName)), ("Save", () => Editor.SaveLayout(FileName)),
      ("Clear all", Editor.ClearAll), ("Left", () => Editor.MoveKeysLeft()), ("Right", () => Editor.MoveKeysRight()),
      ("Up", () => Editor.MoveKeysUp()), ("Down", () => Editor.MoveKeysDown()),
      ("Font", () => { if (FontDialog.Execute()) Editor.SetKeyFont(FontDialog.Font); })
    };
    for (int I = 0; I < Jobs.Length; I++) {
      var Job = Jobs[I].Item2;
      new TButton(Form) { Parent = Form, Left = 4 + 70 * I, Top = 4, Width = 66, Height = 25, Caption = Jobs[I].Item1 }.OnClick = Sender => Job();
    }
    Editor.OnKeyClicked += Editor.ShowKeyPropertiesDialog;
    Editor.OnKeyRightClicked += Editor.DeleteKey;
    Form.ShowModal();
  }

  /// <summary>
  /// Example.exe design FILE: installs the package, runs the editor registered for TKeyboard.Keys
  /// on a keyboard made through its registered class, and saves the edited keys to FILE.
  /// </summary>
  static void Design(string FileName) {
    CompReg.Unit.Register();
    foreach (var Entry in Borland.Vcl.Classes.Unit.RegisteredComponents)
      Console.WriteLine($"{Entry.Key}: {Type.GetTypeFromHandle(Entry.Value.FInstanceTypeHandle).Name}");
    var Registered = Borland.Vcl.Design.DesignIntf.Unit.PropertyEditors.First(E => E.PropertyName == "Keys");
    var Keyboard = (TKeyboard) ((TComponentClass) Registered.ComponentClass).__n44d8890f883820620ec58307(null);
    var Editor = (TPropertyEditor) ((TPropertyEditor.__n669fd21aba9707c2e809415d) Registered.EditorClass).__n44d8890f883820620ec58307(null, 1);
    Editor.SetPropEntry(0, Keyboard, typeof(TKeyboard).GetProperty(Registered.PropertyName));
    Console.WriteLine($"GetValue: {Editor.GetValue()}");
    Console.WriteLine($"GetAttributes: {Editor.GetAttributes()}");
    Editor.Edit();
    Keyboard.SaveKeyLayout(FileName);
    Console.WriteLine($"Keys saved: {Keyboard.Keys.Count}");
  }
}
