/*
 * Mutable four-component double vector with copying, exact value equality, uniform scaling and
 * logging. The default constructor gives (0,0,0,1), the homogeneous form of the origin point.
 */
using System;

namespace MyGame
{
	class Vector4D : CopyPrintInterface
	{
		private double x_val,y_val,z_val,w_val;
		
		/// <summary>
		/// x, y, z and w are plain read/write components with no validation.
		/// </summary>
		public double x { get { return x_val; } set { x_val = value; } }
		public double y { get { return y_val; } set { y_val = value; } }
		public double z { get { return z_val; } set { z_val = value; } }
		public double w { get { return w_val; } set { w_val = value; } }
		/// <summary>
		/// Includes w in the sum, so the default vector has Length 1, and (3,4,0,0) has Length 5.
		/// </summary>
		public double Length { get { return System.Math.Sqrt(x*x + y*y + z*z + w*w); } }
		
		public Vector4D()
		{
			x = 0.0;
			y = 0.0;
			z = 0.0;
			w = 1.0;
		}
		
		public Vector4D(double xvalue,double yvalue,double zvalue, double wvalue) 
		{
			x = xvalue;
			y = yvalue;
			z = zvalue;
			w = wvalue;
		}
		
		public Vector4D(Vector4D src_vector) 
		{
			x = src_vector.x;
			y = src_vector.y;
			z = src_vector.z;
			w = src_vector.w;
		}
		
		public void Copy(out object copy)
		{
			copy = new Vector4D(this);
		}
		
		public void Copy(out Vector4D copy)
		{
			copy = new Vector4D(this);
		}
		
		/// <summary>
		/// Two Vector4D values are equal only when all four components match exactly. Any other
		/// argument, including null, goes to object.Equals, which compares references.
		/// </summary>
		public override bool Equals(object obj)
		{
			Vector4D vec;
			
			if(obj is Vector4D)
			{
				vec = (Vector4D)obj;
				
				if(x == vec.x && y == vec.y && z == vec.z && w == vec.w)
					return true;
				else
					return false;
			}
			else
				return base.Equals(obj);			
		}
		
		/// <summary>
		/// w is scaled as well. For example, the default point (0,0,0,1) multiplied by 2 becomes
		/// (0,0,0,2).
		/// </summary>
		public void Multiply(double factor)
		{
			x *= factor;
			y *= factor;
			z *= factor;
			w *= factor;
		}
		
		public void Print()
		{
			// Writes all four components on one line.
			Misc.LogOutput(String.Format("Vector3d: ({0}; {1}; {2}; {3})\r\n",x,y,z,w));
		}
	}

}
