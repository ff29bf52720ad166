/*
 * Plays a fixed number of frames on a Windows Forms timer, advancing one frame per tick and
 * notifying listeners through OnUpdate, which receives the state while CurrentFrame and Progress
 * give the position. Init sets the frame count and rewinds. Start, Pause and Stop move between the
 * Play, Pause and Stop states and raise OnUpdate before OnStart or OnStop. First, Previous, Next
 * and Last act only while paused. At the last frame a tick either stops and rewinds, pauses in
 * place when PauseOnEnd is set without Repeat, or restarts from frame zero when Repeat is set.
 */
using System;
using System.ComponentModel;

namespace MobileRobot.Studio
{
	/// <summary>
	/// Delegate for UpdateSimulation event.
	/// </summary>
	public delegate void UpdateSimulationHandler(SimulationControl sender, SimulationState state);

	/// <summary>
	/// Represents a component to play 3d simulation sample by sample.
	/// </summary>
	public class SimulationControl : Component
	{
		#region Private Fields

		/// <summary>
		/// A Windows Forms timer, so ticks and every event raised from them run on the UI thread.
		/// </summary>
		private System.Windows.Forms.Timer _timer;

		private SimulationState _state;

		/// <summary>
		/// Zero-based index of the shown frame, kept no higher than _frames - 1 by ticks and
		/// stepping. Stop and Init reset it to 0.
		/// </summary>
		private int _currentFrame;
		private int _frames;

		private bool _repeat;
		private bool _pauseOnEnd;

		#endregion

		#region Public Events

		/// <summary>
		/// Event that raised when animation and position of the simulation has to update.
		/// </summary>
		public event UpdateSimulationHandler OnUpdate;

		/// <summary>
		/// Occurs when simulation begins.
		/// </summary>
		public event UpdateSimulationHandler OnStart;

		/// <summary>
		/// Occurs when simulation stops.
		/// </summary>
		public event UpdateSimulationHandler OnStop;

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the number of current animation frame.
		/// </summary>
		public int CurrentFrame
		{
			get { return this._currentFrame; }
		} // CurrentFrame

		/// <summary>
		/// Gets the number of total animation frames.
		/// </summary>
		public int Frames
		{
			get { return this._frames; }
		} // Frames

		/// <summary>
		/// Returns the progress of the simulation.
		/// </summary>
		public int Progress
		{
			// Percentage of frames shown, counting the current one and rounded to the nearest
			// integer: frame index 24 of 50 gives 50 and the last frame gives 100. Zero frames
			// give 0.
			get { return this._frames > 0 ? Convert.ToInt32(((double)(this._currentFrame + 1) / (double)this._frames) * 100f) : 0; }
		} // Progress

		/// <summary>
		/// Returns current state of the simulation.
		/// </summary>
		public SimulationState State
		{
			get { return this._state; }
		} // State

		/// <summary>
		/// Gets or sets the time between updates, in milliseconds.
		/// </summary>
		public int Interval
		{
			get { return this._timer.Interval; }
			// Defaults to 100 ms from the constructor, which is ten ticks and so ten frames a
			// second.
			set { this._timer.Interval = value; }
		} // Interval

		/// <summary>
		/// Gets or sets simulation starts over again automatically when the simulation reaches the end.
		/// </summary>
		public bool Repeat
		{
			get { return this._repeat; }
			set { this._repeat = value; }
		} // Repeat

		/// <summary>
		/// Gets or sets simulation pauses automatically when the simulation reaches the end.
		/// </summary>
		public bool PauseOnEnd
		{
			get { return this._pauseOnEnd; }
			set { this._pauseOnEnd = value; }
		} // PauseOnEnd

		#endregion
	
		#region Constructor & Destructor

		/// <summary>
		/// Creates a new SimulationControl object.
		/// </summary>
		public SimulationControl()
		{
			this._timer = new System.Windows.Forms.Timer();
			this._timer.Enabled = false;
			this._timer.Interval = 100;

			this._repeat = false;

			// Raises on timer event
			this._timer.Tick += new EventHandler(OnTick);
		} // SimulationControl
    
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		
			// The timer created in the constructor is released after the base component.
			this._timer.Dispose();
		} // Dispose

		#endregion

		#region Private Procedures

