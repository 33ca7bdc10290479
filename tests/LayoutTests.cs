/*
 * Exercises the layout dialog TLayoutForm and the design-time pieces around it. Shift buttons and
 * a popup menu edit a TKeyCollection in place, and closing the dialog leaves the keys without
 * buttons. Registration and the Keys property editor are checked through the recorded entries and
 * a real Edit call. Each dialog is worked from a Ui.WhenShown callback armed before ShowModal or
 * Edit.
 */
using System.Linq;
using System.Windows.Forms;
using Borland.Vcl.Classes;
using Borland.Vcl.Design.DesignEditors;
using Keyboard;
using KeyboardLayoutEditor;
using LayoutF;
using LayoutProperty;
using Xunit;

public class LayoutTests {
  static TKeyCollection Collection(params TKey[] Keys) {
    var Result = new TKeyCollection();
    foreach (var Key in Keys) Result.AddKey(Key);
    return Result;
  }

  /// <summary>
  /// Gives each key's left and top in units, space-separated, so a series of moves reads as one
  /// string.
  /// </summary>
  static string Positions(TKeyCollection Keys) => string.Join(" ", Enumerable.Range(0, Keys.Count).Select(I => $"{Keys[I].Left},{Keys[I].Top}"));

  [Fact]
  public void ShiftsMoveEveryKeyByFourUnlessAKeyWouldPassZero() => Ui.Run(() => {
    var Keys = Collection(Ui.Key(TKeyType.ktNormal, "a", "a", 3, 4), Ui.Key(TKeyType.ktNormal, "b", "b", 10, 20));
    var Form = new TLayoutForm(null, Keys);
    string Seen = "";
    Ui.WhenShown(F => {
      // Trace from a at 3,4 and b at 10,20: Left would take a to -1, so nothing moves. Up gives
      // tops 0 and 16. A second Up would take a below 0 and is refused. Right, Down and Left then
      // move both keys by 4 each.
      foreach (string Button in new[] { "Left", "Up", "Up", "Right", "Down", "Left" }) {
        Ui.Press(F, Button);
        Seen += Positions(Keys) + "; ";
      }
      Ui.Press(F, "OK");
    });
    Form.ShowModal();
    Assert.Equal("3,4 10,20; 3,0 10,16; 3,0 10,16; 7,0 14,16; 7,4 14,20; 3,4 10,20; ", Seen);
  });

  [Fact]
  public void NewKeyAndDeleteKeyFromTheKeysPopupMenu() => Ui.Run(() => {
    var Keys = new TKeyCollection();
    var Form = new TLayoutForm(null, Keys);
    Ui.WhenShown(F => {
      // Each new key gets a 32 by 32 pixel button in the dialog.
      Ui.Press(F, "New key");
      Ui.Press(F, "New key");
      Assert.Equal(new object[] { 2, 32, 32 }, new object[] { Keys.Count, Keys[0].Control.Width, Keys[0].Control.Height });
      var First = Keys[0];
      // The key's Windows Forms button is the one whose Tag holds the key's control; a right click
      // opens its popup menu before Delete key is clicked.
      var Button = Ui.All(F).First(C => C.Tag == First.Control);
      Ui.Click(Button, Right: true);
      Button.ContextMenuStrip.Items.Cast<ToolStripItem>().First(I => I.Text == "Delete key").PerformClick();
      Assert.Equal(1, Keys.Count);
      Assert.NotSame(First, Keys[0]);
      // Deleting removes the key and disposes its button.
      Assert.True(Button.IsDisposed);
      Ui.Press(F, "OK");
    });
    Form.ShowModal();
  });

  [Fact]
  public void TheKeysOutliveTheFormWithNoButtonsLeft() => Ui.Run(() => {
    var Keys = Collection(Ui.Key(TKeyType.ktNormal, "a", "a"), Ui.Key(TKeyType.ktNormal, "b", "b", 8));
    var Form = new TLayoutForm(null, Keys);
    Ui.WhenShown(F => Ui.Press(F, "OK"));
    // OK gives a modal result of 1; after Free each key's Control is null while its captions
    // remain.
    Assert.Equal(1, Form.ShowModal());
    Form.Free();
    Assert.Equal(new object[] { 2, null, null, "b" }, new object[] { Keys.Count, Keys[0].Control, Keys[1].Control, Keys[1][TKeyLevel.klNormal] });
  });

  [Fact]
  public void RegisterRecordsBothComponentsAndTheKeysEditor() => Ui.Run(() => {
    CompReg.Unit.Register();
    // Both components go on the "Touch Screen" page in this order, and a single property editor is
    // recorded for TKeyboard's Keys.
    var Pages = Borland.Vcl.Classes.Unit.RegisteredComponents.Where(E => E.Key == "Touch Screen").Select(E => E.Value).ToList();
    Assert.Equal(new object[] { TKeyboard.Class, TKeyboardLayoutEditor.Class }, Pages);
    var Entry = Borland.Vcl.Design.DesignIntf.Unit.PropertyEditors.Single();
    Assert.Equal(new object[] { typeof(TKeyCollection), TKeyboard.Class, "Keys", TLayoutProperty.Class },
      new object[] { Entry.PropertyType, Entry.ComponentClass, Entry.PropertyName, Entry.EditorClass });
    // Making a TKeyboard through its metaclass shows the notice, which this callback closes.
    Ui.WhenShown(Box => Ui.Press(Box, "OK"));
    Assert.IsType<TKeyboard>(((TComponentClass) Entry.ComponentClass).__n44d8890f883820620ec58307(null));
    Assert.IsType<TLayoutProperty>(((TPropertyEditor.__n669fd21aba9707c2e809415d) Entry.EditorClass).__n44d8890f883820620ec58307(null, 1));
  });

  [Fact]
  public void EditingTheKeysPropertyLeavesTheKeyboardAButtonForEachKey() => Ui.Run(() => {
    var Keyboard = Ui.NewKeyboard(null);
    var Editor = new TLayoutProperty(null, 1);
    // Binds the editor to the keyboard's Keys property through reflection before Edit opens the
    // layout dialog.
    Editor.SetPropEntry(0, Keyboard, typeof(TKeyboard).GetProperty("Keys"));
    Ui.WhenShown(F => {
      Ui.Press(F, "New key");
      Ui.Press(F, "New key");
      Ui.Press(F, "OK");
    });
    Editor.Edit();
    // After the dialog closes, the keyboard owns one TKeyControl per key, in the same order as the
    // collection.
    var Buttons = Enumerable.Range(0, TComponentHelper.get_ComponentCount(Keyboard)).Select(I => TComponentHelper.get_Components(Keyboard, I)).OfType<TKeyControl>().ToList();
    Assert.Equal(2, Buttons.Count);
    Assert.Equal(Buttons, new[] { Keyboard.Keys[0].Control, Keyboard.Keys[1].Control });
  });
}
