using System;

namespace MyGame
{

    /// <summary>
    /// Class stores the information the program may need
    /// in order to limit the execution time for some function,
    /// or to estimate how much is this execution taking.
    /// Starting the clock at 0 is done outside this class,
    /// and encapsulated by the calling function.
    /// </summary>
    abstract class AlarmClock : CopyPrintInterface
    {
        /// <summary>
        /// Time only grows through IncreaseTime or the setter; nothing here clamps it or wraps it.
        /// </summary>
        double time;
        public virtual double Time
        {
            get { return time; }
            set { time = value; }
        }

        public AlarmClock()
        {
            Time = 0.0;
        }

        public AlarmClock(double s_time)
        {
            Time = s_time;
        }

        public AlarmClock(AlarmClock s_alarmclock)
        {
            Time = s_alarmclock.Time;
        }

        /// <summary>
        /// The base implementation returns null, so callers must handle a null copy unless a
        /// subclass overrides it.
        /// </summary>
        virtual public void Copy(out object copy)
        {
            copy = null;
        }

        virtual public void Copy(out AlarmClock copy)
        {
            copy = null;
        }

        /// <summary>
        /// Return the number of remainings alarms,
        /// and store them.
        /// </summary>
        virtual public int GetAlarms(
                MyList<double> timeminus
                )
        {
            return 0;
        }

        #region time management

        /// <summary>
        /// Writes the field directly, so overrides of the Time setter are not called.
        /// </summary>
        public void IncreaseTime(double dt)
        {
            time += dt;
        }

        #endregion

        #region collection

        virtual public void Print()
        {
            Misc.LogOutput(String.Format(
                          "AlarmClock: Time = {0}\r\n",
                          Time));
        }

        #endregion

    }
}
