/*
 * A design-time property editor for a TKeyCollection value. The Object Inspector shows a dialog
 * button and the fixed text "TKeyCollection". Edit opens a modal layout form on the current
 * collection object, frees the form even if it throws, then sets the same object back as the
 * value.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace LayoutProperty {
public partial class TLayoutProperty : Borland.Vcl.Design.DesignEditors.TPropertyEditor {

  public override Borland.Vcl.Design.DesignIntf.TPropertyAttributes GetAttributes() {
     return Borland.Vcl.Design.DesignIntf.TPropertyAttributes.paDialog;}

  public override string GetValue() {return "TKeyCollection";}

  public override void Edit() {
    LayoutF.TLayoutForm Form;
    Keyboard.TKeyCollection obj;
    base.Edit();
    obj = GetObjValue() as Keyboard.TKeyCollection;
    Form = new LayoutF.TLayoutForm(null, obj);
    try {
      Form.ShowModal();
    }
    finally {
      Form.Free();
    }
    SetObjValue(obj);
  }

  static TLayoutProperty() {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
  }

  public TLayoutProperty ([In] Borland.Vcl.Design.DesignIntf.IDesigner ADesigner, int APropCount) : base (
     ADesigner, APropCount
    ) {
  }
}

// Unit LayoutProperty 

}
