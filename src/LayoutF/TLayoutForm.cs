using System;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.ActnList;
using Borland.Vcl.Buttons;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Dialogs;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using Borland.Vcl.Menus;
using Borland.Vcl.Types;
using Keyboard;
using KeyboardLayoutEditor;
using KeyPropertiesF;

namespace LayoutF {
    public partial class TLayoutForm : Borland.Vcl.Forms.TForm {
        public TPanel LayoutPanel;
        public TPopupMenu PopupMenu;
        public TOpenDialog OpenDialog;
        public TSaveDialog SaveDialog;
        public TFontDialog FontDialog;
        /// <summary>
        /// Supplied by the constructor, not created here. The form adds, deletes and reloads keys
        /// in it, but FormDestroy frees only the controls, not the collection.
        /// </summary>
        internal TKeyCollection m_Keys;
        /// <summary>
        /// Owned by the form: created in the constructor and freed in FormDestroy. It is copied
        /// into every new key, and SetFontActionExecute copies it into every existing key.
        /// </summary>
        internal TFont m_DefaultFont;
        /// <summary>
        /// Snap steps in pixels for dragging; the constructor sets both to 4. BtnMouseMove divides
        /// by them, so they must stay non-zero.
        /// </summary>
        internal int m_HGrid;
        internal int m_VGrid;
        /// <summary>
        /// m_MouseDown spans a left-button press. m_Drag is set once the pointer moves more than 2
        /// pixels from (m_X0, m_Y0), and only BtnClick clears it.
        /// </summary>
        internal bool m_MouseDown;
        internal bool m_Drag;
        internal int m_X0;
        internal int m_Y0;

        public void NewKeyActionExecute(object Sender) => NewKey();

        public void DeleteKeyActionExecute(object Sender) {
            // The key is found through the popup menu's PopupComponent, the control that was
            // right-clicked, and is removed from the collection first. The same control is then
            // reached again through the popup rather than through the key, and freed.
            m_Keys.DeleteAndFreeKey(((TKeyControl)((TPopupMenu)((TMenuItem)(((TAction)Sender).ActionComponent)).GetParentMenu()).PopupComponent).Key);
            ((TKeyControl)((TPopupMenu)((TMenuItem)(((TAction)Sender).ActionComponent)).GetParentMenu()).PopupComponent).Free();
        }

        public void PropertiesActionExecute(object Sender) => ShowPropertiesForm(Sender);

        /// <summary>
        /// Nothing is written when the save dialog is cancelled.
        /// </summary>
        public void SaveLayoutActionExecute(object Sender) {
            if (SaveDialog.Execute()) {
                String FileName = SaveDialog.FileName;
                m_Keys.SaveToFile(FileName);
            }
        }

        public void LoadLayoutActionExecute(object Sender) {
            if (OpenDialog.Execute()) {
                String FileName = OpenDialog.FileName;
                // The old controls must go before LoadFromFile replaces the keys, because
                // DestroyControls finds them by walking m_Keys. CreateControls then builds one
                // control per loaded key.
                DestroyControls();
                m_Keys.LoadFromFile(FileName);
                CreateControls();
            }
        }

        public void FormDestroy(object Sender) {
            // Frees every key control and clears each key's Control reference, then releases the
            // default font.
            DestroyControls();
            m_DefaultFont.Free();
        }

        public void ClearAllBtnExecute(object Sender) {
            // Clears only when MessageDlg returns 6 from a dialog that offers Yes and No.
            // DestroyControls runs first because it finds controls through m_Keys and would find
            // none after DeleteAllKeys.
            if (Borland.Vcl.Dialogs.Unit.MessageDlg(Borland.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(LayoutF.Unit), "LayoutF:TXT_CONFIRM_DELETE"), TMsgDlgType.mtConfirmation, (TMsgDlgButtons)((1 << (int)TMsgDlgBtn.mbYes) | (1 << (int)TMsgDlgBtn.mbNo)), 0) == 6) {
                DestroyControls();
                m_Keys.DeleteAllKeys();
            }
        }

        public void ShiftRightActionExecute(object Sender)
        {
            // Moves every key right by 4 in the key's own Left units; an empty collection is left
            // as it is.
            for (int i = 0; i <= (m_Keys.Count - 1); i++) {
                m_Keys[i].Left = m_Keys[i].Left + 4;
            }
        }

        public void ShiftLeftActionExecute(object Sender)
        {
            // The shift is all-or-nothing: if any key has Left below 4, the method returns before
            // moving anything, so keys keep their spacing. For example, with keys at 3 and 10,
            // neither moves.
            for (int i = 0; i <= (m_Keys.Count - 1); i++) {
                if (m_Keys[i].Left < 4)
                    return;
            }
            for (int i = 0; i <= (m_Keys.Count - 1); i++) {
                m_Keys[i].Left = m_Keys[i].Left - 4;
            }
        }

        public void ShiftDownActionExecute(object Sender)
        {
            // The same as ShiftRight, but applied to Top.
            for (int i = 0; i <= (m_Keys.Count - 1); i++) {
                m_Keys[i].Top = m_Keys[i].Top + 4;
            }
        }

