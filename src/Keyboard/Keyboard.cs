/*
 * Implements an on-screen keyboard panel: TKeyboard keeps a TKeyCollection of TKey descriptions,
 * creates one TKeyControl speed button per key, and handles each button's click through the key
 * the button points back to. Key position and size are stored in layout base units, scaled to
 * pixels, and stretched by ResizeKeyboard to fill the panel. Shift, Caps Lock and AltGr are
 * latched states shared by KeyClick, ShowKeyState and DoLinkedControlAction, and they pick which
 * of a key's three caption and value slots is shown and sent. A click on a character key raises
 * OnKey and forwards the key as messages to an optional linked control.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Vcl.Buttons;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Graphics;
using Borland.Vcl.StdCtrls;

namespace Keyboard
{
	public partial class TKey : IDisposable
	{
		/// <summary>
		/// One slot per TKeyLevel, indexed by the level's numeric value; slot 0 is the caption that
		/// AssignControl and UpdateControl put on the button.
		/// </summary>
		internal string[] FKeyCaption = new string[3];
		internal string[] FKeyValue = new string[3];
		internal TKeyType FKeyType;
		internal TKeyControl FControl;
		/// <summary>
		/// Position and size are in base units; the setters, AssignControl and UpdateControl
		/// multiply by Unit.HORZ_BASE_UNIT or Unit.VERT_BASE_UNIT to get pixels.
		/// </summary>
		internal int FTop;
		internal int FLeft;
		internal TKeyWidth FWidth;
		internal TKeyHeight FHeight;
		internal bool FVisible;
		internal bool FEnabled;
		internal TFont FFont;
		protected internal bool Disposed_;

		/// <summary>
		/// Each setter stores the unit value and, once a control is attached, also pushes the
		/// scaled pixel value to it; before that only the field changes.
		/// </summary>
		internal void SetLeft(int Value)
		{
			FLeft = Value;
			if (FControl != null) FControl.Left = FLeft*Unit.HORZ_BASE_UNIT;
		}

		internal void SetTop(int Value)
		{
			FTop = Value;
			if (FControl != null) FControl.Top = FTop*Unit.VERT_BASE_UNIT;
		}

		internal void SetWidth(TKeyWidth Value)
		{
			FWidth = Value;
			// The enum's numeric value is used as the width in base units.
			if (FControl != null) FControl.Width = (int) FWidth*Unit.HORZ_BASE_UNIT;
		}

		internal void SetHeight(TKeyHeight Value)
		{
			FHeight = Value;
			if (FControl != null) FControl.Height = (int) FHeight*Unit.VERT_BASE_UNIT;
		}

		internal string GetKeyCaption(TKeyLevel Level)
		{
			return FKeyCaption[(int) Level];
		}

		internal void SetKeyCaption(TKeyLevel Level, string KeyCaption)
		{
			FKeyCaption[(int) Level] = KeyCaption;
		}

		internal string GetKeyValue(TKeyLevel Level)
		{
			return FKeyValue[(int) Level];
		}

		internal void SetKeyValue(TKeyLevel Level, string KeyValue)
		{
			FKeyValue[(int) Level] = KeyValue;
		}

		/// <summary>
		/// Any type other than ktNormal empties all three values, so only normal keys produce text
		/// for OnKey, the linked control and SearchKey.
		/// </summary>
		internal void SetKeyType(TKeyType Value)
		{
			FKeyType = Value;
			if (FKeyType != TKeyType.ktNormal)
			{
				FKeyValue[0] = "";
				FKeyValue[1] = "";
				FKeyValue[2] = "";
			}
		}

		internal void SetEnabled(bool Value)
		{
			FEnabled = Value;
			if (FControl != null) FControl.Enabled = FEnabled;
		}

		internal void SetVisible(bool Value)
		{
			FVisible = Value;
			if (FControl != null) FControl.Visible = FVisible;
		}

		/// <summary>
		/// FFont stays the key's own object and takes on Value's settings; the attached control's
		/// font receives the same settings.
		/// </summary>
		internal void SetFont(TFont Value)
		{
			FFont.Assign(Value);
			if (FControl != null) FControl.Font.Assign(Value);
		}

		public TKey(TKeyType KeyType)
		{
			FKeyType = KeyType;
			FEnabled = true;
			FVisible = true;
			FFont = new TFont();
			FTop = 0;
			FLeft = 0;
			FWidth = TKeyWidth.kwOne;
			FHeight = TKeyHeight.kw2;
		}

		/// <summary>
		/// The flag turns a second Dispose into a no-op, so FFont is freed only once.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				FFont.Free();
				Disposed_ = true;
			}
		}

		[IndexerName("KeyCaption")]
		[Browsable(false)]
		public string this[TKeyLevel Level]
		{
			get { return GetKeyCaption(Level); }
			set { SetKeyCaption(Level, value); }
		}

		[Browsable(false)]
		public TKeyType KeyType
		{
			get { return FKeyType; }
			set { SetKeyType(value); }
		}

		public string get_KeyValue(TKeyLevel Level)
		{
			return GetKeyValue(Level);
		}

		public void set_KeyValue(TKeyLevel Level, string KeyValue)
		{
			SetKeyValue(Level, KeyValue);
		}

		[Browsable(false)]
		public int Top
		{
			get { return FTop; }
			set { SetTop(value); }
		}

		[Browsable(false)]
		public int Left
		{
			get { return FLeft; }
			set { SetLeft(value); }
		}

		[Browsable(false)]
		public TKeyWidth Width
		{
			get { return FWidth; }
			set { SetWidth(value); }
		}

		[Browsable(false)]
		public TKeyHeight Height
		{
			get { return FHeight; }
			set { SetHeight(value); }
		}

		[Browsable(false)]
		public bool Enabled
		{
			get { return FEnabled; }
			set { SetEnabled(value); }
		}

		[Browsable(false)]
		public bool Visible
		{
			get { return FVisible; }
			set { SetVisible(value); }
		}

		/// <summary>
		/// Setting Control only stores the reference; unlike AssignControl it sets neither the
		/// control's Key back-link nor its geometry.
		/// </summary>
		[Browsable(false)]
		public TKeyControl Control
		{
			get { return FControl; }
			set { FControl = value; }
		}

		[Browsable(false)]
		public TFont Font
		{
			get { return FFont; }
			set { SetFont(value); }
		}

		/// <summary>
		/// Links both ways: KeyClick reads Key from the clicked button, so a button attached
		/// without this call has no key to act on. Geometry, state, font and the slot-0 caption are
		/// copied once; after that the setters keep the control in step.
		/// </summary>
		public void AssignControl(TKeyControl Ctrl)
		{
			FControl = Ctrl;
			Ctrl.Key = this;
			Ctrl.Top = FTop*Unit.VERT_BASE_UNIT;
			Ctrl.Left = FLeft*Unit.HORZ_BASE_UNIT;
			Ctrl.Width = (int) FWidth*Unit.HORZ_BASE_UNIT;
			Ctrl.Height = (int) FHeight*Unit.VERT_BASE_UNIT;
			Ctrl.Enabled = FEnabled;
			Ctrl.Visible = FVisible;
			Ctrl.Font.Assign(FFont);
			Ctrl.Caption = FKeyCaption[0];
		}

		/// <summary>
		/// Re-pushes every stored setting to the control in one pass; it does nothing while no
		/// control is attached.
		/// </summary>
		public void UpdateControl()
		{
			if (FControl != null)
			{
				FControl.Top = FTop*Unit.VERT_BASE_UNIT;
				FControl.Left = FLeft*Unit.HORZ_BASE_UNIT;
				FControl.Width = (int) FWidth*Unit.HORZ_BASE_UNIT;
				FControl.Height = (int) FHeight*Unit.VERT_BASE_UNIT;
				FControl.Enabled = FEnabled;
				FControl.Visible = FVisible;
				FControl.Caption = FKeyCaption[0];
				FControl.Font.Assign(FFont);
			}
		}
	}

	public partial class TKeyControl : TSpeedButton
	{
		/// <summary>
		/// Back-link set by TKey.AssignControl; KeyClick dereferences it for every click.
		/// </summary>
		public TKey Key;

		public TKeyControl(Component AOwner) : base(AOwner)
		{
		}
	}

	public partial class TKeyboard : TCustomPanel
	{
		internal TKeyCollection FKeys;
		protected internal bool Disposed_;
		/// <summary>
		/// m_bCapsState true implies m_bShiftState true: ToggleCapsState sets Shift together with
		/// Caps, and ClearShiftState clears both.
		/// </summary>
		internal bool m_bShiftState;
		internal bool m_bCapsState;
		internal bool m_bAltGrState;
		internal TEditCharCase FCharCase;
		internal bool FBeep;
		internal TWinControl FLinkedControl;
		internal TColor FHighlightColor;
		internal TCapsStateChange FOnCapsStateChange;
		internal TShiftStateChange FOnShiftStateChange;
		internal TAltGrStateChange FOnAltGrStateChange;
		internal TKeyEvent FOnKey;

		/// <summary>
		/// Replaces the collection, rebuilds every button against it, then fits them to the panel.
		/// </summary>
		internal void SetKeys(TKeyCollection Value)
		{
			FKeys = Value;
			ReCreateControls();
			ResizeKeyboard();
		}

		internal TKeyCollection GetKeys()
		{
			return FKeys;
		}

		/// <summary>
		/// Linking the keyboard to itself is stored as null, so key messages are never performed on
		/// the panel itself.
		/// </summary>
		internal void SetLinkedControl(TWinControl Value)
		{
			if (Equals(Value, this)) FLinkedControl = null;
			else FLinkedControl = Value;
		}

		/// <summary>
		/// Shift or Caps takes precedence over AltGr: with Shift and AltGr both latched, the level
		/// is klShift.
		/// </summary>
		internal TKeyLevel GetKeyLevel()
		{
			TKeyLevel result;
			if (m_bShiftState || m_bCapsState) result = TKeyLevel.klShift;
			else if (m_bAltGrState) result = TKeyLevel.klAltGr;
			else result = TKeyLevel.klNormal;
			return result;
		}

		/// <summary>
		/// Buttons for keys read in during loading are created here; the inherited caption is
		/// blanked so no panel text shows behind the keys.
		/// </summary>
		protected override void Loaded()
		{
			base.Loaded();
			base.Caption = "";
			CreateControls();
			ResizeKeyboard();
		}

		protected override void Resize()
		{
			base.Resize();
			ResizeKeyboard();
		}

		/// <summary>
		/// Each button is owned and parented by the panel; FreeAllControls finds buttons again
		/// through that ownership.
		/// </summary>
		protected internal void CreateControls()
		{
			for (int I = 0; I <= FKeys.Count - 1; I++)
			{
				TKeyControl Button = new TKeyControl(this);
				Button.Parent = this;
				Button.OnClick += new TNotifyEvent(KeyClick);
				FKeys[I].AssignControl(Button);
			}
		}

		protected internal void ReCreateControls()
		{
			FreeAllControls();
			CreateControls();
		}

		protected internal void FreeAllControls()
		{
			int I = 0;
			while (I < TComponentHelper.get_ComponentCount(this))
			{
				if (TComponentHelper.get_Components(this, I) is TKeyControl)
				{
					TKeyControl Button = (TKeyControl) TComponentHelper.get_Components(this, I);
					RemoveComponent(Button);
					Button.Free();
				}
				else
				{
					I++;
				}
			}
		}

		protected internal void KeyClick(object Sender)
		{
			TKeyControl Button = (TKeyControl) Sender;
			if (FBeep) Borland.Vcl.SysUtils.Unit.Beep();
			// Modifier keys only change state; they raise no OnKey and send nothing to the linked
			// control.
			if (Button.Key.KeyType == TKeyType.ktCapsLock) ToggleCapsState();
			else if (Button.Key.KeyType == TKeyType.ktShift)
			{
				// Shift while Caps is on releases both, because ToggleCapsState finds Shift set.
				// Otherwise Shift latches, and a second Shift press keeps it latched rather than
				// toggling it.
				if (m_bCapsState) ToggleCapsState();
				else SetShiftState();
			}
			else if (Button.Key.KeyType == TKeyType.ktAltGr) ToggleAltGrState();
			else
			{
				string Value;
				// CharCase only shapes the Value passed to OnKey; DoLinkedControlAction reads the
				// key value again at the same level, without case conversion.
				if (FCharCase == TEditCharCase.ecUpperCase) Value = Borland.Vcl.SysUtils.Unit.UpperCase(Button.Key.get_KeyValue(KeyLevel));
				else if (FCharCase == TEditCharCase.ecLowerCase) Value = Borland.Vcl.SysUtils.Unit.LowerCase(Button.Key.get_KeyValue(KeyLevel));
				else Value = Button.Key.get_KeyValue(KeyLevel);
				if (FOnKey != null) FOnKey(this, Button.Key, KeyLevel, Value);
				// Both calls run before Shift and AltGr are released, so they see the level the
				// user latched.
				DoLinkedControlAction(Button.Key);
				// A plain latched Shift lasts for one character, Shift held by Caps Lock stays,
				// and AltGr always lasts for one character. For example, Shift then a letter uses
				// the shift slot, and the next key uses the normal slot.
				if (m_bShiftState && !m_bCapsState) ClearShiftState();
				if (m_bAltGrState) ToggleAltGrState();
			}
		}

		/// <summary>
		/// If Shift is set, whether it is latched alone or held by Caps, both are cleared, so
		/// pressing Caps Lock while a plain Shift is latched releases Shift and leaves Caps off.
		/// The event reports the resulting m_bCapsState, which is false in that case.
		/// </summary>
		protected internal void ToggleCapsState()
		{
			if (m_bShiftState) ClearShiftState();
			else
			{
				m_bCapsState = true;
				SetShiftState();
			}
			if (FOnCapsStateChange != null) FOnCapsStateChange(this, m_bCapsState);
		}

		/// <summary>
		/// Latches Shift until a character key or ClearShiftState releases it.
		/// </summary>
		protected internal void SetShiftState()
		{
			m_bShiftState = true;
			if (FOnShiftStateChange != null) FOnShiftStateChange(this, m_bShiftState);
			ShowKeyState();
		}

		/// <summary>
		/// Caps Lock holds the shift level, so clearing Shift clears Caps as well.
		/// </summary>
		protected internal void ClearShiftState()
		{
			m_bShiftState = false;
			m_bCapsState = false;
			if (FOnShiftStateChange != null) FOnShiftStateChange(this, m_bShiftState);
			ShowKeyState();
		}

		protected internal void ToggleAltGrState()
		{
			m_bAltGrState = !m_bAltGrState;
			if (FOnAltGrStateChange != null) FOnAltGrStateChange(this, m_bAltGrState);
			ShowKeyState();
		}

		/// <summary>
		/// Normal keys show their caption at the current level; latched Shift, Caps Lock and AltGr
		/// keys are drawn in HighlightColor.
		/// </summary>
		internal void ShowKeyState()
		{
			// Reads every key's Control, so every key must have a button from CreateControls
			// before this runs.
			for (int I = 0; I <= FKeys.Count - 1; I++)
			{
				TKey Key = FKeys[I];
				if (Key.KeyType == TKeyType.ktNormal) Key.Control.Caption = Key[KeyLevel];
				bool Latched = (Key.KeyType == TKeyType.ktShift && m_bShiftState && !m_bCapsState)
					|| (Key.KeyType == TKeyType.ktCapsLock && m_bCapsState)
					|| (Key.KeyType == TKeyType.ktAltGr && m_bAltGrState);
				// Keys that are not latched go back to the colour of their own TKey font.
				Key.Control.Font.Color = Latched ? FHighlightColor : Key.Font.Color;
			}
		}

		protected internal void DoLinkedControlAction(TKey Key)
		{
			// Key types not listed below, including the modifiers, send nothing. Each listed
			// control key sends one fixed message and code pair.
			if (FLinkedControl != null)
			{
				switch (Key.KeyType)
				{
					case TKeyType.ktEscape:
						FLinkedControl.Perform(0x100, 27, 0);
						break;
					case TKeyType.ktEnter:
						FLinkedControl.Perform(0x102, 13, 0);
						break;
					case TKeyType.KtTab:
						FLinkedControl.Perform(0x102, 9, 0);
						break;
					case TKeyType.ktBackspace:
						FLinkedControl.Perform(0x102, 8, 0);
						break;
					case TKeyType.ktInsert:
						FLinkedControl.Perform(0x100, 45, 0);
						break;
					case TKeyType.ktDelete:
						FLinkedControl.Perform(0x100, 46, 0);
						break;
					case TKeyType.ktHome:
						FLinkedControl.Perform(0x100, 36, 0);
						break;
					case TKeyType.ktEnd:
						FLinkedControl.Perform(0x100, 35, 0);
						break;
					case TKeyType.ktPageUp:
						FLinkedControl.Perform(0x100, 33, 0);
						break;
					case TKeyType.ktPageDown:
						FLinkedControl.Perform(0x100, 34, 0);
						break;
					case TKeyType.ktLeft:
						FLinkedControl.Perform(0x100, 37, 0);
						break;
					case TKeyType.ktRight:
						FLinkedControl.Perform(0x100, 39, 0);
						break;
					case TKeyType.ktUp:
						FLinkedControl.Perform(0x100, 38, 0);
						break;
					case TKeyType.ktDown:
						FLinkedControl.Perform(0x100, 40, 0);
						break;
					case TKeyType.ktNormal:
						String text = Key.get_KeyValue(KeyLevel);
						int count = text == null ? 0 : text.Length;
						// A normal key sends one message per character of its value at the current
						// level, so a multi-character value types several characters; a null or
						// empty value sends none.
						for (int I = 1; I <= count; I++)
							FLinkedControl.Perform(0x102, Key.get_KeyValue(KeyLevel)[I - 1], 0);
						break;
				}
			}
		}

		/// <summary>
		/// Defaults are 400 by 80 pixels, no bevels and a red highlight for latched modifiers.
		/// </summary>
		public TKeyboard(Component AOwner) : base(AOwner)
		{
			m_bShiftState = false;
			m_bCapsState = false;
			m_bAltGrState = false;
			FHighlightColor = TColor.clRed;
			BevelOuter = TBevelCut.bvNone;
			BevelInner = TBevelCut.bvNone;
			Height = 80;
			Width = 400;
			FKeys = new TKeyCollection();
			CreateControls();
			// The resource message is shown only at run time, never while the component is in the
			// designer.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
				Borland.Vcl.Dialogs.Unit.ShowMessage(Borland.Delphi.System.Unit.LoadResString(typeof (Unit), "Keyboard:TXT_SHAREWARE_MSG"));
		}

		public override void Destroy()
		{
			// FKeys is freed before the inherited teardown, and the flag stops a second call from
			// freeing it again.
			if (!Disposed_)
			{
				FKeys.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}

		public void ReCreateKeys()
		{
			ReCreateControls();
		}

		public void ResizeKeyboard()
		{
			int I;
			// Starting with a minimum of 10000 and a maximum of 0 lets the first key set the
			// bounding box, in base units.
			int Left = 10000;
			int Top = 10000;
			int Right = 0;
			int Bottom = 0;
			for (I = 0; I <= FKeys.Count - 1; I++)
			{
				Left = Math.Min(Left, FKeys[I].Left);
				Top = Math.Min(Top, FKeys[I].Top);
				Right = Math.Max(Right, FKeys[I].Left + (int) FKeys[I].Width);
				Bottom = Math.Max(Bottom, FKeys[I].Top + (int) FKeys[I].Height);
			}
			int X = Right - Left;
			int Y = Bottom - Top;
			// Available space in base units, less a margin of 4 horizontal units and 2 vertical
			// units.
			int W = ClientWidth/Unit.HORZ_BASE_UNIT - 4;
			int H = ClientHeight/Unit.VERT_BASE_UNIT - 2;
			// Extra pixels to add per 8 base units so the layout fills the panel. Example: X = 40
			// and W = 50 give round(10 / 5 * 4) = 8, so a key 16 units from the left edge moves
			// right by 8 * 16 / 8 = 16 pixels and a key 8 units wide grows by 8 pixels. A panel
			// smaller than the layout gives a negative value and shrinks the keys.
			int ExWinPix = (int) Math.Round((W - X)/(X/8.0)*4.0);
			int ExEdgPix = (int) Math.Round((H - Y)/(Y/8.0)*4.0);
			for (I = 0; I <= FKeys.Count - 1; I++)
			{
				// Offsets are measured from the bounding box's top-left corner, so the layout
				// starts at the panel's origin whatever its stored coordinates are.
				FKeys[I].Control.Left = (FKeys[I].Left - Left)*Unit.HORZ_BASE_UNIT + ExWinPix*(FKeys[I].Left - Left)/8;
				FKeys[I].Control.Width = (int) FKeys[I].Width*Unit.HORZ_BASE_UNIT + (int) Math.Round((int) FKeys[I].Width/8.0*ExWinPix);
				FKeys[I].Control.Top = (FKeys[I].Top - Top)*Unit.VERT_BASE_UNIT + ExEdgPix*(FKeys[I].Top - Top)/8;
				FKeys[I].Control.Height = (int) FKeys[I].Height*Unit.VERT_BASE_UNIT + (int) Math.Round((int) FKeys[I].Height/8.0*ExEdgPix);
			}
		}

		public void LoadKeyLayout(string FileName)
		{
			// The existence check runs before anything is freed, so for a missing file the method
			// throws, with the file name formatted into the resource message, and the current
			// layout stays intact.
			if (!Borland.Vcl.SysUtils.Unit.FileExists(FileName))
			{
				string Message = Borland.Delphi.System.Unit.LoadResString(typeof (Unit), "Keyboard:ERR_FILE_NOT_FOUND");
				throw new System.Exception(Borland.Vcl.SysUtils.Unit.Format(Message, new object[] {FileName}));
			}
			// Buttons are freed before the keys they point to are deleted, then the buttons are
			// rebuilt and fitted for the loaded keys.
			FreeAllControls();
			FKeys.DeleteAllKeys();
			FKeys.LoadFromFile(FileName);
			CreateControls();
			ResizeKeyboard();
		}

		public void SaveKeyLayout(string FileName)
		{
			FKeys.SaveToFile(FileName);
		}

		public TKey SearchKey(TKeyLevel KeyLevel, string KeyValue)
		{
			int I;
			TKey Result = null;
			for (I = 0; I <= FKeys.Count - 1; I++)
			{
				// Null and empty compare equal, and the comparison is ordinal and case-sensitive.
				// The first match in collection order wins, so searching for an empty value can
				// return a non-normal key, since SetKeyType empties their values. Returns null
				// when no key matches.
				if (string.CompareOrdinal(FKeys[I].get_KeyValue(KeyLevel) ?? "", KeyValue ?? "") == 0)
				{
					Result = FKeys[I];
					break;
				}
			}
			return Result;
		}

		/// <summary>
		/// These redeclarations republish inherited panel properties with designer attributes and
		/// add no behaviour of their own.
		/// </summary>
		[DefaultValue((short) 2), Browsable(true)]
		public new TBevelCut BevelOuter
		{
			get { return base.BevelOuter; }
			set { base.BevelOuter = value; }
		}

		[Browsable(true), DefaultValue((short) 0)]
		public new TBevelCut BevelInner
		{
			get { return base.BevelInner; }
			set { base.BevelInner = value; }
		}

		[Browsable(true), DefaultValue(1)]
		public new TBevelWidth BevelWidth
		{
			get { return base.BevelWidth; }
			set { base.BevelWidth = value; }
		}

		[DefaultValue((short) 0), Browsable(true)]
		public new Borland.Vcl.Forms.TBorderStyle BorderStyle
		{
			get { return base.BorderStyle; }
			set { base.BorderStyle = value; }
		}

		[DefaultValue(0), Browsable(true)]
		public new TBorderWidth BorderWidth
		{
			get { return base.BorderWidth; }
			set { base.BorderWidth = value; }
		}

		public new TColor Color
		{
			get { return base.Color; }
			set { base.Color = value; }
		}

		public new bool stored_Color()
		{
			return base.stored_Color();
		}

		public new bool Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		public new bool stored_Enabled()
		{
			return base.stored_Enabled();
		}

		[Browsable(true), DefaultValue((short) 0)]
		public TEditCharCase CharCase
		{
			get { return FCharCase; }
			set { FCharCase = value; }
		}

		[Browsable(true), DefaultValue((short) 0)]
		public bool BeepOnKeyPressed
		{
			get { return FBeep; }
			set { FBeep = value; }
		}

		[Browsable(true)]
		public TWinControl LinkedControl
		{
			get { return FLinkedControl; }
			set { SetLinkedControl(value); }
		}

		[Browsable(true)]
		public TColor HighlightColor
		{
			get { return FHighlightColor; }
			set { FHighlightColor = value; }
		}

		/// <summary>
		/// The state properties are read-only; only key clicks, through the toggle, set and clear
		/// methods, change them.
		/// </summary>
		[Browsable(true)]
		public bool ShiftState { get { return m_bShiftState; } }

		[Browsable(true)]
		public bool CapsState { get { return m_bCapsState; } }

		[Browsable(true)]
		public bool AltGrState { get { return m_bAltGrState; } }

		[Browsable(true)]
		public TKeyLevel KeyLevel { get { return GetKeyLevel(); } }

		[Browsable(true)]
		public TKeyCollection Keys
		{
			get { return GetKeys(); }
			set { SetKeys(value); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TKeyEvent get_OnKey()
		{
			return FOnKey;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnKey(TKeyEvent Value)
		{
			FOnKey = Value;
		}

		/// <summary>
		/// Holds one handler only: add replaces any earlier handler, and remove clears it only when
		/// the same delegate instance is passed.
		/// </summary>
		public event TKeyEvent OnKey
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnKey(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (ReferenceEquals(get_OnKey(), value)) set_OnKey(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TShiftStateChange get_OnShiftStateChange()
		{
			return FOnShiftStateChange;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnShiftStateChange(TShiftStateChange Value)
		{
			FOnShiftStateChange = Value;
		}

		/// <summary>
		/// Same single-handler rule as OnKey; SetShiftState and ClearShiftState raise it, including
		/// when ToggleCapsState changes Shift.
		/// </summary>
		public event TShiftStateChange OnShiftStateChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnShiftStateChange(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (ReferenceEquals(get_OnShiftStateChange(), value)) set_OnShiftStateChange(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TCapsStateChange get_OnCapsStateChange()
		{
			return FOnCapsStateChange;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnCapsStateChange(TCapsStateChange Value)
		{
			FOnCapsStateChange = Value;
		}

		/// <summary>
		/// Raised only by ToggleCapsState; a Caps release caused by ClearShiftState after a
		/// character key raises only the shift event.
		/// </summary>
		public event TCapsStateChange OnCapsStateChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnCapsStateChange(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (ReferenceEquals(get_OnCapsStateChange(), value)) set_OnCapsStateChange(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TAltGrStateChange get_OnAltGrStateChange()
		{
			return FOnAltGrStateChange;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnAltGrStateChange(TAltGrStateChange Value)
		{
			FOnAltGrStateChange = Value;
		}

		/// <summary>
		/// Raised on every AltGr toggle, including the automatic release after a character key.
		/// </summary>
		public event TAltGrStateChange OnAltGrStateChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnAltGrStateChange(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (ReferenceEquals(get_OnAltGrStateChange(), value)) set_OnAltGrStateChange(null); }
		}
	}
}
