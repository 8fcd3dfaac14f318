using System;

namespace MyGame
{
    /// <summary>
    /// Base strategy for choosing an index. It always answers 0, and Reset returns currentIndex to
    /// 0.
    /// </summary>
    class IndexSelectionMethod : CopyPrintInterface
    {
        public int currentIndex { get; set;}
        public virtual int maxIndex { get; set; }
        

        public IndexSelectionMethod()
        {
            currentIndex = 0;
            maxIndex = 0;
        }
        public IndexSelectionMethod( int s_maxindex)
        {
            currentIndex = 0;
            maxIndex = s_maxindex;
        }

        /// <summary>
        /// Copies both the current and the maximum index.
        /// </summary>
        public IndexSelectionMethod(IndexSelectionMethod s_selectionmethod)
        {
            currentIndex = s_selectionmethod.currentIndex;
            maxIndex = s_selectionmethod.maxIndex;
        }
        public virtual void Copy(out object s_object)
        {
            s_object = new IndexSelectionMethod(this);
        }
        public virtual void Copy(out IndexSelectionMethod s_object)
        {
            s_object = new IndexSelectionMethod(this);
        }

        public virtual void Reset()
        {
            currentIndex = 0;
        }
       
        public virtual int GenerateNewIndex()
        {
            return 0;
        }
        public virtual void Print()
        {
            Misc.LogOutput( String.Format("IndexSelectionMethod:\r\n"));
            Misc.LogOutput( String.Format( "currentindex = {0}, maxindex = {1}\r\n", currentIndex, maxIndex));
        }
    }
    
    /// <summary>
    /// Chooses an index at random from 0 to maxIndex inclusive.
    /// </summary>
    class ISMRandom : IndexSelectionMethod
    {
        public ISMRandom() : base()
        {
            GenerateNewIndex();
        }
        public ISMRandom( int s_max) : base( s_max)
        {
            GenerateNewIndex();
        }
        /// <summary>
        /// Copies the stored indices as they are, without drawing a new one.
        /// </summary>
        public ISMRandom( ISMRandom s_random) : base( s_random)
        {
        }

        public override void Copy(out object copy)
        {
            copy = new ISMRandom( this);
        }
        public override void Copy(out IndexSelectionMethod copy)
        {
            copy = new ISMRandom( this);
        }
        public virtual void Copy(out ISMRandom copy)
        {
            copy = new ISMRandom( this);
        }

        /// <summary>
        /// Draws a new random index in place of setting currentIndex to 0.
        /// </summary>
        public override void Reset()
        {
            GenerateNewIndex();
        }

        /// <summary>
        /// Stores the drawn index in currentIndex, as the other methods do, so Reset and the
        /// constructors leave a new random index there.
        /// The upper bound of Next is exclusive, hence the +1. A maxIndex of 4 yields 0 to 4. A
        /// maxIndex of 0 always yields 0. A negative maxIndex, or int.MaxValue (where the +1
        /// overflows), makes Next throw ArgumentOutOfRangeException.
        /// </summary>
        public override int GenerateNewIndex()
        {
            return currentIndex = Misc.random.Next( 0, maxIndex + 1);
        }
        public override void Print()
        {
            Misc.LogOutput( "ISMRandom:\r\n");
            base.Print();
        }
    }
 }
