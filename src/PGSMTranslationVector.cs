/*
 * Pairs a translation vector with an optional distance distribution, where null means no modifier.
 * Copying duplicates the distribution through its own Copy method. VTranslation, however, is
 * assigned directly rather than through the Vector3D copy constructor.
 */
namespace MyGame {
    class PGSMTranslationVector : CopyPrintInterface {
        private Vector3D vtranslation;
        private DoubleDistribution distancemodifier;
        
        public Vector3D VTranslation {
            get {return vtranslation;}
            set {vtranslation = value;}
        }
        
        public DoubleDistribution DistanceModifier {
            get {return distancemodifier;}
            set {distancemodifier = value;}
        }
        
        /// <summary>
        /// By default the vector points along the x axis and there is no distance modifier. Print
        /// and the copy constructor both check DistanceModifier for null before using it.
        /// </summary>
        public PGSMTranslationVector() {
            VTranslation = new Vector3D(1,0,0);
            DistanceModifier = null;
        }
        
        /// <summary>
        /// Since DistanceModifier is copied through DoubleDistribution.Copy, the new object gets
        /// its own distribution of the same runtime type rather than a shared one.
        /// </summary>
        public PGSMTranslationVector(PGSMTranslationVector s_translation) {
            VTranslation = s_translation.VTranslation;
            if(s_translation.DistanceModifier != null) {
                DoubleDistribution dm;
            
                s_translation.DistanceModifier.Copy(out dm);
                DistanceModifier = dm;
            }
            else DistanceModifier = null;
        }
        
        public virtual void Copy(out object copy) {
            copy = new PGSMTranslationVector(this);
        }
        
        public virtual void Copy(out PGSMTranslationVector copy) {
            copy = new PGSMTranslationVector(this);
        }
        
        public virtual void Print() {
            Misc.LogOutput("PGSMTranslationVector:\r\n");
            VTranslation.Print();
            if(DistanceModifier != null) DistanceModifier.Print();
        }
    }
}
