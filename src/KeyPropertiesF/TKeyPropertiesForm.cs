/*
 * A modal dialog that edits one keyboard key. The constructor copies the key's type, three
 * captions, three values, size and font into the controls. Closing with any result other than
 * Cancel writes them back. The type radio group decides which edits are enabled, and when the user
 * picks certain types it swaps the normal caption's font and text. The font button and the type
 * handler change m_Key's font directly, so those changes stay even when the dialog is cancelled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace KeyPropertiesF {
public partial class TKeyPropertiesForm : Borland.Vcl.Forms.TForm {

  public Borland.Vcl.StdCtrls.TButton OKBtn;
  public Borland.Vcl.StdCtrls.TButton CancelBtn;
  public Borland.Vcl.ExtCtrls.TRadioGroup KeyTypeRadioGroup;
  public Borland.Vcl.StdCtrls.TGroupBox KeyCaptionsGroupBox;
  public Borland.Vcl.StdCtrls.TEdit NormalCaptionEdit;
  public Borland.Vcl.StdCtrls.TLabel Label1;
  public Borland.Vcl.StdCtrls.TLabel Label2;
  public Borland.Vcl.StdCtrls.TLabel Label3;
  public Borland.Vcl.StdCtrls.TEdit ShiftCaptionEdit;
  public Borland.Vcl.StdCtrls.TEdit AltGrCaptionEdit;
  public Borland.Vcl.StdCtrls.TGroupBox KeyValuesGroupBox;
  public Borland.Vcl.StdCtrls.TLabel Label4;
  public Borland.Vcl.StdCtrls.TLabel Label5;
  public Borland.Vcl.StdCtrls.TLabel Label6;
  public Borland.Vcl.StdCtrls.TEdit NormalValueEdit;
  public Borland.Vcl.StdCtrls.TEdit ShiftValueEdit;
  public Borland.Vcl.StdCtrls.TEdit AltGrValueEdit;
  public Borland.Vcl.StdCtrls.TComboBox KeyWidthComboBox;
  public Borland.Vcl.StdCtrls.TLabel Label7;
  public Borland.Vcl.StdCtrls.TLabel Label8;
  public Borland.Vcl.StdCtrls.TComboBox KeyHeightComboBox;
  public Borland.Vcl.StdCtrls.TButton FontBtn;
  public Borland.Vcl.Dialogs.TFontDialog FontDialog;
  public Borland.Vcl.StdCtrls.TLabel FontLabel;
  /// <summary>
  /// The key being edited. The form writes into it directly and never frees it.
  /// </summary>
  internal Keyboard.TKey m_Key;
  /// <summary>
  /// True only while LoadProperties runs. While it is set, the type click handler skips its font
  /// and caption changes.
  /// </summary>
  internal bool m_Load;
  /// <summary>
  /// UpdateControls runs first, even while loading, so enabling and clearing always follow the
  /// current type. Only clicks made outside loading change fonts and captions.
  /// </summary>
  public void KeyTypeRadioGroupClick(System.Object Sender) {
    UpdateControls();
    if (!m_Load) {
      Keyboard.TKeyType KeyType = (Keyboard.TKeyType) KeyTypeRadioGroup.ItemIndex;
      // For ktEnter, and for types from ktPageUp up to but not including ktFunction, both the edit
      // and the key itself switch to the WINGDINGS font. Cancelling the dialog does not undo the
      // key's font.
      if (((KeyType == Keyboard.TKeyType.ktEnter) || ((KeyType >= Keyboard.TKeyType.ktPageUp) && 
         (KeyType < Keyboard.TKeyType.ktFunction)))) {
        NormalCaptionEdit.Font.Name = Keyboard.Unit.WINGDINGS;
        m_Key.Font.Name = Keyboard.Unit.WINGDINGS;
      }
      // Each listed index replaces the normal caption with a fixed one-character text. Any other
      // index leaves the typed text as it is. The indexes are distinct, so the order of these
      // checks does not matter.
      if (KeyTypeRadioGroup.ItemIndex == 12) NormalCaptionEdit.Text = "ñ";
      if (KeyTypeRadioGroup.ItemIndex == 13) NormalCaptionEdit.Text = "ò";
      if (KeyTypeRadioGroup.ItemIndex == 16) NormalCaptionEdit.Text = "á";
      if (KeyTypeRadioGroup.ItemIndex == 17) NormalCaptionEdit.Text = "â";
      if (KeyTypeRadioGroup.ItemIndex == 14) NormalCaptionEdit.Text = "ß";
      if (KeyTypeRadioGroup.ItemIndex == 15) NormalCaptionEdit.Text = "à";
      if (KeyTypeRadioGroup.ItemIndex == 5) NormalCaptionEdit.Text = "Ã";
    }
  }

  /// <summary>
  /// Any ModalResult other than mrCancel saves, so OK and every other non-cancel result commit the
  /// edits.
  /// </summary>
  public void FormClose(System.Object Sender, ref Borland.Vcl.Forms.TCloseAction Action) {
    if (ModalResult != Borland.Vcl.Controls.TModalResult.mrCancel) SaveProperties();
  }

  /// <summary>
  /// The dialog opens with the key's current font. On confirm, the whole font is copied into the
  /// key, while the three caption edits take only its name and keep their own size.
  /// </summary>
  public void FontBtnClick(System.Object Sender) {
    FontDialog.Font.Assign(m_Key.Font);
    if (FontDialog.Execute()) {
      m_Key.Font.Assign(FontDialog.Font);
      NormalCaptionEdit.Font.Name = m_Key.Font.Name;
      ShiftCaptionEdit.Font.Name = m_Key.Font.Name;
      AltGrCaptionEdit.Font.Name = m_Key.Font.Name;
    }
  }

  /// <summary>
  /// Fills the controls from the key; m_Load keeps the type's click from setting a glyph.
  /// </summary>
  internal void LoadProperties() {
    m_Load = true;
    KeyTypeRadioGroup.ItemIndex = (int) m_Key.KeyType;
    NormalCaptionEdit.Text = m_Key[Keyboard.TKeyLevel.klNormal];
    ShiftCaptionEdit.Text = m_Key[Keyboard.TKeyLevel.klShift];
    AltGrCaptionEdit.Text = m_Key[Keyboard.TKeyLevel.klAltGr];
    NormalValueEdit.Text = m_Key.get_KeyValue(Keyboard.TKeyLevel.klNormal);
    ShiftValueEdit.Text = m_Key.get_KeyValue(Keyboard.TKeyLevel.klShift);
    AltGrValueEdit.Text = m_Key.get_KeyValue(Keyboard.TKeyLevel.klAltGr);
    // Enum values map to combo indexes by subtracting one: a width value of 1 selects the first
    // item. SaveProperties adds the one back.
    KeyWidthComboBox.ItemIndex = (int) m_Key.Width - 1;
    KeyHeightComboBox.ItemIndex = (int) m_Key.Height - 1;
    NormalCaptionEdit.Font.Name = m_Key.Font.Name;
    ShiftCaptionEdit.Font.Name = m_Key.Font.Name;
    AltGrCaptionEdit.Font.Name = m_Key.Font.Name;
    m_Load = false;
  }

  /// <summary>
  /// Writes the controls back to the key. The values go before the type, so a type other than
  /// Normal erases them.
  /// </summary>
  internal void SaveProperties() {
    m_Key[Keyboard.TKeyLevel.klNormal] = NormalCaptionEdit.Text;
    m_Key[Keyboard.TKeyLevel.klShift] = ShiftCaptionEdit.Text;
    m_Key[Keyboard.TKeyLevel.klAltGr] = AltGrCaptionEdit.Text;
    m_Key.set_KeyValue(Keyboard.TKeyLevel.klNormal, NormalValueEdit.Text);
    m_Key.set_KeyValue(Keyboard.TKeyLevel.klShift, ShiftValueEdit.Text);
    m_Key.set_KeyValue(Keyboard.TKeyLevel.klAltGr, AltGrValueEdit.Text);
    m_Key.KeyType = (Keyboard.TKeyType) KeyTypeRadioGroup.ItemIndex;
    // Adding one reverses the load offset. A combo with no selection (index -1) yields enum value
    // 0.
    m_Key.Width = (Keyboard.TKeyWidth) (KeyWidthComboBox.ItemIndex + 1);
    m_Key.Height = (Keyboard.TKeyHeight) (KeyHeightComboBox.ItemIndex + 1);
  }

  /// <summary>
  /// Only type index 0 enables the value edits and the shift and AltGr caption edits. Disabled
  /// edits are painted in the button-face colour. The normal caption edit is enabled for every
  /// type.
  /// </summary>
  internal void UpdateControls() {
    NormalValueEdit.Enabled = (KeyTypeRadioGroup.ItemIndex == 0);
    ShiftValueEdit.Enabled = (KeyTypeRadioGroup.ItemIndex == 0);
    AltGrValueEdit.Enabled = (KeyTypeRadioGroup.ItemIndex == 0);
    ShiftCaptionEdit.Enabled = (KeyTypeRadioGroup.ItemIndex == 0);
    AltGrCaptionEdit.Enabled = (KeyTypeRadioGroup.ItemIndex == 0);
    if (NormalValueEdit.Enabled) NormalValueEdit.Color = Borland.Vcl.Graphics.TColor.clWindow; else 
       NormalValueEdit.Color = Borland.Vcl.Graphics.TColor.clBtnFace;
    if (ShiftValueEdit.Enabled) ShiftValueEdit.Color = Borland.Vcl.Graphics.TColor.clWindow; else 
       ShiftValueEdit.Color = Borland.Vcl.Graphics.TColor.clBtnFace;
    if (AltGrValueEdit.Enabled) AltGrValueEdit.Color = Borland.Vcl.Graphics.TColor.clWindow; else 
      AltGrValueEdit.Color = Borland.Vcl.Graphics.TColor.clBtnFace;
    if (ShiftCaptionEdit.Enabled) ShiftCaptionEdit.Color = Borland.Vcl.Graphics.TColor.clWindow; else 
       ShiftCaptionEdit.Color = Borland.Vcl.Graphics.TColor.clBtnFace;
    if (AltGrCaptionEdit.Enabled) AltGrCaptionEdit.Color = Borland.Vcl.Graphics.TColor.clWindow; else 
       AltGrCaptionEdit.Color = Borland.Vcl.Graphics.TColor.clBtnFace;
    // Indexes 1 to 17 also blank the shift and AltGr captions, so a later save stores empty
    // captions for those levels. Index 0 and indexes of 18 or more keep them.
    if ((KeyTypeRadioGroup.ItemIndex > 0) && (KeyTypeRadioGroup.ItemIndex < 18)) {
      ShiftCaptionEdit.Text = "";
      AltGrCaptionEdit.Text = "";
    }
  }

  /// <summary>
  /// Loading runs before UpdateControls, so enabling reflects the key's stored type. The label
  /// reads m_Key.Control, so the key must already have a control; for example it shows "MS Sans
  /// Serif 8".
  /// </summary>
  public TKeyPropertiesForm(System.ComponentModel.Component AOwner, Keyboard.TKey Key) : base (AOwner) {
    m_Key = Key;
    m_Load = false;
    LoadProperties();
    UpdateControls();
    FontLabel.Caption = ((m_Key.Control.Font.Name + " ") 
       + Borland.Vcl.SysUtils.Unit.IntToStr(m_Key.Control.Font.Size));
  }

  /// <summary>
  /// Runs Unit's static constructor before this type is first used.
  /// </summary>
  static TKeyPropertiesForm() {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
  }

  public TKeyPropertiesForm(System.ComponentModel.Component AOwner, int Dummy = 0, 
     Borland.Vcl.Forms.__n5282dcb73b7e25acd120ba7d i = (Borland.Vcl.Forms.__n5282dcb73b7e25acd120ba7d) (0)) : base (
     AOwner, Dummy, i
    ) {
  }
}

// Unit KeyPropertiesF 

}