        public void ShiftUpActionExecute(object Sender)
        {
            // The same all-or-nothing check as ShiftLeft, applied to Top.
            for (int i = 0; i <= (m_Keys.Count - 1); i++) {
                if (m_Keys[i].Top < 4)
                    return;
            }
            for (int i = 0; i <= (m_Keys.Count - 1); i++) {
                m_Keys[i].Top = m_Keys[i].Top - 4;
            }
        }

        public void SetFontActionExecute(object Sender) {
            // Short-circuit evaluation means FontDialog opens only when MessageDlg does not return
            // 7. A cancelled font dialog changes nothing.
            if (Borland.Vcl.Dialogs.Unit.MessageDlg(Borland.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(LayoutF.Unit), "LayoutF:TXT_CONFIRM_FONT_CHANGE"), TMsgDlgType.mtConfirmation, (TMsgDlgButtons)((1 << (int)TMsgDlgBtn.mbYes) | (1 << (int)TMsgDlgBtn.mbNo)), 0) != 7 && FontDialog.Execute()) {
                m_DefaultFont.Assign(FontDialog.Font);
                for (int i = 0; i <= (m_Keys.Count - 1); i++) {
                    // Each key gets its own copy of the new default font and then refreshes its
                    // control to show it.
                    m_Keys[i].Font.Assign(m_DefaultFont);
                    m_Keys[i].UpdateControl();
                }
            }
        }

        internal void NewKey() {
            // New keys start at the top-left corner with the default size and font. The key joins
            // the collection before its control is created and attached.
            TKey Key = new TKey(TKeyType.ktNormal);
            Key.Top = 0;
            Key.Left = 0;
            Key.Width = (TKeyWidth) Keyboard.Unit.DEFAULT_KEY_WIDTH;
            Key.Height = (TKeyHeight) Keyboard.Unit.DEFAULT_KEY_HEIGHT;
            Key.Font.Assign(m_DefaultFont);
            m_Keys.AddKey(Key);
            TKeyControl Control = CreateKeyControl();
            Key.AssignControl(Control);
        }

        internal TKeyControl CreateKeyControl() {
            // LayoutPanel both owns and parents the control, so the control sits on the grid and
            // is freed with the panel if not freed earlier.
            TKeyControl Result = new TKeyControl(LayoutPanel);
            Result.Parent = LayoutPanel;
            Result.OnMouseMove = BtnMouseMove;
            Result.OnMouseDown = BtnMouseDown;
            Result.OnMouseUp = BtnMouseUp;
            Result.PopupMenu = PopupMenu;
            Result.OnClick = BtnClick;
            return Result;
        }

        internal void ShowPropertiesForm(Object Sender) {
            TKey Key;
            // When the popup's action is the sender, the key comes from the right-clicked control;
            // when BtnClick is the caller, Sender is the control itself.
            if (Sender is TAction)
                Key = ((TKeyControl)((TPopupMenu)((TMenuItem)(((TAction)Sender).ActionComponent)).GetParentMenu()).PopupComponent).Key;
            else
                Key = ((TKeyControl)Sender).Key;
            TKeyPropertiesForm KeyPropertiesForm = new TKeyPropertiesForm(this, Key);
            try {
                // The key's control is refreshed only on mrOk. The finally block frees the form
                // even if ShowModal throws.
                if (KeyPropertiesForm.ShowModal() == TModalResult.mrOk)
                    Key.UpdateControl();
            } finally {
                KeyPropertiesForm.Free();
            }
        }

        internal void CreateControls() {
            for (int i = 0; i <= (m_Keys.Count - 1); i++) {
                TKeyControl Control = CreateKeyControl();
                m_Keys[i].AssignControl(Control);
            }
        }

        internal void DestroyControls() {
            for (int i = 0; i <= (m_Keys.Count - 1); i++) {
                TKeyControl Control = m_Keys[i].Control;
                // Keys without a control are skipped, so a second call finds nothing to free. Each
                // control is detached from the panel before it is freed, and its key's reference
                // is cleared.
                if ((Control != null)) {
                    Control.Parent = null;
                    Control.Free();
                    m_Keys[i].Control = null;
                }
            }
        }

        internal void CreateGrid() {
            TShape Shape;
            Int32 i = 0;
            do {
                Shape = new TShape(LayoutPanel);
                Shape.Shape = TShapeType.stRectangle;
                Shape.Pen.Style = TPenStyle.psSolid;
                Shape.Pen.Color = TColor.clSilver;
                Shape.Top = 0;
                Shape.Height = 1500;
                Shape.Left = i;
                Shape.Width = 1;
                i += 8;
                Shape.Parent = LayoutPanel;
            } while (!(i > 2000));
            i = 0;
            do {
                Shape = new TShape(LayoutPanel);
                Shape.Shape = TShapeType.stRectangle;
                Shape.Pen.Style = TPenStyle.psSolid;
                Shape.Pen.Color = TColor.clSilver;
                Shape.Top = i;
                Shape.Height = 1;
                Shape.Left = 0;
                Shape.Width = 2000;
                i += 8;
                Shape.Parent = LayoutPanel;
            } while (!(i > 1500));
        }

        internal void BtnMouseMove(Object Sender, TShiftState Shift, Int32 X, Int32 Y)
        {
            TKeyControl Btn = (TKeyControl)(Sender);
            // A move of more than 2 pixels from the press point on either axis turns the press
            // into a drag. Smaller movement still ends as a click.
            if (m_MouseDown)
                if (Math.Abs(X - m_X0) > 2 || Math.Abs(Y - m_Y0) > 2)
                    m_Drag = true;
            if (m_Drag) {
                TPoint P;
                // Uses the cursor's screen position mapped into the panel, not X and Y, which are
                // relative to the button being moved.
                P = LayoutPanel.ScreenToClient(Borland.Vcl.Controls.Unit.Mouse.CursorPos);
                // Integer division snaps to the grid, the key is then centred under the pointer,
                // and the result is converted to key units. For example, with P.X = 37, m_HGrid =
                // 4 and Btn.Width = 40: 37/4*4 = 36, minus 20 gives 16, which is then divided by
                // HORZ_BASE_UNIT.
                Btn.Key.Left = (P.X / m_HGrid * m_HGrid - Btn.Width / 2) / Keyboard.Unit.HORZ_BASE_UNIT;
                Btn.Key.Top = (P.Y / m_VGrid * m_VGrid - Btn.Height / 2) / Keyboard.Unit.VERT_BASE_UNIT;
            }
        }

        internal void BtnMouseDown(Object Sender, TMouseButton Button, TShiftState Shift, Int32 X, Int32 Y) {
            // Only the left button starts tracking. The press point is kept in the button's own
            // coordinates for the 2-pixel test.
            if (Button == TMouseButton.mbLeft) {
                m_MouseDown = true;
                m_X0 = X;
                m_Y0 = Y;
            }
        }

        internal void BtnMouseUp(Object Sender, TMouseButton Button, TShiftState Shift, Int32 X, Int32 Y) {
            // Releasing the button leaves m_Drag set, so that BtnClick can read it.
            if (Button == TMouseButton.mbLeft)
                m_MouseDown = false;
        }

        internal void BtnClick(Object Sender) {
            // A click that ends a drag only resets m_Drag; any other click opens the control's key
            // in the properties form.
            if (!m_Drag)
                ShowPropertiesForm(Sender);
            else
                m_Drag = false;
        }

        /// <summary>
        /// FontDialog must already be assigned when this body runs, because m_DefaultFont copies
        /// its font. The grid shapes are created before the key controls.
        /// </summary>
        public TLayoutForm(System.ComponentModel.Component AOwner, TKeyCollection Keys) : base(AOwner) {
            m_Keys = Keys;
            m_DefaultFont = new TFont();
            m_DefaultFont.Assign(FontDialog.Font);
            m_HGrid = 4;
            m_VGrid = 4;
            CreateGrid();
            CreateControls();
        }

        /// <summary>
        /// Runs LayoutF.Unit's static constructor before any TLayoutForm member is used.
        /// </summary>
        static TLayoutForm() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LayoutF.Unit).TypeHandle);

        /// <summary>
        /// Passes its arguments to the base form only and sets no fields, so m_Keys and
        /// m_DefaultFont stay null and no grid or key controls are built.
        /// </summary>
        public TLayoutForm(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue((0))] Int32 Dummy, [System.Runtime.InteropServices.DefaultParameterValue(((__n5282dcb73b7e25acd120ba7d)(0)))] [System.Runtime.InteropServices.In] __n5282dcb73b7e25acd120ba7d i) : base(AOwner, Dummy, i) {
        }

        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public partial class MetaTLayoutForm : Borland.Vcl.Forms.TForm.__n5b1e0a34e8ae09a62a0eb5a3 {
            public static MetaTLayoutForm Instance;

            public MetaTLayoutForm() {
                base.FInstanceTypeHandle = typeof(LayoutF.TLayoutForm).TypeHandle;
                base.FClassParent = Borland.Vcl.Forms.TForm.__n5b1e0a34e8ae09a62a0eb5a3.__nb235c1e93c71e7796b98d39c;
            }

            /// <summary>
            /// As with the other metaclasses, Instance is stored before TLayoutForm's static
            /// constructor is forced to run.
            /// </summary>
            static MetaTLayoutForm() {
                Instance = new MetaTLayoutForm();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LayoutF.TLayoutForm).TypeHandle);
            }

            /// <summary>
            /// Factory for the key-collection constructor, so a form made through the metaclass
            /// builds its grid and key controls.
            /// </summary>
            public virtual Object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner, TKeyCollection Keys) => new TLayoutForm(AOwner, Keys);

            public override Object __n031d950c2947446590b0e203(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue((0))] Int32 Dummy, [System.Runtime.InteropServices.DefaultParameterValue(((__n5282dcb73b7e25acd120ba7d)(0)))] [System.Runtime.InteropServices.In] __n5282dcb73b7e25acd120ba7d i) => new TLayoutForm(AOwner, Dummy, i);
        }
    }
}
