using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Daltedor.Windows.Forms.Animations
{
    /// <summary>
    /// Moves a value from StartValue to EndValue. Start runs the animation on a timer: every
    /// Intervall milliseconds the step grows by StepSize, from 0 to 100, and the value becomes
    /// GetValueForStep(step). AnimationFinished is raised once the end value is set.
    /// </summary>
    public abstract class AnimatorBase : Component, ISupportInitialize
    {
        private readonly Timer _timer = new Timer();
        private double _step;
        private double _stepSize = 1.0;

        public event EventHandler AnimationFinished;

        protected AnimatorBase()
        {
            _timer.Interval = 10;
            _timer.Tick += Timer_Tick;
        }

        protected AnimatorBase(IContainer container) : this()
        {
            container.Add(this);
        }

        protected abstract object CurrentValueInternal { get; set; }

        public abstract object StartValue { get; set; }

        public abstract object EndValue { get; set; }

        /// <summary>
        /// Percent added to the step on each tick.
        /// </summary>
        [DefaultValue(1.0)]
        public double StepSize
        {
            get { return _stepSize; }
            set { _stepSize = value; }
        }

        /// <summary>
        /// Milliseconds between two steps.
        /// </summary>
        [DefaultValue(10)]
        public int Intervall
        {
            get { return _timer.Interval; }
            set { _timer.Interval = value; }
        }

        protected abstract object GetValueForStep(double step);

        public void Start()
        {
            _step = 0;
            CurrentValueInternal = GetValueForStep(0);
            _timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            _step = Math.Min(100.0, _step + _stepSize);
            CurrentValueInternal = GetValueForStep(_step);
            if (_step < 100.0)
                return;
            _timer.Stop();
            EventHandler handler = AnimationFinished;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
