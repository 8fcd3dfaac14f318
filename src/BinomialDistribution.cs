/*
 * Draws binomially distributed integers by adding up n draws from a Bernoulli distribution with
 * success probability p. The default is n = 1 and p = 0.5. Each Copy overload returns a new
 * instance built by the copy constructor.
 */
using System;

namespace MyGame {
    class BinomialDistribution : IntegerDistribution {
        private int _n;
        private double _p;
        
        public int n {
            get {return _n;}
            set {_n = value;}
        }
        
        public double p {
            get {return _p;}
            set {_p = value;}
        }
        
        public BinomialDistribution() {
            n = 1;
            p = 0.5;
        }
        
        public BinomialDistribution(int s_n, double s_p) {
            n = s_n;
            p = s_p;
        }
        
        public BinomialDistribution(BinomialDistribution s_binomial) {
            n = s_binomial.n;
            p = s_binomial.p;
        }
        
        public override void Copy(out object s_object) {
            s_object = new BinomialDistribution(this);
        }
        
        public override void Copy(out IntegerDistribution s_object) {
            s_object = new BinomialDistribution(this);
        }
        
        public virtual void Copy(out BinomialDistribution s_object) {
            s_object = new BinomialDistribution(this);
        }
        
        /// <summary>
        /// A new BernoulliDistribution is created on every call, and n of its draws are added, so
        /// the cost grows linearly with n. For example, n = 3 with draws 1, 0, 1 returns 2. When n
        /// is zero or negative the loop never runs and 0 is returned.
        /// </summary>
        public override int GenerateInteger() {
            int index, retval = 0;
            BernoulliDistribution bdistr;
            
            bdistr = new BernoulliDistribution(p);

            retval = 0;
            for(index = 0; index < n; index++) retval += bdistr.GenerateInteger();

            return retval;
        }
        
        public override void Print() {
            Misc.LogOutput("BinomialDistribution:\r\n");            
            Misc.LogOutput(String.Format("n = {0}, p = {1}\r\n", n, p));
        }
    }
}
