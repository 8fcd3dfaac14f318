using System;

namespace MyGame
{

    /// <summary>
    /// Class stores the information the program may need
    /// in order to limit the execution time for some function,
    /// or to estimate how much is this execution taking.
    /// Starting the clock at 0 is done outside this class,
    /// and encapsulated by the calling function.
    /// In this class, external program will not affect the time after it is set.
    /// At the moment, in this class, you should not be setting time directly.
    /// </summary>
    abstract class AlarmClockLoop : AlarmClock
    {
        /// <summary>
        /// Loop time. Getting the time from outside will not loop it.
        /// Time looping is performed explicitly by external function.
        /// </summary>
        double looptime;
        /// <summary>
        /// The setter is private, so the loop length is fixed at construction.
        /// </summary>
        public double LoopTime
        {
            get { return looptime; }
            private set { looptime = value; }
        }
        
        /// <summary>
        /// This uses the parameterless base constructor, so Time starts at zero.
        /// </summary>
        public AlarmClockLoop(double s_looptime)
        {
            LoopTime = s_looptime;
        }

        public AlarmClockLoop(double s_looptime, double s_time)
            : base(s_time)
        {
            LoopTime = s_looptime;
        }

        public AlarmClockLoop(AlarmClockLoop s_alarmclockloop)
            : base(s_alarmclockloop)
        {
            LoopTime = s_alarmclockloop.LoopTime;
        }

        /// <summary>
        /// Every Copy overload returns null; concrete subclasses must override them to produce a
        /// real copy.
        /// </summary>
        override public void Copy(out object copy)
        {
            copy = null;
        }

        override public void Copy(out AlarmClock copy)
        {
            copy = null;
        }

        virtual public void Copy(out AlarmClockLoop copy)
        {
            copy = null;
        }

        #region collection

        /// <summary>
        /// Prints the loop length first, then the base part with the time.
        /// </summary>
        override public void Print()
        {
            Misc.LogOutput(String.Format(
                          "AlarmClockLoop: LoopTime = {0}\r\n",
                          LoopTime));
            base.Print();
        }

        #endregion
    }
}
