// Stand-in for the Borland runtime: Borland.Vcl.Classes (components, lists, layout streams,
// registration) and Borland.Vcl.SysUtils. Holds only what the package calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Borland.Delphi.System;

namespace Borland.Vcl.Classes {
  public delegate void TNotifyEvent(object Sender);
  public delegate void TReaderProc(TReader Reader);
  public delegate void TWriterProc(TWriter Writer);

  [Flags] public enum TShiftState { ssShift = 1, ssAlt = 2, ssCtrl = 4 }
  [Flags] public enum TComponentState { csLoading = 1, csDesigning = 0x10 }

  public interface IDesignerNotify { }

  public class Unit {
    public const ushort fmCreate = 0xFFFF;
    /// <summary>What RegisterComponents was given, for the host that installs the package.</summary>
    public static readonly List<KeyValuePair<string, _TClass>> RegisteredComponents = new List<KeyValuePair<string, _TClass>>();

    public static void RegisterComponents(string Page, _TClass[] ComponentClasses) {
      foreach (var C in ComponentClasses) RegisteredComponents.Add(new KeyValuePair<string, _TClass>(Page, C));
    }
  }

  /// <summary>The metaclass of components: creates its class with an owner.</summary>
  public class TComponentClass : __na21253d601aa31a4612b438b {
    public virtual object __n44d8890f883820620ec58307(Component AOwner) =>
      Activator.CreateInstance(Type.GetTypeFromHandle(FInstanceTypeHandle), AOwner);
  }

  /// <summary>A component frees the components it owns when it is freed.</summary>
  public class TComponent : Component {
    internal readonly List<TComponent> FComponents = new List<TComponent>();
    internal TComponent FOwner;
    internal TComponentState FComponentState;
    bool FDestroyed;

    public TComponent(Component AOwner) {
      FOwner = AOwner as TComponent;
      FOwner?.FComponents.Add(this);
    }

    public void RemoveComponent(TComponent AComponent) {
      FComponents.Remove(AComponent);
      AComponent.FOwner = null;
    }

    protected internal virtual void Loaded() => FComponentState &= ~TComponentState.csLoading;

    public virtual void Destroy() {
      if (FDestroyed) return;
      FDestroyed = true;
      while (FComponents.Count > 0) FComponents[FComponents.Count - 1].Free();
      FOwner?.RemoveComponent(this);
    }

    protected override void Dispose(bool Disposing) {
      if (Disposing) Destroy();
      base.Dispose(Disposing);
    }
  }

  public static class TComponentHelper {
    public static int get_ComponentCount(TComponent Self) => Self.FComponents.Count;
    public static TComponent get_Components(TComponent Self, int Index) => Self.FComponents[Index];
    public static TComponentState get_ComponentState(TComponent Self) => Self.FComponentState;
  }

  public static class TPersistentHelper {
    public static void Create(object Self) { }
    public static void DefineProperties(object Self, TFiler Filer) { }
    public static void AssignTo(object Self, MarshalByRefObject Dest) =>
      throw new InvalidCastException($"Cannot assign a {Self.GetType().Name} to a {Dest?.GetType().Name ?? "nil"}");
    public static MarshalByRefObject GetOwner(object Self) => null;
    public static void Assign(MarshalByRefObject Self, object Source) => AssignTo(Source, Self);
    public static string GetNamePath(object Self) => Self.GetType().Name;
    public static IDesignerNotify GetRootDesigner(object Self) => null;
  }

  public class TList {
    readonly ArrayList FList = new ArrayList();
    public int Count => FList.Count;
    public object this[int Index] => FList[Index];
    public int Add(object Item) => FList.Add(Item);
    public void Delete(int Index) => FList.RemoveAt(Index);
  }

  public class TFileStream : FileStream {
    /// <summary>
    /// Any mode but fmCreate opens the file read-only, where the VCL's fmOpenWrite or
    /// fmOpenReadWrite would allow writing.
    /// </summary>
    public TFileStream(string FileName, ushort Mode) :
      base(FileName, Mode == Unit.fmCreate ? FileMode.Create : FileMode.Open, Mode == Unit.fmCreate ? FileAccess.ReadWrite : FileAccess.Read) { }
  }

