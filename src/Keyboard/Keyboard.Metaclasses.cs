/*
 * Declares one metaclass each for TKey, TKeyControl and TKeyboard. Each static constructor stores
 * Instance and then forces the described class's own static constructor to run. Each metaclass
 * records its class's type handle, and the two control metaclasses also link a parent metaclass.
 * Their factory methods let code holding only a metaclass create objects: TKey from a key type,
 * and the two controls from an owning component. TKeyboard also exposes its metaclass through a
 * static Class property.
 */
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
using KeyboardLayoutEditor;

namespace Keyboard {
    public partial class TKey : System.IDisposable {
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class MetaTKey : Borland.Delphi.System.__na21253d601aa31a4612b438b {
            /// <summary>
            /// Holds the one MetaTKey and is null until the static constructor below runs.
            /// </summary>
            public static MetaTKey Instance;

            /// <summary>
            /// Only the type handle is set here. Unlike the control metaclasses in this file, no
            /// FClassParent is assigned.
            /// </summary>
            public MetaTKey() => FInstanceTypeHandle = typeof(TKey).TypeHandle;

            /// <summary>
            /// This uses the same order as the other metaclasses: Instance is stored before TKey's
            /// static constructor is forced to run.
            /// </summary>
            static MetaTKey() {
                Instance = new MetaTKey();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TKey).TypeHandle);
            }

            /// <summary>
            /// Creates a TKey of the given KeyType. It is the only factory on this metaclass and is
            /// virtual, not an override.
            /// </summary>
            public virtual Object __n44d8890f883820620ec58307(TKeyType KeyType) => new TKey(KeyType);
        }
    }

    public partial class TKeyControl : Borland.Vcl.Buttons.TSpeedButton {
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public partial class MetaTKeyControl : Borland.Vcl.Buttons.TSpeedButton.__nb6f97c0e7e9e7df0cf518e23 {
            public static MetaTKeyControl Instance;

            public MetaTKeyControl() {
                base.FInstanceTypeHandle = typeof(TKeyControl).TypeHandle;
                // Chains to TSpeedButton's metaclass through that type's static
                // __nb235c1e93c71e7796b98d39c member.
                base.FClassParent = Borland.Vcl.Buttons.TSpeedButton.__nb6f97c0e7e9e7df0cf518e23.__nb235c1e93c71e7796b98d39c;
            }

            static MetaTKeyControl() {
                // The metaclass is stored in Instance before TKeyControl's static constructor is
                // forced to run.
                Instance = new MetaTKeyControl();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TKeyControl).TypeHandle);
            }

            /// <summary>
            /// Overrides the base factory so that creating from this metaclass yields a TKeyControl
            /// owned by AOwner instead of a plain TSpeedButton.
            /// </summary>
            public override Object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) => new TKeyControl(AOwner);
        }
    }

    public partial class TKeyboard : Borland.Vcl.ExtCtrls.TCustomPanel {
        /// <summary>
        /// Reading Class triggers MetaTKeyboard's static constructor on first use, which also
        /// forces TKeyboard's own static constructor.
        /// </summary>
        public static MetaTKeyboard Class => MetaTKeyboard.Instance;

        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public partial class MetaTKeyboard : Borland.Vcl.ExtCtrls.TCustomPanel.__nde9186c65e245920356fb073 {
            public static MetaTKeyboard Instance;

            public MetaTKeyboard() {
                FInstanceTypeHandle = typeof(TKeyboard).TypeHandle;
                // Chains to the TCustomPanel metaclass in the same way as the other control
                // metaclasses.
                FClassParent = Borland.Vcl.ExtCtrls.TCustomPanel.__nde9186c65e245920356fb073.__nb235c1e93c71e7796b98d39c;
            }

            static MetaTKeyboard() {
                // The same order as the other metaclasses: store Instance first, then run
                // TKeyboard's static constructor.
                Instance = new MetaTKeyboard();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TKeyboard).TypeHandle);
            }

            /// <summary>
            /// Overrides the panel factory to build a TKeyboard with AOwner as owner.
            /// </summary>
            public override Object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) => new TKeyboard(AOwner);
        }
    }
}
