/*
 * Abstract base that adds rotation settings to TInitializer: a rotation point, a
 * Cylinder.Direction, a count of additional pirouettes and a path rotation inclination setting.
 * The defaults are the origin, Closest, 0 and Average. The copy constructor carries these fields
 * over for derived types. The three Copy overloads here all set copy to null.
 */
using System;

namespace MyGame
{
	abstract class TAInitializer : TInitializer
	{
		private Vector3D point_rot;
		private Cylinder.Direction direction_rot;
		private int additionalpirouettes;
		private TranslationAxisPath.PathRotationInclinationSetting rotationinclination;
		
		public Vector3D PointRot { get { return point_rot; } set { point_rot = value; } }
		public Cylinder.Direction DirectionRot { get { return direction_rot; } set { direction_rot = value; } }
		public int AdditionalPirouettes { get { return additionalpirouettes; } set { additionalpirouettes = value; } }
		public TranslationAxisPath.PathRotationInclinationSetting RotationInclination { get { return rotationinclination; } set { rotationinclination = value; } }
		
		
		public TAInitializer()
		{
			PointRot = new Vector3D(0.0, 0.0, 0.0);
			DirectionRot = Cylinder.Direction.Closest;
			AdditionalPirouettes = 0;
			RotationInclination = TranslationAxisPath.PathRotationInclinationSetting.Average;
		}
		
		public TAInitializer(TAInitializer s_initializer): base(s_initializer)
		{
			// A new Vector3D is built from the source's point, so the two initializers never hold
			// the same point object.
			PointRot = new Vector3D(s_initializer.PointRot);
			DirectionRot = s_initializer.DirectionRot;
			AdditionalPirouettes = s_initializer.AdditionalPirouettes;
			RotationInclination = s_initializer.RotationInclination;
		}
		
		/// <summary>
		/// Produces null. Real copies come only from a derived type that overrides these overloads.
		/// </summary>
		public override void Copy(out object copy)
		{
			copy = null;
		}
		
		public override void Copy(out TInitializer copy)
		{
			copy = null;
		}
		
		public virtual void Copy(out TAInitializer copy)
		{
			copy = null;
		}
		
		/// <summary>
		/// Logs the header, then the TInitializer fields through base.Print, then the point and the
		/// three remaining settings.
		/// </summary>
		public override void Print()
		{
			Misc.LogOutput("TAInitializer:\r\n");
			
			base.Print();
			
			Misc.LogOutput("PointRot = ");
			PointRot.Print();
			
			Misc.LogOutput(String.Format("direction_rot = {0}, additionalpirouettes = {1}, rotationinclination = {2}\r\n", 
										 DirectionRot, 
										 AdditionalPirouettes, 
										 RotationInclination));
		}
		
	}

}
