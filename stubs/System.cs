// Stand-in for the Borland runtime: Borland.Delphi.System (metaclasses, resource strings,
// attributes) and Free on any object. Holds only what the package calls.
using System;
using System.Linq;
using System.Resources;

/// <summary>Free on any object calls its Dispose, as Delphi's Free does.</summary>
public static class TObjectHelper {
  public static void Free(this object Self) => (Self as IDisposable)?.Dispose();
}

namespace Borland.Delphi.System {
  public class Unit {
    /// <summary>The resource string of that key from the unit's assembly (its plain .resx).</summary>
    public static string LoadResString(Type UnitType, string Key) {
      var Assembly = UnitType.Assembly;
      var Name = Assembly.GetManifestResourceNames().First(n => n.EndsWith(".resources"));
      return new ResourceManager(Name.Substring(0, Name.Length - ".resources".Length), Assembly).GetString(Key);
    }

    public static string __n1ed976cf218efd4876055e6d(Type UnitType, string Key) => LoadResString(UnitType, Key);
  }

  /// <summary>A metaclass: the class it describes and its parent's metaclass.</summary>
  public class _TClass {
    public RuntimeTypeHandle FInstanceTypeHandle;
    public _TClass FClassParent;
  }

  public class __na21253d601aa31a4612b438b : _TClass { }

  [AttributeUsage(AttributeTargets.Field)]
  public class TResourceKeyString : Attribute { }

  public class TSubrange : Attribute { }

  public class TUnsignedSubrange : Attribute {
    public TUnsignedSubrange(uint Low, uint High, Type BaseType) { }
  }
}
