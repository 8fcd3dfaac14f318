/*
 * Keeps a starting 4x4 transformation together with an optional ordered list of modifiers.
 * SourceTransformation passes the start matrix through the modifiers in list order, each one
 * receiving the previous result. IncreaseTime advances every modifier. The list stays null until
 * the first AddPGSourceModifier, and every reader treats null as meaning no modifiers.
 */
namespace MyGame {
    class PGSource : CopyPrintInterface {
        private Matrix4D mtrans_start;
        private MyList<PGSourceModifier> sourcemodifierlist;
        
        public Matrix4D MTransStart {
            get {return mtrans_start;}
            set {mtrans_start = value;}
        }
        
        public MyList<PGSourceModifier> SourceModifierList {
            get {return sourcemodifierlist;}
            set {sourcemodifierlist = value;}
        }
        
        /// <summary>
        /// Each modifier receives a fresh copy of the previous output as input and writes its
        /// result into retval. With modifiers A then B the result is B(A(start)). With a null or
        /// empty list the result is a copy of MTransStart.
        /// </summary>
        public Matrix4D SourceTransformation {
            get {
                int index;
                Matrix4D retval, temp;
                
                retval = new Matrix4D(MTransStart);
                temp = new Matrix4D(retval);
                
                if(SourceModifierList != null) {
                    for(index = 0; index < SourceModifierList.Count; index++) {
                        SourceModifierList[index].GetModifiedTransformation(out retval, temp);
                        temp = new Matrix4D(retval);
                    }
                }
                
                return retval;
            }
        }
        
        public PGSource() {
            MTransStart = Matrix4D.GetIdentity();
            SourceModifierList = null;            
        }
        
        /// <summary>
        /// The start matrix is copied, but the modifier list is stored as given. Later changes the
        /// caller makes to that list therefore show up here.
        /// </summary>
        public PGSource(Matrix4D s_mtrans_start, MyList<PGSourceModifier> s_sourcemodifierlist) {
            MTransStart = new Matrix4D(s_mtrans_start);
            SourceModifierList = s_sourcemodifierlist;
        }

        /// <summary>
        /// The modifier list is copied through MyList.Copy, but MTransStart is assigned directly
        /// here, unlike the other constructor, which goes through the Matrix4D copy constructor.
        /// </summary>
        public PGSource(PGSource s_source) {
            MTransStart = s_source.MTransStart;
            if(s_source.SourceModifierList != null) {
                MyList<PGSourceModifier> source_smlist;
            
                s_source.SourceModifierList.Copy(out source_smlist);
                SourceModifierList = source_smlist;
            }
            else SourceModifierList = null;
        }

        public virtual void Copy(out object copy) {
            copy = new PGSource(this);
        }
        
        public virtual void Copy(out PGSource copy) {
            copy = new PGSource(this);
        }

        /// <summary>
        /// Returns immediately when no list exists. Otherwise dt is forwarded to each modifier in
        /// list order.
        /// </summary>
        public void IncreaseTime(double dt) {
            int index;
            
            if(SourceModifierList == null) return;
            
            for(index = 0; index < SourceModifierList.Count; index++) SourceModifierList[index].IncreaseTime(dt);
        }
        
        /// <summary>
        /// The list is created on first use, and the method returns the value that MyList.Add
        /// returns.
        /// </summary>
        public int AddPGSourceModifier(PGSourceModifier s_modifier) {
            if(SourceModifierList == null) SourceModifierList = new MyList<PGSourceModifier>();

            return SourceModifierList.Add(s_modifier);
        }
        
        public virtual void Print() {
            Misc.LogOutput("PGSource:\r\n");
            MTransStart.Print();
            Misc.LogOutput("SourceModifierList:\r\n");
            if(SourceModifierList != null) SourceModifierList.Print();            
        }
    }
}
