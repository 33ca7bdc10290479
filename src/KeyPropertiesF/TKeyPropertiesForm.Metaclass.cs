/*
 * Supplies the class-reference object for TKeyPropertiesForm. A single metaclass instance is made
 * in the static constructor and records the form's runtime type handle and a parent metaclass
 * taken from TForm's metaclass type. Code holding only this metaclass can build the form through
 * either of two factory methods.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Buttons;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Dialogs;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Types;
using Keyboard;

namespace KeyPropertiesF {
    public partial class TKeyPropertiesForm : Borland.Vcl.Forms.TForm {
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public partial class MetaTKeyPropertiesForm : Borland.Vcl.Forms.TForm.__n5b1e0a34e8ae09a62a0eb5a3 {
            /// <summary>
            /// Set once by the static constructor and null until that constructor has run.
            /// </summary>
            public static MetaTKeyPropertiesForm Instance;

            public MetaTKeyPropertiesForm() {
                FInstanceTypeHandle = typeof(TKeyPropertiesForm).TypeHandle;
                // FClassParent comes from the static member __nb235c1e93c71e7796b98d39c of the
                // base metaclass type, which links this metaclass to that one.
                FClassParent = Borland.Vcl.Forms.TForm.__n5b1e0a34e8ae09a62a0eb5a3.__nb235c1e93c71e7796b98d39c;
            }

            static MetaTKeyPropertiesForm() {
                // The metaclass is stored in Instance before the form's static constructor is forced
                // to run, so code started by it can find the metaclass.
                Instance = new MetaTKeyPropertiesForm();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TKeyPropertiesForm).TypeHandle);
            }

            /// <summary>
            /// Builds a form that edits one TKey. Being virtual rather than override, it adds a
            /// factory instead of replacing a base one.
            /// </summary>
            public virtual Object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner, TKey Key) => new TKeyPropertiesForm(AOwner, Key);

            /// <summary>
            /// Overrides the base factory and passes AOwner, Dummy and i unchanged to the matching
            /// constructor. Dummy and i default to 0 for callers that omit them.
            /// </summary>
            public override Object __n031d950c2947446590b0e203(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue((0))] Int32 Dummy, [System.Runtime.InteropServices.DefaultParameterValue(((__n5282dcb73b7e25acd120ba7d)(0)))] [System.Runtime.InteropServices.In] __n5282dcb73b7e25acd120ba7d i) => new TKeyPropertiesForm(AOwner, Dummy, i);
        }
    }
}
