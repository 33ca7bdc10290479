/*
 * Drives the keyboard layout editor and its key properties dialog on the shared UI thread through
 * Ui. Dialog buttons are clicked from a WhenShown callback, which runs inside the modal loop of
 * the next ShowKeyPropertiesDialog or ShowModal call, so each callback is armed before that call.
 * Keys are made through NewEditor or Ui.Key. They are checked both as data (captions, values,
 * positions in grid units) and as their button controls in pixels.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Graphics;
using Keyboard;
using KeyboardLayoutEditor;
using KeyPropertiesF;
using Xunit;

public class EditorTests {
  static TKeyboardLayoutEditor NewEditor(int Keys) {
    var Editor = new TKeyboardLayoutEditor(null) { Width = 400, Height = 200, BevelOuter = Borland.Vcl.Controls.TBevelCut.bvNone };
    for (int I = 0; I < Keys; I++) Editor.NewKey();
    return Editor;
  }

  /// <summary>
  /// Counts only the key buttons among the editor's children, because the grid lines are TShape
  /// children of the editor as well.
  /// </summary>
  static int KeyButtons(TKeyboardLayoutEditor Editor) =>
    Enumerable.Range(0, Editor.ControlCount).Count(I => Editor.get_Controls(I) is TKeyControl);

  /// <summary>
  /// The Windows Forms window carries its TKeyPropertiesForm in Tag, which is how callbacks reach
  /// the dialog's edits.
  /// </summary>
  static TKeyPropertiesForm Dialog(Form F) => (TKeyPropertiesForm) F.Tag;

  [Fact]
  public void OkInThePropertiesDialogSavesTheKeyAndRedrawsItsButton() => Ui.Run(() => {
    var Editor = NewEditor(1);
    var Key = Editor[0];
    Ui.WhenShown(F => {
      Dialog(F).NormalCaptionEdit.Text = "q";
      Dialog(F).ShiftCaptionEdit.Text = "Q";
      Dialog(F).NormalValueEdit.Text = "q";
      // Item index 15 picks width 16. At the editor's 4 pixels per unit, the button becomes 64
      // pixels wide, as the last assert checks.
      Dialog(F).KeyWidthComboBox.ItemIndex = 15;
      Ui.Press(F, "OK");
    });
    Editor.ShowKeyPropertiesDialog(Key);
    Assert.Equal(new object[] { "q", "Q", "q", (TKeyWidth) 16 }, new object[] { Key[TKeyLevel.klNormal], Key[TKeyLevel.klShift], Key.get_KeyValue(TKeyLevel.klNormal), Key.Width });
    Assert.Equal(new object[] { "q", 64 }, new object[] { Key.Control.Caption, Key.Control.Width });
  });

  [Fact]
  public void CancelLeavesTheKeyAndATitleBarCloseSavesItUnredrawn() => Ui.Run(() => {
    var Key = Ui.Key(TKeyType.ktNormal, "a", "a");
    Key.AssignControl(new TKeyControl(null));
    // Both ways of closing run in turn against the same key: Cancel returns 2 and keeps "a", while
    // a title-bar close returns 0 yet still stores "b".
    foreach (string Close in new[] { "Cancel", "title bar" }) {
      var Form = new TKeyPropertiesForm(null, Key);
      Ui.WhenShown(F => {
        Dialog(F).NormalCaptionEdit.Text = "b";
        if (Close == "Cancel") Ui.Press(F, "Cancel"); else F.Close();
      });
      int Result = Form.ShowModal();
      Form.Free();
      Assert.Equal(Close == "Cancel" ? "a" : "b", Key[TKeyLevel.klNormal]);
      Assert.Equal(Close == "Cancel" ? 2 : 0, Result);
    }
    // Neither close redraws the button, so its caption stays "a" even after the key holds "b".
    Assert.Equal("a", Key.Control.Caption);
  });

  [Fact]
  public void AKeyTypeOtherThanNormalClearsCaptionsErasesValuesAndSetsAGlyph() => Ui.Run(() => {
    var Key = Ui.Key(TKeyType.ktNormal, "a", "a");
    Key.AssignControl(new TKeyControl(null));
    var Form = new TKeyPropertiesForm(null, Key);
    bool ValueEditEnabled = true;
    Ui.WhenShown(F => {
      // Choosing Page Up disables the value edit and clears and greys the shift caption while the
      // dialog is open; the state is read here because the form is gone after OK.
      Ui.Press(F, "Page Up");
      ValueEditEnabled = Dialog(F).NormalValueEdit.Enabled;
      Assert.Equal(new object[] { "", TColor.clBtnFace }, new object[] { Dialog(F).ShiftCaptionEdit.Text, Dialog(F).ShiftCaptionEdit.Color });
      Ui.Press(F, "OK");
    });
    Form.ShowModal();
    Assert.False(ValueEditEnabled);
    // On OK the key takes the Page Up type with the asserted glyph caption in a Wingdings font,
    // and its shift caption and value are left empty.
    Assert.Equal(new object[] { TKeyType.ktPageUp, "ñ", "", "", "Wingdings" },
      new object[] { Key.KeyType, Key[TKeyLevel.klNormal], Key[TKeyLevel.klShift], Key.get_KeyValue(TKeyLevel.klShift), Key.Font.Name });
  });

  [Fact]
  public void AGroupMoveStopsWholeAtAnEdgeAndRejectsADeltaUnderOne() => Ui.Run(() => {
    var Editor = NewEditor(2);
    Editor[1].Left = 80;
    // With the first key at 0, a left move by the default delta would pass the edge, so neither
    // key moves. A right move of 17 likewise leaves both at 0 and 80, while 10 fits and moves them
    // to 10 and 90.
    Editor.MoveKeysLeft();
    Editor.MoveKeysRight(17);
    Assert.Equal(new[] { 0, 80 }, new[] { Editor[0].Left, Editor[1].Left });
    Editor.MoveKeysRight(10);
    Editor.MoveKeysDown(4);
    Assert.Equal(new[] { 10, 90, 4 }, new[] { Editor[0].Left, Editor[1].Left, Editor[1].Top });
    // Turning off the design-area limit lets keys pass the top: 4 minus 8 gives -4.
    Editor.LimitDesignArea = false;
    Editor.MoveKeysUp(8);
    Assert.Equal(-4, Editor[0].Top);
    // A negative delta is refused with an exception whose message names the value.
    var Error = Assert.ThrowsAny<Exception>(() => Editor.MoveKeysLeft(-3));
    Assert.Contains("-3", Error.Message);
  });

  [Fact]
  public void NewDeleteAndClearAllAddAndRemoveKeyButtons() => Ui.Run(() => {
    var Editor = NewEditor(3);
    var First = Editor[0];
    // A new key gets a 16 by 16 pixel button at the editor's top left, in MS Sans Serif, parented
    // to the editor.
    Assert.Equal(new object[] { 0, 0, 16, 16, "MS Sans Serif", Editor }, new object[] { First.Control.Left, First.Control.Top, First.Control.Width, First.Control.Height, First.Font.Name, First.Control.Parent });
    Editor.DeleteKey(First);
    Assert.Equal(2, KeyButtons(Editor));
    // Deleting the first key moves the rest down, so index 0 now holds a different key.
    Assert.NotSame(First, Editor[0]);
    Editor.ClearAll();
    Assert.Equal(0, KeyButtons(Editor));
  });

  [Fact]
  public void ALayoutSavedByTheEditorLoadsIntoAKeyboard() => Ui.Run(() => {
    var Editor = NewEditor(2);
    Editor[1].Left = 8;
    Editor[1][TKeyLevel.klNormal] = "b";
    string FileName = Path.GetTempFileName();
    Editor.SaveLayout(FileName);
    var Keyboard = Ui.NewKeyboard(null);
    Keyboard.LoadKeyLayout(FileName);
    Assert.Equal(new object[] { 2, 8, "b" }, new object[] { Keyboard.Keys.Count, Keyboard.Keys[1].Left, Keyboard.Keys[1].Control.Caption });
  });

  [Fact]
  public void GridColorRecoloursEveryGridLine() => Ui.Run(() => {
    var Editor = NewEditor(0);
    Editor.GridColor = TColor.clRed;
    var Lines = Enumerable.Range(0, Editor.ControlCount).Select(I => Editor.get_Controls(I)).OfType<TShape>().ToList();
    // Lines are 4 pixels apart over 2000 by 1500 pixels, plus a closing line each way: 501 one way
    // and 376 the other, 877 shapes, every one recoloured.
    Assert.Equal(2000 / 4 + 1 + 1500 / 4 + 1, Lines.Count);
    Assert.All(Lines, Line => Assert.Equal(TColor.clRed, Line.Pen.Color));
  });
}
