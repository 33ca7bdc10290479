/*
 * Tests the key data and the TKeyboard panel. Layout files are saved and loaded through
 * TKeyCollection or the keyboard. Key presses are made by clicking key buttons on a modal form
 * built by KeyboardForm, with callbacks run through Ui.WhenShown inside ShowModal. Results are
 * compared as strings from Describe or as event logs filled by the keyboard's OnKey and
 * state-change handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using Borland.Vcl.StdCtrls;
using Keyboard;
using Xunit;

public class KeyboardTests {
  /// <summary>
  /// Joins every field a layout file is expected to keep into one string, so two keys compare equal
  /// only if all of them match, fonts included.
  /// </summary>
  static string Describe(TKey K) => string.Join("|", K.KeyType, K[TKeyLevel.klNormal], K[TKeyLevel.klShift], K[TKeyLevel.klAltGr],
    K.get_KeyValue(TKeyLevel.klNormal), K.get_KeyValue(TKeyLevel.klShift), K.get_KeyValue(TKeyLevel.klAltGr),
    K.Left, K.Top, K.Width, K.Height, K.Visible, K.Enabled, K.Font.Name, K.Font.Size, K.Font.Color);

  static IEnumerable<string> Describe(TKeyCollection Keys) => Enumerable.Range(0, Keys.Count).Select(I => Describe(Keys[I]));

  [Fact]
  public void LayoutFileRoundTripKeepsEveryField() {
    var Keys = new TKeyCollection();
    var A = Ui.Key(TKeyType.ktNormal, "a", "a", 3, 5);
    A[TKeyLevel.klAltGr] = "ae";
    A.set_KeyValue(TKeyLevel.klAltGr, "æ");
    var Font = new TFont { Name = "Courier", Size = 14, Color = TColor.clRed };
    A.Font = Font;
    // The key keeps a copy: the caller's font stays the caller's own.
    Font.Name = "Arial";
    Assert.Equal("Courier", A.Font.Name);
    A.Enabled = false;
    var B = Ui.Key(TKeyType.ktEnter, "Enter", "", 40, 9);
    B.Width = (TKeyWidth) 16;
    B.Height = (TKeyHeight) 4;
    B.Visible = false;
    Keys.AddKey(A);
    Keys.AddKey(B);
    string FileName = Path.GetTempFileName();
    Keys.SaveToFile(FileName);
    var Read = new TKeyCollection();
    Read.LoadFromFile(FileName);
    Assert.Equal(Describe(Keys), Describe(Read));
  }

  [Fact]
  public void ReadingAFileThatIsNoLayoutThrowsAndLeavesTheCollectionEmpty() {
    string FileName = Path.GetTempFileName();
    File.WriteAllText(FileName, "not a layout");
    var Keys = new TKeyCollection();
    Keys.AddKey(Ui.Key(TKeyType.ktNormal, "a", "a"));
    // The failed load leaves the collection empty, dropping the key that was added before it.
    Assert.ThrowsAny<Exception>(() => Keys.LoadFromFile(FileName));
    Assert.Equal(0, Keys.Count);
  }

  static (TForm, TKeyboard) KeyboardForm(params TKey[] Keys) {
    var Form = new TForm(null, 0, 0);
    // Ui.NewKeyboard answers the notice the keyboard shows when it is made; the panel then sits 30
    // pixels down in the form.
    var Keyboard = Ui.NewKeyboard(Form);
    Keyboard.Parent = Form;
    Keyboard.Top = 30;
    var Collection = new TKeyCollection();
    foreach (var Key in Keys) Collection.AddKey(Key);
    Keyboard.Keys = Collection;
    return (Form, Keyboard);
  }

  [Fact]
  public void ClickingKeysTypesIntoTheLinkedEdit() => Ui.Run(() => {
    var (Form, Keyboard) = KeyboardForm(Ui.Key(TKeyType.ktNormal, "KeyA", "a"), Ui.Key(TKeyType.ktNormal, "KeyB", "b", 8),
      Ui.Key(TKeyType.ktBackspace, "Bksp", "", 16), Ui.Key(TKeyType.ktLeft, "Left", "", 24));
    var Edit = new TEdit(Form) { Parent = Form, Width = 200 };
    Keyboard.LinkedControl = Edit;
    // Upper case affects the values reported to OnKey, which log "A" and "B", yet the edit
    // receives "aab".
    Keyboard.CharCase = TEditCharCase.ecUpperCase;
    var Reported = new List<string>();
    Keyboard.OnKey += (Sender, Key, Level, Value) => Reported.Add(Value);
    int Caret = -1;
    Ui.WhenShown(F => {
      // Trace: a, b, b give "abb"; Backspace leaves "ab"; Left puts the caret at 1; a is inserted
      // there, giving "aab" with the caret at 2. Backspace and Left report an empty value.
      foreach (string Caption in new[] { "KeyA", "KeyB", "KeyB", "Bksp", "Left", "KeyA" }) Ui.Press(F, Caption);
      // The TEdit's native text box is found by its text, since it is the control holding "aab".
      Caret = ((TextBox) Ui.Find(F, "aab")).SelectionStart;
      F.Close();
    });
    Form.ShowModal();
    Assert.Equal("aab", Edit.Text);
    Assert.Equal(2, Caret);
    Assert.Equal(new[] { "A", "B", "B", "", "", "A" }, Reported);
  });

  [Fact]
  public void ShiftIsOneShotCapsLatchesAndAltGrAppliesToOneKey() => Ui.Run(() => {
    var A = Ui.Key(TKeyType.ktNormal, "KeyA", "a");
    A[TKeyLevel.klAltGr] = "KeyAE";
    A.set_KeyValue(TKeyLevel.klAltGr, "æ");
    var Caps = Ui.Key(TKeyType.ktCapsLock, "Caps", "", 16);
    var (Form, Keyboard) = KeyboardForm(A, Ui.Key(TKeyType.ktShift, "Shift", "", 8), Caps, Ui.Key(TKeyType.ktAltGr, "AltGr", "", 24));
    var Log = new List<string>();
    Keyboard.OnKey += (Sender, Key, Level, Value) => Log.Add($"{Level} {Value}");
    Keyboard.OnShiftStateChange += (Sender, On) => Log.Add($"Shift {On}");
    Keyboard.OnCapsStateChange += (Sender, On) => Log.Add($"Caps {On}");
    Keyboard.OnAltGrStateChange += (Sender, On) => Log.Add($"AltGr {On}");
    // Shift is one-shot: button captions turn upper case, so the next press finds "KEYA", and
    // shift turns off after that key. Caps turns shift on too and stays latched through a key,
    // shown in red. Shift then drops both, and the caption goes black. AltGr applies to one key
    // only, so the next key is back at the normal level.
    Ui.WhenShown(F => {
      Ui.Press(F, "Shift");
      Ui.Press(F, "KEYA");
      Ui.Press(F, "Caps");
      Assert.Equal(TColor.clRed, Caps.Control.Font.Color);
      Ui.Press(F, "KEYA");
      Ui.Press(F, "Shift");
      Assert.Equal(TColor.clBlack, Caps.Control.Font.Color);
      Ui.Press(F, "AltGr");
      Ui.Press(F, "KeyAE");
      Ui.Press(F, "KeyA");
      F.Close();
    });
    Form.ShowModal();
    Assert.Equal(new[] { "Shift True", "klShift A", "Shift False", "Shift True", "Caps True", "klShift A", "Shift False", "Caps False",
      "AltGr True", "klAltGr æ", "AltGr False", "klNormal a" }, Log);
  });

  [Fact]
  public void KeysScaleToThePanelWhenItIsResized() => Ui.Run(() => {
    var Far = Ui.Key(TKeyType.ktNormal, "Far", "f", 92, 8);
    var (Form, Keyboard) = KeyboardForm(Ui.Key(TKeyType.ktNormal, "Near", "n"), Far);
    Ui.WhenShown(F => {
      // Keys span 100 by 16 units; the panel holds 150 by 32, so a key of 8 units grows by 16
      // pixels across and 32 down.
      Keyboard.Width = 616;
      Keyboard.Height = 136;
      F.Close();
    });
    Form.ShowModal();
    // The asserted figures mean 6 pixels per unit across and 8 down: left 92×6 = 552, width 8×6 =
    // 48, top and height 8×8 = 64.
    Assert.Equal(new[] { 552, 64, 48, 64 }, new[] { Far.Control.Left, Far.Control.Top, Far.Control.Width, Far.Control.Height });
    // A layout loaded into the panel is fitted to it at once.
    string FileName = Path.GetTempFileName();
    Keyboard.SaveKeyLayout(FileName);
    Keyboard.LoadKeyLayout(FileName);
    var Loaded = Keyboard.Keys[1].Control;
    Assert.Equal(new[] { 552, 64, 48, 64 }, new[] { Loaded.Left, Loaded.Top, Loaded.Width, Loaded.Height });
  });

  [Fact]
  public void LoadingAMissingLayoutThrowsItsNameAndKeepsTheKeys() => Ui.Run(() => {
    var (Form, Keyboard) = KeyboardForm(Ui.Key(TKeyType.ktNormal, "KeyA", "a"));
    string Missing = Path.Combine(Path.GetTempPath(), "missing.kbl");
    // The failed load names the missing path in its message and keeps the existing keys, which
    // SearchKey still finds by their normal value.
    var Error = Assert.ThrowsAny<Exception>(() => Keyboard.LoadKeyLayout(Missing));
    Assert.Contains(Missing, Error.Message);
    Assert.Equal(1, Keyboard.Keys.Count);
    Assert.Same(Keyboard.Keys[0], Keyboard.SearchKey(TKeyLevel.klNormal, "a"));
  });
}
