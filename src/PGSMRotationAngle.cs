/*
 * Holds a rotation angle, a 3D rotation axis that defaults to the x axis, and an optional
 * DoubleDistribution that may be null. The copy constructor builds a new axis from the source's
 * axis and copies the modifier through the modifier's own Copy method. A null modifier stays null
 * in the copy, and Print skips it.
 */
using System;

namespace MyGame
{
    class PGSMRotationAngle : CopyPrintInterface
    {
        // relevant parameters

        public double Angle
        {
            get;
            set;
        }

        public Vector3D RotationAxis // == dir
        {
            get;
            set;
        }

        public DoubleDistribution AngleModifier
        {
            get;
            set;
        }

        // constructors

        public PGSMRotationAngle()
        {
            Angle = 0.0;
            RotationAxis = new Vector3D(1.0, 0.0, 0.0);
            AngleModifier = null;
        }
        public PGSMRotationAngle(PGSMRotationAngle s_rotation)
        {
            Angle = s_rotation.Angle;
            RotationAxis = new Vector3D(s_rotation.RotationAxis);
            // Null is checked first because Copy is called on the modifier itself, and a missing
            // modifier has nothing to call it on.
            if (s_rotation.AngleModifier != null)
            {
                DoubleDistribution angleModifier;
                s_rotation.AngleModifier.Copy(out angleModifier);
                AngleModifier = angleModifier;
            }
            else AngleModifier = null;
        }

        // public functions

        public virtual void Copy(out object copy)
        {
            copy = new PGSMRotationAngle(this);
        }

        public virtual void Copy(out PGSMRotationAngle copy)
        {
            copy = new PGSMRotationAngle(this);
        }

        public virtual void Print()
        {
            Misc.LogOutput(String.Format("PGSMRotationAngle: Angle = {0}\r\n", Angle));
            RotationAxis.Print();
            if (AngleModifier != null) AngleModifier.Print();
        }
    }
}
