using System;
using System.Linq;

namespace MyGame
{
	#region Compartment

	/// <summary>
	/// Represents a cuby-part. 
	/// 
	/// In Pyraminx a "wing" is made up of a vertex piece, a center piece and three edge pieces. In this game only the 3 wing compartments are saved, and the rest is just calculated from those.
	/// In pyraminx crystal all cubies and disposed of an only compartment objects are saved. 
	///
	/// Central and vertex pieces will have 'fixed' meaning they can only be rotated as a part of the wing. Edge pieces will be free.
	/// 
	/// Works as an anchor/template for cuby. 
	/// </summary>
	class Compartment : CopyPrintInterface
	{
		#region Properties
		/// <summary>
		/// The current index. It changes as the piece moves, and Reset copies MCIndexStart back
		/// into it.
		/// </summary>
		private int mcindex;
		public int MCIndex { get { return this.mcindex; } set { this.mcindex = value; } }

		/// <summary>
		/// The index at creation. Reset returns MCIndex to this value.
		/// </summary>
		private int mcindexStart;
		/// <summary>
		/// Index in CubyList
		/// </summary>
		public int MCIndexStart { get { return this.mcindexStart; } set { this.mcindexStart = value; } }


		private int layerCount;
		/// <summary>
		/// Number of layers.
		/// </summary>
		public int LayerCount { get { return this.layerCount; } set { this.layerCount = value; } }

		/// <summary>
		/// Holds one flag per layer, with length equal to LayerCount when built from layers.
		/// </summary>
		private MyArray<bool> isInLayer;
		/// <summary>
		/// Can be cut 
		/// </summary>
		public MyArray<bool> IsInLayer { get { return this.isInLayer; } set { this.isInLayer = value; } }

		#endregion

		#region Constructor

		public Compartment()
		{
		}

		/// <summary>
		/// Sets IsInLayer[i] true only if the cuby lies on the positive side of each cut plane that
		/// bounds slice i. The first slice has no CutPlane1 bound and the last slice has no
		/// CutPlane2 bound. For example, with SliceMax = 3, index 0 tests only plane 2, index 1
		/// tests both planes, and index 2 tests only plane 1. With SliceMax = 1, neither plane is
		/// tested, so the flag is always true.
		/// </summary>
		public Compartment(int mccompartmentindex, MagicCuby mcuby, MyArray<Layer> layer, double precision)
		{
			this.MCIndex = mccompartmentindex;
			// Both indices start equal, so Reset right after construction changes nothing.
			this.MCIndexStart = mccompartmentindex;
			this.LayerCount = layer.Length;
			this.IsInLayer = new MyArray<bool>(layer.Length);
			for (int i = 0; i < layer.Length; i++)
			{
				// Verify that cuby is inside outer planes

				bool inside = true;
				if (layer[i].SliceIndex > 0)
				{
					if (!mcuby.IsEntirelyOnPositiveSideOfPlane(layer[i].CutPlane1, precision)) inside = false;
				}
				if (layer[i].SliceIndex < layer[i].SliceMax - 1)
				{
					if (!mcuby.IsEntirelyOnPositiveSideOfPlane(layer[i].CutPlane2, precision)) inside = false;
				}
				this.IsInLayer[i] = inside;
			}
		}

		public Compartment(Compartment s_compartment) 
		{
			this.MCIndex = s_compartment.MCIndex;
			this.MCIndexStart = s_compartment.MCIndexStart;
			this.LayerCount = s_compartment.LayerCount;
			MyArray<bool> tmp;
			// IsInLayer gets its own copy through Copy, not the source's reference.
			s_compartment.IsInLayer.Copy(out tmp);
			this.IsInLayer = tmp;
		}
		#endregion

		public virtual void Copy(out object copy)
		{
			copy = new Compartment(this);
		}

		public virtual void Copy(out Compartment copy)
		{
			copy = new Compartment(this);
		}

		public void Reset()
		{
			// Only MCIndex is restored. IsInLayer and LayerCount stay as they are.
			this.MCIndex = this.MCIndexStart;
		}

		#region Load and Save compartments

		/// <summary>
		/// Writes the Compartment to binary stream.
		/// </summary>
		public void Save(System.IO.BinaryWriter writer)
		{
			// The field order written here must match the order Load reads: MCIndex, MCIndexStart,
			// LayerCount, the array length, then one bool per element.
			writer.Write(this.MCIndex);
			writer.Write(this.MCIndexStart);
			writer.Write(this.LayerCount);
			// The array length is written separately from LayerCount, so Load rebuilds the array
			// from this count.
			writer.Write(this.IsInLayer.Length);
			for(int i=0; i<this.IsInLayer.Length; i++)
				writer.Write(this.IsInLayer[i]);
			
		}

		/// <summary>
		/// Loads the Compartment from binary stream.
		/// </summary>
		public void Load(System.IO.BinaryReader reader)
		{
			this.MCIndex = reader.ReadInt32();
			this.MCIndexStart = reader.ReadInt32();
			this.LayerCount = reader.ReadInt32();
			// The array is sized from the stored length, not from LayerCount. A stream that is too
			// short throws EndOfStreamException from the reader.
			int lengthIsInLayer = reader.ReadInt32();
			this.IsInLayer = new MyArray<Boolean>(lengthIsInLayer);
			for (int i = 0; i < this.IsInLayer.Length; i++)
				this.IsInLayer[i] = reader.ReadBoolean();
		}

		#endregion

		#region PrintData

		/// <summary>
		/// Log outputs the variables in the class
		/// </summary>
		public void Print()
		{
			Misc.LogOutput(String.Format("Compartment: MCIndex = {0}, MCIndexStart = {1}, LayerCount = {2}\r\n", this.MCIndex, this.MCIndexStart, this.LayerCount));
			// The array's contents are logged after the summary line, by the array's own Print.
			this.IsInLayer.Print();
		}
		#endregion

	}
	#endregion
}
