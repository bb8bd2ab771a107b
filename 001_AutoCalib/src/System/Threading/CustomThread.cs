using System;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace System.Threading {
  /// <summary>
  /// This class runs Execute on a dedicated thread each time StartExecution is called. The thread
  /// is created and started in the constructor and lives until Dispose.
  /// </summary>
  public abstract class CustomThread : IDisposable {
    /// <summary>
    /// Der Modus, in dem der Thread laufen soll (einmalige Ausführung oder permanent)
    /// </summary>
    public enum RunModeType {
      Once         = 0,
      Continously  = 1
    }

    #region Events

    // Thread wurde gestarte / beendet
    public event EventHandler ThreadCreate;     // wird zu Beginn aufgerufen, wenn der Thread von SO etabliert wird
    public event EventHandler ThreadDestroy;    // wird am Ende aufgerufen, kurz bevor SO den Thread entsorgt

    // Thread generische Methode
    public event EventHandler ExecutionStarted;   // Auführung der Arbeitsmethode hat begonnen
    public event EventHandler ExecutionStopped;   // Ausführung der Arbeitsmethode wurde unterbrochen

    public event EventHandler OneExecutionComplete; // Eine Ausführung der Arbeitsmethode ist beendet worden (Wichtig für ununterbrochene Ausführung)

    protected void raise_ThreadCreate(object sender, EventArgs e) {
      // The handler is copied to a local first, so an unsubscribe on another thread cannot null it
      // between the check and the call.
      EventHandler handler = ThreadCreate;
      if (handler != null) {
        handler(sender, e);
      }
    }

    protected void raise_ThreadDestroy(object sender, EventArgs e) {
      EventHandler handler = ThreadDestroy;
      if (handler != null) {
        handler(sender, e);
      }
    }

    protected void raise_ExecutionStarted(object sender, EventArgs e) {
      EventHandler handler = ExecutionStarted;
      if (handler != null) {
        handler(sender, e);
      }
    }

    protected void raise_ExecutionStopped(object sender, EventArgs e) {
      EventHandler handler = ExecutionStopped;
      if (handler != null) {
        handler(sender, e);
      }
    }

    protected void raise_OneExecutionComplete(object sender, EventArgs e) {
      EventHandler handler = OneExecutionComplete;
      if (handler != null) {
        handler(sender, e);
      }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Liefert/legt den Modus fest, in dem der Thread weiter arbeiten soll
    /// </summary>
    public RunModeType RunMode {
      get {
        return runMode;
      }
      set {
        runMode = value;
      }
    }

    /// <summary>
    /// Der Name den der Thread hat
    /// </summary>
    public string Name {
      get {
        return name;
      }
    }

    /// <summary>
    /// Ist das IdleEvent gesetzt, so ist der Thread in den Ruhezustand gegangen
    /// </summary>
    public ManualResetEvent IdleEvent {
      get {
        return threadIdleEvent;
      }
    }
    #endregion
    #region Internals

    private string                    name;

    private Thread                    thread;               // Das Threadobjekt

    private AutoResetEvent            threadStartEvent;     // Event zum Starten des Threads
    private AutoResetEvent            threadStopEvent;      // Event zum Beenden der Ausführung
    private ManualResetEvent          threadKillEvent;      // Event das beim Beenden des Threads gesetzt wird
    private ManualResetEvent          threadIdleEvent;      // Event das im Ruhezustand gesetzt wird

    private RunModeType               runMode;              // Laufzeitmodus des Threads

    private EventHandler              onThreadCreate;
    private EventHandler              onThreadDestroy;
    private EventHandler              onExecutionStarted;
    private EventHandler              onExecutionStopped;
    private EventHandler              onOneExecutionComplete;

    /// <summary>
    /// Die Arbeitsmethode des Threads. Muss im abgeleiteten Threadobjekt definiert/überschrieben werden.
    /// </summary>
    protected abstract void Execute();

    /// <summary>
    /// /// Konstruktor, der den Namen des Threads besetzt und Events zuordnet
    /// </summary>
    /// <param name="threadName"></param>
    public CustomThread(  string threadName )  {

      runMode = RunModeType.Once;

      onThreadCreate = new EventHandler(OnThreadCreate);
      onThreadDestroy = new EventHandler(OnThreadDestroy);
      onExecutionStarted = new EventHandler(OnExecutionStarted);
      onExecutionStopped = new EventHandler(OnExecutionStopped);
      onOneExecutionComplete = new EventHandler(OnOneExecutionComplete);

      // Starts signalled because the thread is idle until the first StartExecution.
      threadIdleEvent = new ManualResetEvent(true);
      threadKillEvent = new ManualResetEvent(false);
      // Auto-reset: each Set releases exactly one start. A second Set before the worker wakes up
      // is lost.
      threadStartEvent = new AutoResetEvent(false);
      threadStopEvent = new AutoResetEvent(false);

      name = threadName;

      ThreadStart ts = new ThreadStart(ThreadProc);
      thread = new Thread(ts);
      // The worker thread is started here, before any derived constructor has run. An early
      // StartExecution could call Execute on a partly built object.
      thread.Start();
    }

    // Threadendroutine - beendet den Thread und alle Resourcen
    private void DisposeResources() {

      // The run loop also sees the kill signal after each Execute call, so Join waits at most
      // until the running Execute returns.
      threadKillEvent.Set();
      thread.Join();

      // Alle Ressourcen entsorgen.
      threadIdleEvent.Dispose();
      threadKillEvent.Dispose();
      threadStartEvent.Dispose();
      threadStopEvent.Dispose();
    }

    private void OnThreadCreate( object sender, EventArgs e ) {
      raise_ThreadCreate(sender, e);
    }

    private void OnThreadDestroy( object sender, EventArgs e ) {
      raise_ThreadDestroy(sender, e);
    }

    private void OnExecutionStarted( object sender, EventArgs e ) {
      raise_ExecutionStarted(sender, e);
    }

    private void OnExecutionStopped( object sender, EventArgs e ) {
      raise_ExecutionStopped(sender, e);
    }

    private void OnOneExecutionComplete( object sender, EventArgs e ) {
      raise_OneExecutionComplete(sender, e);
    }
    
    #endregion

    #region Control Methods

    /// <summary>
    /// Startet die Ausführung des Threads
    /// </summary>
    public void StartExecution() {
      // Reset comes before Set so that a waiter on IdleEvent cannot see idle between the two
      // calls.
      threadIdleEvent.Reset();
      threadStartEvent.Set();
    }

    /// <summary>
    /// Beendet die Ausführung des Thread
    /// </summary>
    public void StopExecution() {
      // While idle there is nothing to stop, so no stop is kept for the next start.
      if (!threadIdleEvent.WaitOne(0, false))
        threadStopEvent.Set();
    }

    #endregion

    #region Threadingdings

    // Die eigentliche (vorgegebene) ThreadProc
    private void ThreadProc() {

      Trace.WriteLine(string.Format("Thread gestartet:  ID = {0},  Name = '{1}'", thread.ManagedThreadId, Name));

      raise_ThreadCreate(this, EventArgs.Empty);

      // Auf Events reagieren
      WaitHandle[]  events = new WaitHandle[] {
                              threadStartEvent,   // Start des Threads
                              threadKillEvent    // Signalisiert Threadende
      };

      // WaitAny returns the lowest signalled index, so a pending start is handled before the kill
      // event. Index 1 (kill) ends the loop.
      while (WaitHandle.WaitAny(events) == 0) {   // startet bei threadstartEvent

        raise_ExecutionStarted(this, EventArgs.Empty);

        // The stop check happens only between runs of Execute, so a stop never interrupts a run in
        // progress; Dispose's kill signal ends the loop the same way.
        while (!threadStopEvent.WaitOne(0, false) && !threadKillEvent.WaitOne(0, false)) {

          // Die praktische Methode wird gestartet!
          Execute();

          // Eine Ausführung ist beendet worden.
          raise_OneExecutionComplete(this, EventArgs.Empty);

          // Bei einmaliger Ausführung ist nach dem ersten Durchgang ein Stopsignal
          // abzusenden!
          if (runMode == RunModeType.Once) {
            // In Once mode the worker signals itself to stop, so the inner loop ends after a
            // single run.
            threadStopEvent.Set();
          }
        }

        // Idle is set before ExecutionStopped is raised, so handlers already see the thread as
        // idle.
        threadIdleEvent.Set();

        // Ausführung ist beendet worden.
        raise_ExecutionStopped(this, EventArgs.Empty);

        // warte auf neuen Start...

      }

      raise_ThreadDestroy(this, EventArgs.Empty);

      Trace.WriteLine(string.Format("Thread beendet:  ID = {0},  Name = '{1}'", thread.ManagedThreadId, Name));
    }

    #endregion

    #region IDisposable Members

    protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing ) {
      if (disposing) {
        DisposeResources();
      }
    }

    // This code added to correctly implement the disposable pattern.
    public void Dispose(){
      // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
      Dispose(true);
      // No finalizer is defined in this class, but a derived class may add one.
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }

    #endregion
  }
}
