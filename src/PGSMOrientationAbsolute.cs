/*
 * A source modifier that keeps the translation of an incoming transformation and replaces its
 * orientation with the next matrix from an orientation generator. AddOrientation creates the
 * generator on first use. Each copy gets its own generator through the generator's Copy.
 */
namespace MyGame
{
	class PGSMOrientationAbsolute : PGSourceModifier
	{
		private ItemGenerator<Matrix3D> orientationgen;

		public ItemGenerator<Matrix3D> OrientationGen { get { return orientationgen; } set { orientationgen = value; } }

		public PGSMOrientationAbsolute():base()
		{
			OrientationGen = null;
		}

		public PGSMOrientationAbsolute(ItemGenerator<Matrix3D> s_orientation):base()
		{
			OrientationGen = s_orientation;
		}
		
		/// <summary>
		/// The source must already have a generator, because its Copy is called without a null
		/// check.
		/// </summary>
		public PGSMOrientationAbsolute(PGSMOrientationAbsolute s_orientation):base()
		{
			ItemGenerator<Matrix3D> gen;
			s_orientation.OrientationGen.Copy(out gen);
			OrientationGen = gen;
		}
		
		public override void Copy(out object copy)
		{
			copy = new PGSMOrientationAbsolute(this);
		}
		
		public override void Copy(out PGSourceModifier copy)
		{
			copy = new PGSMOrientationAbsolute(this);
		}
		
		public virtual void Copy(out PGSMOrientationAbsolute copy)
		{
			copy = new PGSMOrientationAbsolute(this);
		}
		
		/// <summary>
		/// Hands back whatever AssistentAddItem returns for the added matrix.
		/// </summary>
		public int AddOrientation(Matrix3D s_orientation)
		{
			if(OrientationGen == null)
				OrientationGen = new ItemGenerator<Matrix3D>();
			
			return OrientationGen.AssistentAddItem(s_orientation);
		}
		
		/// <summary>
		/// Starting from a copy of currentmtrans keeps its translation. Only Orientation is then
		/// replaced, with a new Matrix3D built from the generator's NextItem.
		/// </summary>
		public override void GetModifiedTransformation(out Matrix4D newmtrans, Matrix4D currentmtrans)
		{			
			newmtrans = new Matrix4D(currentmtrans);
			newmtrans.Orientation = new Matrix3D(OrientationGen.NextItem);
		}
		
		public override void Print()
		{
			Misc.LogOutput("PGSMOrientationAbsolute:\r\n");
			base.Print();
			Misc.LogOutput("OrientationGen:\r\n");
			OrientationGen.Print();	
		}
		
	}

}
