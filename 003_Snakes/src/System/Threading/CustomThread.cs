/*
 * Runs a subclass's Execute on one worker thread created and started in the constructor. The
 * worker waits for a start or kill signal. StartExecution resets the idle event and signals a
 * start, after which Execute runs once (Once) or repeatedly (Continously) until StopExecution or
 * Dispose, and idle is set again. The public events are raised on the worker thread.
 */
#define TRACE

using System;
using System.Diagnostics;

namespace System.Threading
{
	public abstract class CustomThread : IDisposable
	{
		public enum RunModeType
		{
			Once = 0,
			Continously = 1
		}

		private string           name;
		private Thread           thread;
		/// <summary>
		/// Auto reset: a start requested during a run stays pending and begins the next run.
		/// </summary>
		private AutoResetEvent   threadStartEvent;
		private AutoResetEvent   threadStopEvent;
		/// <summary>
		/// Manual reset: stays set, so both the outer wait and the inner loop test see it.
		/// </summary>
		private ManualResetEvent threadKillEvent;
		/// <summary>
		/// Set whenever no run is in progress; starts set.
		/// </summary>
		private ManualResetEvent threadIdleEvent;
		private RunModeType      runMode;
		private EventHandler     onThreadCreate;
		private EventHandler     onThreadDestroy;
		private EventHandler     onExecutionStarted;
		private EventHandler     onExecutionStopped;
		private EventHandler     onOneExecutionComplete;

		public event EventHandler ThreadCreate;
		public event EventHandler ThreadDestroy;
		public event EventHandler ExecutionStarted;
		public event EventHandler ExecutionStopped;
		public event EventHandler OneExecutionComplete;

		protected abstract void Execute();

		/// <summary>
		/// Read by the worker after each Execute, so a change applies from the next call on.
		/// </summary>
		public RunModeType RunMode
		{
			get { return runMode; }
			set { runMode = value; }
		}

		public string Name
		{
			get { return name; }
		}

		public ManualResetEvent IdleEvent
		{
			get { return threadIdleEvent; }
		}

		public CustomThread(string threadName)
		{
			runMode = RunModeType.Once;
			name = threadName;
			onThreadCreate = new EventHandler(OnThreadCreate);
			onThreadDestroy = new EventHandler(OnThreadDestroy);
			onExecutionStarted = new EventHandler(OnExecutionStarted);
			onExecutionStopped = new EventHandler(OnExecutionStopped);
			onOneExecutionComplete = new EventHandler(OnOneExecutionComplete);
			threadIdleEvent = new ManualResetEvent(true);
			threadKillEvent = new ManualResetEvent(false);
			threadStartEvent = new AutoResetEvent(false);
			threadStopEvent = new AutoResetEvent(false);
			Thread newThread = new Thread(new ThreadStart(ThreadProc));
			thread = newThread;
			// The worker starts before any subclass constructor body runs, and ThreadCreate fires
			// at once, possibly before handlers are attached. As a foreground thread it keeps the
			// process alive until Dispose.
			newThread.Start();
		}

		private void ReleaseThread()
		{
			// The run loop also sees the kill event after each Execute call, so Join waits at most
			// until the running Execute returns.
			threadKillEvent.Set();
			thread.Join();

			// Disposed only after Join, when the worker no longer waits on them.
			if (threadIdleEvent != null)
				threadIdleEvent.Dispose();
			if (threadKillEvent != null)
				threadKillEvent.Dispose();
			if (threadStartEvent != null)
				threadStartEvent.Dispose();
			if (threadStopEvent != null)
				threadStopEvent.Dispose();
		}

		private void OnThreadCreate(object sender, EventArgs e)
		{
			EventHandler handler = ThreadCreate;
			if (handler != null)
				handler(sender, e);
		}

		private void OnThreadDestroy(object sender, EventArgs e)
		{
			EventHandler handler = ThreadDestroy;
			if (handler != null)
				handler(sender, e);
		}

		private void OnExecutionStarted(object sender, EventArgs e)
		{
			EventHandler handler = ExecutionStarted;
			if (handler != null)
				handler(sender, e);
		}

		private void OnExecutionStopped(object sender, EventArgs e)
		{
			EventHandler handler = ExecutionStopped;
			if (handler != null)
				handler(sender, e);
		}

		private void OnOneExecutionComplete(object sender, EventArgs e)
		{
			EventHandler handler = OneExecutionComplete;
			if (handler != null)
				handler(sender, e);
		}

		public void StartExecution()
		{
			threadIdleEvent.Reset();
			threadStartEvent.Set();
		}

		/// <summary>
		/// In Continously mode this (or Dispose) leaves the run loop; the flag is checked only
		/// after a whole Execute call, never during one. While idle there is nothing to stop, so no
		/// stop is kept for the next start.
		/// </summary>
		public void StopExecution()
		{
			if (!threadIdleEvent.WaitOne(0, false))
				threadStopEvent.Set();
		}

		private void ThreadProc()
		{
			Trace.WriteLine(string.Format("Thread gestartet:  ID = {0},  Name = '{1}'", thread.ManagedThreadId, name));
			OnThreadCreate(this, EventArgs.Empty);

			// WaitAny returns the lowest signalled index, so a pending start wins over kill; the
			// inner loop then sees kill, skips Execute, and the next wait exits.
			WaitHandle[] waitHandles = new WaitHandle[2];
			waitHandles[0] = threadStartEvent;
			waitHandles[1] = threadKillEvent;

			// index 0 = start requested, index 1 = thread shall terminate
			while (WaitHandle.WaitAny(waitHandles, Timeout.Infinite, false) == 0)
			{
				OnExecutionStarted(this, EventArgs.Empty);

				while (!threadStopEvent.WaitOne(0, false) && !threadKillEvent.WaitOne(0, false))
				{
					Execute();
					OnOneExecutionComplete(this, EventArgs.Empty);
					// Once mode ends after one call by setting the stop event its own loop test
					// then consumes.
					if (runMode == RunModeType.Once)
						threadStopEvent.Set();
				}

				// Idle is set before ExecutionStopped, so its handlers already see the thread
				// idle.
				threadIdleEvent.Set();
				OnExecutionStopped(this, EventArgs.Empty);
			}

			OnThreadDestroy(this, EventArgs.Empty);
			Trace.WriteLine(string.Format("Thread beendet:  ID = {0},  Name = '{1}'", thread.ManagedThreadId, name));
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseThread();
			}
		}

		/// <summary>
		/// Blocks until the worker ends; calling it on the worker itself, from Execute or an event
		/// handler, would make Join wait on its own thread.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