  /// <summary>
  /// The layout stream: each value is a tag byte and its data (list begin and end, integer,
  /// string, boolean).
  /// </summary>
  public abstract class TFiler {
    /// <summary>
    /// These tag values differ from the VCL's TValueType, so streams written here and the VCL's are
    /// not interchangeable.
    /// </summary>
    protected const byte vaNull = 0, vaList = 1, vaInt = 2, vaString = 3, vaFalse = 4, vaTrue = 5;
    public abstract void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData);
  }

  public class TWriter : TFiler, IDisposable {
    readonly BinaryWriter FWriter;
    public TWriter(Stream Stream, int BufSize) => FWriter = new BinaryWriter(new BufferedStream(Stream, BufSize), Encoding.UTF8);
    public override void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData) {
      if (!HasData) return;
      WriteString(Name);
      WriteData(this);
    }
    public void WriteListBegin() => FWriter.Write(vaList);
    public void WriteListEnd() => FWriter.Write(vaNull);
    /// <summary>
    /// Always four bytes after the tag, where the VCL's TWriter picks an 8, 16 or 32-bit form by
    /// the value's size.
    /// </summary>
    public void WriteInteger(int Value) { FWriter.Write(vaInt); FWriter.Write(Value); }
    public void WriteString(string Value) { FWriter.Write(vaString); FWriter.Write(Value ?? ""); }
    public void WriteBoolean(bool Value) => FWriter.Write(Value ? vaTrue : vaFalse);
    public void Dispose() => FWriter.Flush();
  }

  public class TReader : TFiler {
    readonly BinaryReader FReader;
    public TReader(Stream Stream, int BufSize) => FReader = new BinaryReader(new BufferedStream(Stream, BufSize), Encoding.UTF8);
    public override void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData) {
      // Names match case-sensitively, unlike the VCL's SameText, and a name that does not match is
      // consumed while its data is left unread.
      if (FReader.PeekChar() == vaString && ReadString() == Name) ReadData(this);
    }
    byte ReadTag(params byte[] Expected) {
      byte Tag = FReader.ReadByte();
      if (Array.IndexOf(Expected, Tag) < 0) throw new InvalidDataException("Invalid stream format");
      return Tag;
    }
    public void ReadListBegin() => ReadTag(vaList);
    public void ReadListEnd() => ReadTag(vaNull);
    public bool EndOfList() => FReader.PeekChar() == vaNull;
    public int ReadInteger() { ReadTag(vaInt); return FReader.ReadInt32(); }
    public string ReadString() { ReadTag(vaString); return FReader.ReadString(); }
    public bool ReadBoolean() => ReadTag(vaFalse, vaTrue) == vaTrue;
  }
}

namespace Borland.Vcl.SysUtils {
  public class Unit {
    public const ushort fmOpenRead = 0;
    public static void Beep() => System.Media.SystemSounds.Beep.Play();
    /// <summary>
    /// Converts every letter, where Delphi's UpperCase and LowerCase change only the ASCII letters.
    /// </summary>
    public static string UpperCase(string S) => S?.ToUpperInvariant();
    public static string LowerCase(string S) => S?.ToLowerInvariant();
    public static bool FileExists(string FileName) => File.Exists(FileName);
    public static string IntToStr(int Value) => Value.ToString();

    /// <summary>Delphi's Format for the %s and %d of the package's texts.</summary>
    public static string Format(string Fmt, object[] Args) {
      int N = 0;
      // Only bare %s and %d become indexed placeholders, so "%s has %d keys" gives "{0} has {1}
      // keys"; widths, %% and other specifiers, which Delphi's Format handles, stay as written.
      return string.Format(Regex.Replace(Fmt.Replace("{", "{{").Replace("}", "}}"), "%[sd]", M => "{" + N++ + "}"), Args);
    }
  }
}
