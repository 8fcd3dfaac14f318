/*
 * Sets the translation of a transformation matrix to a location taken from a generator, and keeps
 * the matrix's other entries. Locations are added one at a time through AddLocation, which creates
 * the generator on the first add. Every Copy overload goes through the copy constructor, so each
 * copy holds the result of LocationGen.Copy.
 */
namespace MyGame
{
    class PGSMLocationAbsolute : PGSourceModifier
    {
        private ItemGenerator<Vector3D> m_locationgen;

        public ItemGenerator<Vector3D> LocationGen { get { return m_locationgen; } set { m_locationgen = value; } }


        public PGSMLocationAbsolute()
        {
            this.LocationGen = null;
        }

        public PGSMLocationAbsolute( ItemGenerator<Vector3D> s_location )
        {
            this.LocationGen = s_location;
        }

        /// <summary>
        /// The source's LocationGen must be non-null, since its Copy is called on it directly.
        /// </summary>
        public PGSMLocationAbsolute( PGSMLocationAbsolute s_locationabsolute )
        {
            ItemGenerator<Vector3D> tmpig;
            s_locationabsolute.LocationGen.Copy(out tmpig);
            this.LocationGen = tmpig;
        }

        public override void Copy(out object copy)
        {
            copy = new PGSMLocationAbsolute(this);
        }

        public override void Copy(out PGSourceModifier copy)
        {
            copy = new PGSMLocationAbsolute(this);
        }

        public virtual void Copy(out PGSMLocationAbsolute copy)
        {
            copy = new PGSMLocationAbsolute(this);
        }

        public int AddLocation(Vector3D s_location)
        {
            // The generator is created only when needed, so a modifier built with the default
            // constructor can still receive locations.
            if (this.LocationGen == null)
                this.LocationGen = new ItemGenerator<Vector3D>();

            return this.LocationGen.AssistentAddItem(s_location);
        }

        public override void GetModifiedTransformation(out Matrix4D newmtrans, Matrix4D currentmtrans)
        {
            // The location is absolute: it replaces the current translation rather than adding to
            // it, and the other entries come from the copy of currentmtrans.
            Vector3D tmpv = new Vector3D(this.LocationGen.NextItem);
            newmtrans = new Matrix4D(currentmtrans);
            newmtrans.Translation = tmpv;
        }

        public override void Print()
        {
            Misc.LogOutput("PGSourceModifier:\r\n");
            base.Print();
            Misc.LogOutput("LocatonGen:\r\n");
            this.LocationGen.Print();
        }
    }
}
