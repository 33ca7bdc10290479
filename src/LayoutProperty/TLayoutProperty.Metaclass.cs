/*
 * Holds the metaclass for the TLayoutProperty property editor. A single instance, made by the
 * static constructor and reached through Class, records the editor's type handle and links to the
 * TPropertyEditor metaclass. It creates editors from a designer and a property count.
 */
using System;
using Borland.Delphi;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;

namespace LayoutProperty {
    public partial class TLayoutProperty : Borland.Vcl.Design.DesignEditors.TPropertyEditor {
        /// <summary>
        /// Reading Class runs MetaTLayoutProperty's static constructor on first use, which forces
        /// TLayoutProperty's own static constructor.
        /// </summary>
        public static MetaTLayoutProperty Class => MetaTLayoutProperty.Instance;

        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class MetaTLayoutProperty : Borland.Vcl.Design.DesignEditors.TPropertyEditor.__n669fd21aba9707c2e809415d {
            public static MetaTLayoutProperty Instance;

            public MetaTLayoutProperty() {
                FInstanceTypeHandle = typeof(TLayoutProperty).TypeHandle;
                FClassParent = Borland.Vcl.Design.DesignEditors.TPropertyEditor.__n669fd21aba9707c2e809415d.__nb235c1e93c71e7796b98d39c;
            }

            static MetaTLayoutProperty() {
                // The metaclass is stored in Instance before TLayoutProperty's static constructor
                // is forced to run.
                Instance = new MetaTLayoutProperty();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TLayoutProperty).TypeHandle);
            }

            /// <summary>
            /// Overrides the base factory and passes ADesigner and APropCount straight to
            /// TLayoutProperty's constructor.
            /// </summary>
            public override Object __n44d8890f883820620ec58307([System.Runtime.InteropServices.In] IDesigner ADesigner, Int32 APropCount) => new TLayoutProperty(ADesigner, APropCount);
        }
    }
}
