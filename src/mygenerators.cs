/*
 * Wraps a double in a copyable, printable object. RandomDouble makes each read of the value draw a
 * fresh sample from a distribution while remembering the last sample drawn. Inside MyGame the name
 * Double refers to this class rather than System.Double; the keyword double is unaffected.
 */
using System;

namespace MyGame
{
    class Double : CopyPrintInterface
    {
        #region Properties
        private double dbl_value;
        public virtual double Dbl
        {
            get { return dbl_value; }
            set
            {
                dbl_value = value;
            }
        }
        #endregion

        #region Constructors
        public Double() { Dbl = 0; }
        public Double(double s_double) { Dbl = s_double; }
        public Double(Double s_double) { Dbl = s_double.Dbl; }
        #endregion
        #region Methods
        public virtual void Copy(out object copy) { copy = new Double(this); }
        public virtual void Copy(out Double copy) { copy = new Double(this); }
        public virtual void Print()
        {
            Misc.LogOutput("Double: double = " + Dbl + "\r\n");
        }
        #endregion
    }
    class RandomDouble : Double
    {
        #region Properties
        private DoubleDistribution double_distribution;
        public override double Dbl
        {
            get
            {
                // Each read draws and stores a new sample, so two reads in a row usually differ;
                // PreviousDouble returns the stored sample without drawing.
                base.Dbl = doubleDistribution.GenerateDouble();
                return base.Dbl;
            }
            set
            {
                base.Dbl = value;
            }
        }
        public double PreviousDouble
        {
            get { return base.Dbl; }
        }

        public DoubleDistribution doubleDistribution
        {
            get { return double_distribution; }
            set { double_distribution = value; }
        }
        #endregion

        #region Constructors
        public RandomDouble() : base() { doubleDistribution = new UniformDistributionDouble(0,1); }
        public RandomDouble(DoubleDistribution s_doubledistribution) : base() { doubleDistribution = s_doubledistribution; }
        /// <summary>
        /// Starts from the source's last sample without drawing, and shares the source's
        /// distribution object instead of copying it.
        /// </summary>
        public RandomDouble(RandomDouble s_double) : base(s_double.PreviousDouble)
        { doubleDistribution = s_double.doubleDistribution; }
        #endregion
        #region Methods
        public override void Copy(out object copy) { copy = new RandomDouble(this); }
        public override void Copy(out Double copy) { copy = new RandomDouble(this); }
        public virtual void Copy(out RandomDouble copy) { copy = new RandomDouble(this); }
        public override void Print()
        {
            Misc.LogOutput("RandomDouble:\r\n");
            doubleDistribution.Print();
            // The base Print reads Dbl, which draws here, so printing uses up one sample and logs
            // that new value.
            base.Print();
        }
        #endregion
    }
}
