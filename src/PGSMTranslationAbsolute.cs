/*
 * A source modifier that moves an incoming transformation by a vector drawn from a generator of
 * translation vectors. The vector can first be lengthened or shortened along its own direction by
 * a value from its DistanceModifier. AddPGSMTranslationVector creates the generator on first use.
 * Copies duplicate the generator through its Copy, so the source must already have one.
 */
using System;

namespace MyGame
{
	class PGSMTranslationAbsolute : PGSourceModifier
	{
		private ItemGenerator<PGSMTranslationVector> translationvectorgen;

		public ItemGenerator<PGSMTranslationVector> TranslationVectorGen { get { return translationvectorgen; } set { translationvectorgen = value; } }

		public PGSMTranslationAbsolute():base()
		{
			TranslationVectorGen = null;
		}

		public PGSMTranslationAbsolute(ItemGenerator<PGSMTranslationVector> s_translationvector):base()
		{
			TranslationVectorGen = s_translationvector;
		}
		
		public PGSMTranslationAbsolute(PGSMTranslationAbsolute s_translation):base()
		{
			ItemGenerator<PGSMTranslationVector> gen;
			s_translation.TranslationVectorGen.Copy(out gen);
			TranslationVectorGen = gen;
		}
		
		public override void Copy(out object copy)
		{
			copy = new PGSMTranslationAbsolute(this);
		}
		
		public override void Copy(out PGSourceModifier copy)
		{
			copy = new PGSMTranslationAbsolute(this);
		}
		
		public virtual void Copy(out PGSMTranslationAbsolute copy)
		{
			copy = new PGSMTranslationAbsolute(this);
		}
		
		/// <summary>
		/// Hands back whatever AssistentAddItem returns for the added vector.
		/// </summary>
		public int AddPGSMTranslationVector(PGSMTranslationVector s_translationvector)
		{
			if(TranslationVectorGen == null)
				TranslationVectorGen = new ItemGenerator<PGSMTranslationVector>();
			
			return TranslationVectorGen.AssistentAddItem(s_translationvector);
		}
		
		public override void GetModifiedTransformation(out Matrix4D newmtrans, Matrix4D currentmtrans)
		{
			Vector3D vtranslation;
			Vector3D distancemodifier;
			Matrix4D translationmatrix;
			
			PGSMTranslationVector translationvector = TranslationVectorGen.NextItem;
			
			// With a distance modifier, the generated value is added along the vector's direction.
			// For example, VTranslation (3,0,4) has length 5 and normalizes to (0.6,0,0.8). A
			// generated 2 scales that to (1.2,0,1.6), which gives (4.2,0,5.6), length 7. A
			// negative value shortens the vector instead.
			if(translationvector.DistanceModifier != null)
			{
				// The normalizing is done on a new Vector3D, so the stored VTranslation itself is
				// not scaled.
				distancemodifier = new Vector3D(translationvector.VTranslation);
				distancemodifier.Normalize();
				distancemodifier.Multiply(translationvector.DistanceModifier.GenerateDouble());
				vtranslation = MyMath.Add(translationvector.VTranslation,distancemodifier);
			}
			else
				vtranslation = translationvector.VTranslation;
			
			translationmatrix = Matrix4D.GetTranslation(vtranslation);
			
			// The translation matrix is the first operand of MultiplyMM and the incoming
			// transformation is the second.
			newmtrans = MyMath.MultiplyMM(translationmatrix,currentmtrans);
		}
		
		public override void Print()
		{
			Misc.LogOutput("PGSMTranslationAbsolute:\r\n");
			Misc.LogOutput("TranslationVectorGen:\r\n");
			TranslationVectorGen.Print();	
		}
		
	}

}
