/*
 * Runs every test body on one background single-threaded-apartment thread through a queue, so all
 * windows and their handles live on that thread; parallel test runs are turned off for the
 * assembly. Run waits for its body and rethrows the first failure, whether it comes from the body
 * or from a WhenShown callback. WhenShown polls with a UI timer that ticks only while a message
 * loop runs, so it must be armed before the modal call it targets. Clicks go straight to a
 * control's WndProc rather than through the message queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Borland.Vcl.Classes;
using Keyboard;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs every Windows Forms call of the test run on one thread, and works windows as a person
/// would: by clicking their buttons with the mouse.
/// </summary>
static class Ui {
  static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
  static readonly MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
  /// <summary>
  /// Holds the running test's failure; Run clears it before rethrowing so the next test starts
  /// clean.
  /// </summary>
  static Exception Failure;

  static Ui() {
    var Thread = new Thread(() => { foreach (var Job in Work.GetConsumingEnumerable()) Job(); }) { IsBackground = true };
    Thread.SetApartmentState(ApartmentState.STA);
    Thread.Start();
  }

  public static void Run(Action Body) {
    var Done = new ManualResetEventSlim();
    Work.Add(() => {
      try { Body(); } catch (Exception E) { Failure = Failure ?? E; }
      Done.Set();
    });
    Done.Wait();
    var Error = Failure;
    Failure = null;
    // Capture keeps the original stack trace when the exception crosses back to the test thread.
    if (Error != null) ExceptionDispatchInfo.Capture(Error).Throw();
  }

  /// <summary>When the next window opens, runs Act on it inside its modal loop.</summary>
  public static void WhenShown(Action<Form> Act) {
    // Forms already open when the callback is armed are ignored, so it picks only a window that
    // appears later.
    var Known = Application.OpenForms.Cast<Form>().ToList();
    var Timer = new System.Windows.Forms.Timer { Interval = 20 };
    Timer.Tick += (s, e) => {
      var Form = Application.OpenForms.Cast<Form>().FirstOrDefault(F => !Known.Contains(F) && F.Visible);
      if (Form == null) return;
      // Disposing the timer first makes the callback run once, even if Act opens further windows.
      Timer.Dispose();
      // A failing callback closes its window so the modal call returns and Run can report the
      // error.
      try { Act(Form); } catch (Exception E) { Failure = E; Form.Close(); }
    };
    Timer.Start();
  }

  public static IEnumerable<Control> All(Control Root) => new[] { Root }.Concat(Root.Controls.Cast<Control>().SelectMany(All));

  public static Control Find(Control Root, string Text) => All(Root).First(C => C.Text == Text);

  static void Send(Control C, int Msg, int WParam) =>
    WndProc.Invoke(C, new object[] { Message.Create(C.Handle, Msg, (IntPtr) WParam, (IntPtr) ((4 << 16) | 4)) });

  public static void Click(Control C, bool Right = false) {
    // Sends a button-down message then a button-up message, for the left or right button as Right
    // chooses.
    Send(C, Right ? 0x204 : 0x201, Right ? 2 : 1);
    Send(C, Right ? 0x205 : 0x202, 0);
  }

  public static void Press(Control Root, string Text) => Click(Find(Root, Text));

  /// <summary>A keyboard made as a program makes it: its notice is read and closed with OK.</summary>
  public static TKeyboard NewKeyboard(TComponent Owner) {
    // Armed before the constructor, since the notice appears while the constructor runs.
    WhenShown(Box => Press(Box, "OK"));
    return new TKeyboard(Owner);
  }

  public static TKey Key(TKeyType Type, string Caption, string Value, int Left = 0, int Top = 0) {
    // Keys are 8 by 8 units; the shift caption and value are the upper-case forms of the normal
    // ones.
    var Key = new TKey(Type) { Left = Left, Top = Top, Width = (TKeyWidth) 8, Height = (TKeyHeight) 8 };
    Key[TKeyLevel.klNormal] = Caption;
    Key[TKeyLevel.klShift] = Caption.ToUpper();
    Key.set_KeyValue(TKeyLevel.klNormal, Value);
    Key.set_KeyValue(TKeyLevel.klShift, Value.ToUpper());
    return Key;
  }
}
