/*
 * Provides the metaclass for TKeyboardLayoutEditor, a panel-derived control. One shared instance,
 * reached through the static Class property, records the editor's type handle. It also links the
 * TCustomPanel metaclass as its parent and creates editors from an owning component.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Buttons;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Dialogs;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using Borland.Vcl.Menus;
using Borland.Vcl.Types;
using Keyboard;

namespace KeyboardLayoutEditor {
    public partial class TKeyboardLayoutEditor : Borland.Vcl.ExtCtrls.TCustomPanel {
        /// <summary>
        /// Reading Class runs MetaTKeyboardLayoutEditor's static constructor on first use, which in
        /// turn forces TKeyboardLayoutEditor's own static constructor.
        /// </summary>
        public static MetaTKeyboardLayoutEditor Class => MetaTKeyboardLayoutEditor.Instance;

        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public partial class MetaTKeyboardLayoutEditor : Borland.Vcl.ExtCtrls.TCustomPanel.__nde9186c65e245920356fb073 {
            public static MetaTKeyboardLayoutEditor Instance;

            public MetaTKeyboardLayoutEditor() {
                FInstanceTypeHandle = typeof(TKeyboardLayoutEditor).TypeHandle;
                // The parent link comes from the TCustomPanel metaclass type's static
                // __nb235c1e93c71e7796b98d39c member.
                FClassParent = Borland.Vcl.ExtCtrls.TCustomPanel.__nde9186c65e245920356fb073.__nb235c1e93c71e7796b98d39c;
            }

            static MetaTKeyboardLayoutEditor() {
                // The metaclass is stored in Instance before TKeyboardLayoutEditor's static
                // constructor is forced to run.
                Instance = new MetaTKeyboardLayoutEditor();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TKeyboardLayoutEditor).TypeHandle);
            }

            /// <summary>
            /// Overrides the panel factory to return a TKeyboardLayoutEditor owned by AOwner.
            /// </summary>
            public override Object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) => new TKeyboardLayoutEditor(AOwner);
        }
    }
}
