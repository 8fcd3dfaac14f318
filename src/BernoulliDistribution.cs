/*
 * Draws 0 or 1 at random, with 1 coming up with probability p, and can copy and log that setting.
 * GenerateInteger reads the shared Misc.random generator, so its draws interleave with those of
 * any other user of that generator.
 */
using System;

namespace MyGame
{
    class BernoulliDistribution : IntegerDistribution
    {
        public double p { get; set; } // p == probability for 1

        public BernoulliDistribution()
        {
            p = 0.5;
        }

        public BernoulliDistribution(double s_p)
        {
            p = s_p;
        }

        public BernoulliDistribution(BernoulliDistribution s_bernoullidistribution)
        {
            p = s_bernoullidistribution.p;
        }

        public override void Copy(out object copy)
        {
            copy = new BernoulliDistribution(this);
        }
        public override void Copy(out IntegerDistribution copy)
        {
            copy = new BernoulliDistribution(this);
        }
        public virtual void Copy(out BernoulliDistribution copy)
        {
            copy = new BernoulliDistribution(this);
        }

        public override int GenerateInteger()
        {
            // NextDouble lies in [0, 1), so with p = 0.3 any z below 0.3 gives 1. A p at or below
            // 0 never gives 1, and a p at or above 1 always does.
            double z = Misc.random.NextDouble();
            
            if (z < p)
                return 1;
            else
                return 0;
        }

        public override void Print()
        {
            Misc.LogOutput("BernoulliDistribution:\r\n");
            Misc.LogOutput(String.Format("p = {0}\r\n", p));
        }
    }
}
