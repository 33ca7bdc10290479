// Stand-in for the Borland runtime: Borland.Vcl.Design (DesignIntf, DesignEditors), the part of
// the Delphi IDE that a package's registration and property editors call. A plain stand-in: it
// records what is registered, and the host hands a property editor its component.
using System;
using System.Collections.Generic;
using System.Reflection;
using Borland.Delphi.System;

namespace Borland.Vcl.Design.DesignIntf {
  public interface IDesigner { }

  [Flags] public enum TPropertyAttributes { paDialog = 4 }

  public class Unit {
    /// <summary>What RegisterPropertyEditor was given, for the host to find an editor.</summary>
    public static readonly List<(Type PropertyType, _TClass ComponentClass, string PropertyName, _TClass EditorClass)> PropertyEditors =
      new List<(Type, _TClass, string, _TClass)>();

    public static void RegisterPropertyEditor(Type PropertyType, _TClass ComponentClass, string PropertyName, _TClass EditorClass) =>
      PropertyEditors.Add((PropertyType, ComponentClass, PropertyName, EditorClass));
  }
}

namespace Borland.Vcl.Design.DesignEditors {
  using Borland.Vcl.Design.DesignIntf;

  /// <summary>Edits one property of the component that the host hands it.</summary>
  public class TPropertyEditor {
    object FInstance;
    PropertyInfo FPropInfo;

    public TPropertyEditor(IDesigner ADesigner, int APropCount) { }

    public void SetPropEntry(int Index, object AInstance, PropertyInfo APropInfo) {
      FInstance = AInstance;
      FPropInfo = APropInfo;
    }

    public virtual TPropertyAttributes GetAttributes() => 0;
    public virtual string GetValue() => Convert.ToString(GetObjValue());
    public virtual void Edit() { }
    public object GetObjValue() => FPropInfo.GetValue(FInstance);
    public void SetObjValue(object Value) => FPropInfo.SetValue(FInstance, Value);

    [CLSCompliant(false)]
    public class __n669fd21aba9707c2e809415d : __na21253d601aa31a4612b438b {
      public static readonly __n669fd21aba9707c2e809415d __nb235c1e93c71e7796b98d39c =
        new __n669fd21aba9707c2e809415d { FInstanceTypeHandle = typeof(TPropertyEditor).TypeHandle };
      public virtual object __n44d8890f883820620ec58307(IDesigner ADesigner, int APropCount) => new TPropertyEditor(ADesigner, APropCount);
    }
  }
}
