/*
 * Defines modifiers that take a current 4x4 transformation and return a new one. The abstract base
 * does nothing by default: both Copy forms yield null, time updates are ignored and the out matrix
 * is null, so a subclass must override whatever is relied on. The relative translation modifier
 * takes a translation vector from its generator on each call, maps it through the current matrix,
 * can stretch it along its own direction, and combines the result with the current matrix.
 */
using System;

namespace MyGame
{
    abstract class PGSourceModifier : CopyPrintInterface
    {
        #region Constructors
        public PGSourceModifier() { }
        #endregion
        #region Methods
        public virtual void Copy(out object copy){ copy = null;}
        public virtual void Copy(out PGSourceModifier copy){ copy = null;}
        public virtual void IncreaseTime(double dt){ }
        public virtual void GetModifiedTransformation(out Matrix4D newmtrans, Matrix4D currentmtrans) { newmtrans = null; }
        public virtual void Print() { Misc.LogOutput("PGSourceModifier:\r\n");  }
        #endregion
    }

    class PGSMTranslationRelative : PGSourceModifier
    {
        #region Properties
        /// <summary>
        /// Null until a constructor sets it or the first AddPGSMTranslationVector call creates it,
        /// and it must be non-null before GetModifiedTransformation or the copy constructor is
        /// used.
        /// </summary>
        public ItemGenerator<PGSMTranslationVector> TranslationVectorGen;
        #endregion
        #region Constructors
        public PGSMTranslationRelative()
        {
            TranslationVectorGen = null;
        }
        public PGSMTranslationRelative(ItemGenerator<PGSMTranslationVector> s_translationvector)
        {
            TranslationVectorGen = s_translationvector;
        }
        public PGSMTranslationRelative(PGSMTranslationRelative s_translation)
        {
            ItemGenerator<PGSMTranslationVector> l_translationvectorgen;
            s_translation.TranslationVectorGen.Copy(out l_translationvectorgen);
            TranslationVectorGen = l_translationvectorgen;
        }
        #endregion
        #region Methods
        public override void Copy(out object copy) { copy = new PGSMTranslationRelative(this); }
        public override void Copy(out PGSourceModifier copy) { copy = new PGSMTranslationRelative(this); }
        public virtual void Copy(out PGSMTranslationRelative copy) { copy = new PGSMTranslationRelative(this); }
        public int AddPGSMTranslationVector(PGSMTranslationVector s_translationvector)
        {
            if (TranslationVectorGen == null) TranslationVectorGen = new ItemGenerator<PGSMTranslationVector>();
            return TranslationVectorGen.AssistentAddItem(s_translationvector);
        }
        public override void GetModifiedTransformation(out Matrix4D newmtrans, Matrix4D currentmtrans)
        {
             Vector3D l_translationvector, l_distance, l_sumvector;
             Matrix4D l_translationmatrix;
             PGSMTranslationVector l_translationstreamvertex;

            l_translationstreamvertex = TranslationVectorGen.NextItem;
            l_translationvector = new Vector3D(l_translationstreamvertex.VTranslation);
            // With w = 0 the current matrix's translation part is not applied, so only its axes
            // act on the vector; under a matrix that only translates, (1, 0, 0) stays (1, 0, 0).
            l_translationvector.TransformWZero(currentmtrans);
            if (l_translationstreamvertex.DistanceModifier != null)
            {
                l_distance = new Vector3D(l_translationvector);
                l_distance.Normalize();
                // The extra vector has the unit direction of the transformed vector and the drawn
                // length: a transformed (2, 0, 0) with a drawn 3 gives (3, 0, 0) and a sum of (5,
                // 0, 0). A zero vector fails to normalize, stays zero and leaves the sum
                // unchanged.
                l_distance.Multiply(l_translationstreamvertex.DistanceModifier.GenerateDouble());
                l_sumvector = MyMath.Add(l_translationvector, l_distance);
            }
            else l_sumvector = l_translationvector;
            l_translationmatrix = Matrix4D.GetTranslation(l_sumvector);
                        
            // The translation matrix is the left factor of the product, so it is applied after the
            // current transformation, not before it.
            newmtrans = MyMath.MultiplyMM(l_translationmatrix, currentmtrans);
        }
        public override void Print()
        {
            Misc.LogOutput("PGSMTranslationRelative:\r\n");
            Misc.LogOutput("TranslationVectorGen:\r\n");
            if (TranslationVectorGen != null) TranslationVectorGen.Print();
        }
        #endregion
    }
}