		private void OnTick(object sender, EventArgs e)
		{
			// Trace with 3 frames, Repeat off and PauseOnEnd off: a tick on frame 2 makes it 3,
			// which is clamped back to 2. Stop then rewinds to 0 and raises OnUpdate and OnStop
			// before the final OnUpdate below.
			this._currentFrame++;

			if (this._currentFrame >= this._frames)
			{
				this._currentFrame = this._frames - 1;

				// Pause keeps the clamped last frame on screen. Stop rewinds to 0, and with Repeat
				// the following Start resumes ticking from frame 0 and raises OnStart again.
				if (!this._repeat && this._pauseOnEnd) this.Pause();
				else this.Stop();

				if (this._repeat) this.Start();
			} // if

			// Raised on every tick, so at the end listeners get this update in addition to those
			// from Stop, Pause or Start.
			if (this.OnUpdate != null) this.OnUpdate(this, this._state);
		} // OnTick

		#endregion
    
		#region Public Procedures

		/// <summary>
		/// Initialize the simulation instance.
		/// </summary>
		public void Init(int frames)
		{
			// Initialize private fields
			this._timer.Stop();
			this._state = SimulationState.Stop;
			this._currentFrame = 0;
			// Raises only OnUpdate, not OnStop, so listeners are redrawn at frame 0 without a stop
			// notification.
			this._frames = frames;

			// Raises on update event
			if (this.OnUpdate != null) this.OnUpdate(this, this._state);
		} // Init

		/// <summary>
		/// Stops the simulation if it is running.
		/// </summary>
		public void Stop()
		{
			// Rewinds and raises both events even when already stopped, so every call notifies
			// listeners.
			this._currentFrame = 0;
			this._timer.Stop();
			this._state = SimulationState.Stop;

			// Raises OnUpdate event
			if (this.OnUpdate != null) this.OnUpdate(this, this._state);

			// Raises OnStop event
			if (this.OnStop != null) this.OnStop(this, this._state);
		} // Stop

		/// <summary>
		/// Starts the simulation if it is not running.
		/// </summary>
		public void Start()
		{
			// From Pause this resumes at the kept frame because Start does not reset it. The first
			// tick then shows the frame after it.
			if (this._state != SimulationState.Play)
			{
				this._state = SimulationState.Play;
				this._timer.Start();

				// Raises OnUpdate event
				if (this.OnUpdate != null) this.OnUpdate(this, this._state);

				// Raises OnStart event
				if (this.OnStart != null) this.OnStart(this, this._state);
			} // if
		} // Start

		/// <summary>
		/// Pauses the simulation.
		/// </summary>
		public void Pause()
		{
			// Has no effect unless playing. The frame is kept so that Start and the stepping
			// methods continue from it.
			if (this._state == SimulationState.Play)
			{
				this._timer.Stop();
				this._state = SimulationState.Pause;

				// Raises OnUpdate event
				if (this.OnUpdate != null) this.OnUpdate(this, this._state);
			} // if
		} // Pause

		/// <summary>
		/// Moves the simulation to first frame.
		/// </summary>
		public void First()
		{
			// Stepping is ignored, with no event, in the Play and Stop states.
			if (this._state == SimulationState.Pause) 
			{
				this._currentFrame = 0;

				if (this.OnUpdate != null) this.OnUpdate(this, this._state);
			} // if
		} // First

		/// <summary>
		/// Moves the simulation to previous frame.
		/// </summary>
		public void Previous()
		{
			if (this._state == SimulationState.Pause) 
			{
				this._currentFrame--;

				// Stays on frame 0 when already there, but still raises OnUpdate.
				if (this._currentFrame < 0)
					this._currentFrame = 0;

				if (this.OnUpdate != null) this.OnUpdate(this, this._state);
			} // if
		} // Previous

		/// <summary>
		/// Moves the simulation to next frame.
		/// </summary>
		public void Next()
		{
			if (this._state == SimulationState.Pause) 
			{
				this._currentFrame++;

				// Stops at the last frame instead of wrapping, even when Repeat is set.
				if (this._currentFrame >= this._frames)
					this._currentFrame = this._frames - 1;

				if (this.OnUpdate != null) this.OnUpdate(this, this._state);
			} // if
		} // Next

		/// <summary>
		/// Moves the simulation to last frame.
		/// </summary>
		public void Last()
		{
			if (this._state == SimulationState.Pause)
			{
				this._currentFrame = this._frames - 1;

				if (this.OnUpdate != null) this.OnUpdate(this, this._state);
			} // if
		} // Last

		#endregion
	}
}
