using System;
using Microsoft.Xna.Framework;
#if iOS
#else
#endif
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace MyGame {
    class PathAnimationChain : CopyPrintInterface {
        double time; // current time of the pathanimationchain is set by setting this member; It is time in this list of pathanimation; It is NOT the time in the pathanimation of the current index, which is currentpaindex[i], instead the times of the pathanimations with current indices is changed accordingly
        MyList<int> currentpaindex; // index per slot to determine which PathAnimationInfo in the list of each slot to get current pathanimation; If relevant criterium analyzer determines that next pathanimation structure is to be taken, then next entry in the list is taken, after pathanimation is switched appropriately to handle smooth transition
        MyList<int> nextpaindex; // index per slot to determine which PathAnimationInfo in the list of each slot to get next pathanimation, if necessary
        MyList<ItemGenerator<PathAnimationInfo>> painfogeneratorlist; // list of item generators per slot

        public double Time {
            get { return time; }
            set {
                time = value;
                int i; // slot index
                for (i = 0; i < SlotCount; i++) {
                    // before calculating and setting the matrices, we must again set all current pathanimations, because we might switch some pathanimations, therefore all pathanimations but only the current ones must have the correct time set
                    GetPathAnimationInfo(i, currentpaindex[i]).SetTimePathAnimation(time);
                }


                for (i = 0; i < SlotCount; i++) {
                    int cindex = currentpaindex[i]; // current pathanimationinfo index for slot i
                    int nindex = nextpaindex[i]; // the next one
                    PathAnimationInfo cpai = GetPathAnimationInfo(i, cindex); // current pathanimationinfo
                    PathAnimationInfo npai = GetPathAnimationInfo(i, nindex);
                    PathAnimation curpa = GetPathAnimationInfo(i, cindex).pathAnimation;
                    PathAnimation nextpa = GetPathAnimationInfo(i, nindex).pathAnimation;
                    double tpa = 0.0; // additional offset time for pathanimation that lasts as long as transition criterium is true; can only become nonzero if there is a transition
                    // step 1: determine tpa, e.g. the time to set for the pathanimation, IF transition criterium is true
                    switch (cpai.transitionCriterium) {
                        case PathAnimationInfo.TransitionCriterium.None:
                            continue; // continue with next PathAnimationInfo, since no transition shall happen
                        case PathAnimationInfo.TransitionCriterium.PACTime: {
                                if (time > cpai.TransitionValue) { // is fullfilled, so PATime shall be set to transition value
                                    tpa = cpai.TransitionValue;
                                } else continue; // continue with next PathAnimationInfo, since no transition shall happen

                                // setting new time offset value
                                npai.TransitionPACTimeOffset = -tpa;
                                break;

                            }
                        case PathAnimationInfo.TransitionCriterium.PATime: {
                                if (curpa.Time > cpai.TransitionValue) { // is fullfilled, so PATime shall be set to transition value
                                    double patimeoff = cpai.PATimeOffset;
                                    double pacorrection = cpai.PACTimeOffset + cpai.TransitionPACTimeOffset;
                                    double timefac = cpai.TimeFactor;

                                    tpa = ((curpa.Time - patimeoff) / timefac) - pacorrection; // this calculation is based on time = ((pathanimation.time - PATimeOffset) / TimeFactor) - PACTimeOffset; where time is the argument of setTimePathAnimation that represents the value of TIME in pathanimation.SetTime() and not PATIME!
                                } else continue; // continue with next PathAnimationInfo, since no transition shall happen

                                // setting new time offset value
                                npai.TransitionPACTimeOffset = -tpa;

                                break;

                            }
                        case PathAnimationInfo.TransitionCriterium.PADistance: {
                                // distance is calculated by integrating speed function
                                // we first query all x values from the speedfunction that are smaller or equal to x, then we integrate
                                // in order for this to work, speed function must be polygon 2d, must contain at least two vertices and must have positive values only
                                if (curpa.SpeedFunction.GetY(curpa.Time) > cpai.TransitionValue) { // is fullfilled, so PADistance with value PATime shall be set to transition value
                                    Vector2D x = new Vector2D(curpa.Time, curpa.SpeedFunction.GetY(curpa.Time));
                                    Vector2D l1 = new Vector2D(0.0, cpai.TransitionValue);
                                    Vector2D l2 = new Vector2D(1.0, cpai.TransitionValue);
                                    Vector2D intersectionresult;
                                    MyMath.IntersectionPolygonL(curpa.SpeedFunction, new Line2D(l1, l2), x, out intersectionresult);
                                    double patimeres = intersectionresult.x;

                                    // patime calculation; all variables are appropiately set at this point
                                    double patimeoff = cpai.PATimeOffset;
                                    double pacorrection = cpai.PACTimeOffset + cpai.TransitionPACTimeOffset;
                                    double timefac = cpai.TimeFactor;

                                    tpa = ((patimeres - patimeoff) / timefac) - pacorrection; // this calculation is based on time = ((pathanimation.time - PATimeOffset) / TimeFactor) - PACTimeOffset; where time is the argument of setTimePathAnimation that represents the value of TIME in pathanimation.SetTime() and not PATIME!
                                } else continue; // continue with next PathAnimationInfo, since no transition shall happen

                                // setting new time offset value
                                npai.TransitionPACTimeOffset = -tpa;

                                break;
                            }
                        default:
                            break;

                    }
                    // step 2: determine if and what "corrections" must be used to achieve smooth transition; old current matrix is used to be transformed appropriately
                    // important: the old and new pathanimationinfo's matrices' time must be set to the same value, otherwise transition will not be smooth; remember how matrix is determined for pathanimation, especially how time value is set for PathAnimation matrix generation!
                    // SetTimePathAnimation() is NEVER to be invoked with argument patime!, because is always based on pathanimation time, but the termins here are private to this function: actual PathAnimationInfo Time and time, namely patime = PATimeOffset + ((time + PACTimeOffset + TransitionPACTimeOffset) * TimeFactor)

                    // we first set the maximum correction and cancel things out potentially afterward
                    GetPathAnimationInfo(i, nindex).TransitionMPathOrientation = M4DMult.GetIdentity(M4DMult.MultBehaviour.Normal);
                    GetPathAnimationInfo(i, nindex).TransitionMTranslation = M4DMult.GetIdentity(M4DMult.MultBehaviour.TranslationOnly);
                    GetPathAnimationInfo(i, nindex).TransitionMOrientation = M4DMult.GetIdentity(M4DMult.MultBehaviour.TranslationOnly);
                    // now we start the corrections

                    // 1 stands for correcting orientationpath
                    if ((cpai.transitionBehaviour & (0x01 << 0)) == 0x01) {
                        // calculate matrix old
                        GetPathAnimationInfo(i, cindex).SetTimePathAnimation(tpa);

                        Vector3D otranslation = GetPathAnimationInfo(i, cindex).ResultingPATransformationMatrix.Translation;
                        Vector3D oxaxis = GetPathAnimationInfo(i, cindex).ResultingPATransformationMatrix.XDir;
                        Vector3D oyaxis = GetPathAnimationInfo(i, cindex).ResultingPATransformationMatrix.YDir;

                        // calculate matrix new
                        GetPathAnimationInfo(i, nindex).SetTimePathAnimation(tpa);

                        Vector3D nxaxis = GetPathAnimationInfo(i, nindex).ResultingPATransformationMatrix.XDir;
                        Vector3D nyaxis = GetPathAnimationInfo(i, nindex).ResultingPATransformationMatrix.YDir;
                        Matrix4D rotatetopreviousmatrix = Matrix4D.GetIdentity();
                        // calculate rotationmatrix so that elements of new matrix are rotated as good as possible to previous matrix
                        rotatetopreviousmatrix = MyMath.MultiplyMM(Matrix4D.GetAimedRotationMatrix(nyaxis, nxaxis, oyaxis, oxaxis), rotatetopreviousmatrix);

                        GetPathAnimationInfo(i, nindex).TransitionMPathOrientation = new M4DMult(rotatetopreviousmatrix, M4DMult.MultBehaviour.Normal);
                    }
                    // 2 stands for correcting translation path
                    if ((cpai.transitionBehaviour & (0x01 << 1)) == (0x01 << 1)) {
                        // calculate matrix old
                        GetPathAnimationInfo(i, cindex).SetTimePathAnimation(tpa);

                        Vector3D otranslation = GetPathAnimationInfo(i, cindex).ResultingPATransformationMatrix.Translation;
                        // calculate matrix new
                        GetPathAnimationInfo(i, nindex).SetTimePathAnimation(tpa);

                        Vector3D ntranslation = GetPathAnimationInfo(i, nindex).ResultingPATransformationMatrix.Translation;

                        GetPathAnimationInfo(i, nindex).TransitionMTranslation = M4DMult.GetTranslation(MyMath.Subtract(otranslation, ntranslation), M4DMult.MultBehaviour.TranslationOnly);
                    }
                    // 4 stands for correcting orientaton path
                    if ((cpai.transitionBehaviour & (0x01 << 2)) == (0x01 << 2)) {
                        // calculate matrix old
                        GetPathAnimationInfo(i, cindex).SetTimePathAnimation(tpa);

                        Matrix3D noorchanged = GetPathAnimationInfo(i, cindex).ResultingPATransformationMatrix.Orientation;
                        // calculate matrix new
                        GetPathAnimationInfo(i, nindex).SetTimePathAnimation(tpa);

                        Matrix3D noorcurrent = GetPathAnimationInfo(i, nindex).ResultingPATransformationMatrix.Orientation;
                        Matrix4D rotatetopreviousmatrix = Matrix4D.GetIdentity();
                        rotatetopreviousmatrix.Orientation = MyMath.MultiplyMM(noorcurrent.Inverse, noorchanged);

                        GetPathAnimationInfo(i, nindex).TransitionMOrientation = new M4DMult(rotatetopreviousmatrix, M4DMult.MultBehaviour.OrientationOnly);
                    }
                    GetPathAnimationInfo(i, nindex).SetTimePathAnimation(time); // fix all time values after calculations
                    currentpaindex[i] = nindex; // currentpaindex is set NOW, because until here current time of cpathanimation would yield wrong results
                    PathAnimationInfo temppa = PAInfoGeneratorList[i].NextItem; // set next index in correct slot

                    nextpaindex[i] = PAInfoGeneratorList[i].CurrentIndex;
                }
            }
        }

        public MyList<ItemGenerator<PathAnimationInfo>> PAInfoGeneratorList {
            get { return painfogeneratorlist; }
            set { painfogeneratorlist = value; }
        }
        public int SlotCount {
            get { return PAInfoGeneratorList == null ? 0 : PAInfoGeneratorList.Count; }
        }

        public Matrix4D TransformationMatrix {
            get {
                int i;
                // multiply all together
                M4DMult res = M4DMult.GetIdentity();
                for (i = 0; i < SlotCount; i++) {
                    res = MyMath.MultiplyMM(GetPathAnimationInfo(i, currentpaindex[i]).ResultingPATransformationMatrix, res);
                }
                return res;
            }
        }

        // constructors
        public PathAnimationChain() {
            time = 0.0;
            currentpaindex = null;
            nextpaindex = null;
            PAInfoGeneratorList = null;
        }

        public PathAnimationChain(double s_time, MyList<ItemGenerator<PathAnimationInfo>> s_pathanimationinfo) {
            time = s_time;
            if (s_pathanimationinfo != null) {
                // all things are not copies but often result from heavy calculations and should not be recalculated without use; assignment is therefore for speedup
                PAInfoGeneratorList = s_pathanimationinfo;
                int i;

                // set currentpaindex
                currentpaindex = new MyList<int>(PAInfoGeneratorList.Count);
                for (i = 0; i < PAInfoGeneratorList.Count; i++) currentpaindex.Add(PAInfoGeneratorList[i].CurrentIndex);
                // setting right index for all next pas
                nextpaindex = new MyList<int>(PAInfoGeneratorList.Count);
                for (i = 0; i < PAInfoGeneratorList.Count; i++) {
                    PathAnimationInfo dummy = PAInfoGeneratorList[i].NextItem; // automatically increments the slot index to the next item
                    nextpaindex.Add(PAInfoGeneratorList[i].CurrentIndex);

                }
            } else {
                PAInfoGeneratorList = null;
                currentpaindex = null;
                nextpaindex = null;
            }
        }

        // copy constructor
        public PathAnimationChain(PathAnimationChain s_pachain) {
            time = s_pachain.Time;
            if (s_pachain.PAInfoGeneratorList != null) {
                MyList<ItemGenerator<PathAnimationInfo>> generatorcopy;
                s_pachain.PAInfoGeneratorList.Copy(out generatorcopy);
                PAInfoGeneratorList = generatorcopy;
                s_pachain.currentpaindex.Copy(out currentpaindex);
                s_pachain.nextpaindex.Copy(out nextpaindex);
            } else {
                PAInfoGeneratorList = null;
                currentpaindex = null;
                nextpaindex = null;
            }
        }

        // public functions
        public virtual void Copy(out object copy) {
            copy = new PathAnimationChain(this);
        }
        public virtual void Copy(out PathAnimationChain copy) {
            copy = new PathAnimationChain(this);
        }
        public void IncreaseTime(double dt) {
            Time = time + dt; // ALL calculations are inside the use of this method (which is here: setting Time)!
        }
        /// <summary>
        /// Resets PAInfoGenerators (all Item Generators with PathAnimationInfo) to index 0, and the corresponding indices to PAInfoGenerator positions.
        /// </summary>
        public void ReinitialiseCurrentPAIndexAndNextPAIndex() {
            int i; // iteration
            // reinitialise indeces first
            for (i = 0; i < SlotCount; i++) {
                PAInfoGeneratorList[i].Reset();
            }
            currentpaindex = new MyList<int>(PAInfoGeneratorList.Count);
            for (i = 0; i < PAInfoGeneratorList.Count; i++) currentpaindex.Add(PAInfoGeneratorList[i].CurrentIndex);
            // setting right index for all next pas
            nextpaindex = new MyList<int>(PAInfoGeneratorList.Count);
            for (i = 0; i < PAInfoGeneratorList.Count; i++) {
                PathAnimationInfo dummy = PAInfoGeneratorList[i].NextItem; // automatically increments the slot index to the next item
                nextpaindex.Add(PAInfoGeneratorList[i].CurrentIndex);

            }
        }
        /// <summary>
        /// This method adds the pathanimationinfo at the given slot, if not possible, then new slots will be generated.
        /// </summary>
        /// <param name="slotindex">The slot index at which to insert the pathanimationinfo (using an itemgenerator positioned at the specified slot for list insertion)</param>
        /// <param name="painfo">PathAnimationInfo to insert</param>
        /// <returns>returns the resulting index in the slot for which it is inserted</returns>
        public int AddPathAnimationInfoToSlot(int slotindex, PathAnimationInfo painfo) {
            int retind;
            if (PAInfoGeneratorList == null) PAInfoGeneratorList = new MyList<ItemGenerator<PathAnimationInfo>>();
            while (PAInfoGeneratorList.Count <= slotindex) PAInfoGeneratorList.Add(new ItemGenerator<PathAnimationInfo>());
            retind = PAInfoGeneratorList[slotindex].AssistentAddItem(painfo);
            ReinitialiseCurrentPAIndexAndNextPAIndex();
            return retind;
        }

        public int GetCurrentPAIndex(int slotindex) {
            return currentpaindex[slotindex];
        }
        public int GetNextPAIndex(int slotindex) {
            return nextpaindex[slotindex];
        }

        public int GetNumberOfPathAnimationsAtSlot(int slotindex) {
            return PAInfoGeneratorList[slotindex].ItemCount;
        }

        // returns a reference to the pathanimation info at the given slot at the given index of pathanimations in slot
        public PathAnimationInfo GetPathAnimationInfo(int slotindex, int painfoindex) {
            return PAInfoGeneratorList[slotindex].ItemList[painfoindex];
        }
        // is not a copy, but a reference
        public ItemGenerator<PathAnimationInfo> GetSlot(int slotindex) {
            return PAInfoGeneratorList[slotindex];
        }
        public Matrix4D GetTransformationMatrixAtTime(double s_time) {
            int i;
            // before calculating and setting the matrices, we must again set all current pathanimations, because we might switch some pathanimations, therefore all pathanimations but only the current ones must have the correct time set
            double tempt = time;
            for (i = 0; i < SlotCount; i++) {
                GetPathAnimationInfo(i, currentpaindex[i]).SetTimePathAnimation(s_time);
            }
            // multiply all together
            Matrix4D res = TransformationMatrix;
            for (i = 0; i < SlotCount; i++) {
                GetPathAnimationInfo(i, currentpaindex[i]).SetTimePathAnimation(tempt); // write back old time, so that current time is not effected by this querying
            }
            return res;
        }
        public virtual void Print() {
            Misc.LogOutput("\r\nPathAnimationChain::Print():\r\n");
            Misc.LogOutput(string.Format("time = {0}\r\n", time));
            Misc.LogOutput("currentpaindex:\r\n");
            currentpaindex.Print();
            Misc.LogOutput("nextpaindex:\r\n");
            nextpaindex.Print();
            Misc.LogOutput("pathanimationinfo list:\r\n");
            PAInfoGeneratorList.Print();
        }
    }
}
