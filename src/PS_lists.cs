/*
 * Extends List<T> with copying, printing, adds that return an index and removal by moving the last
 * item into the gap. SelectionList adds an index selection method that picks the current or next
 * item. Copies deep-copy items through CopyPrintInterface when the first item implements it and
 * otherwise share them. SelectionList keeps the method's maxIndex at Count - 1, never below 0,
 * after each change made through its own members. These members hide List<T> methods rather than
 * override them, so calls through a List<T> reference skip that upkeep.
 */
using System;
using System.Collections.Generic;

namespace MyGame
{
    class MyList<T> : List<T>, CopyPrintInterface
    {
        #region Properties
        /// <summary>
        /// Throws on an empty list, since index -1 is read.
        /// </summary>
        public T LastItem
        { get { return this[Count - 1]; } }
        #endregion

        #region Constructors
        public MyList() : base () { }
        public MyList(IEnumerable<T> collection) : base(collection) { }
        public MyList(int capacity) : base(capacity) { }
        public MyList(MyList<T> s_myarray)
        {
            // Only the first item decides between deep and shallow copy, so the items are expected
            // to be all of one kind; a null first item takes the shallow path.
            if (s_myarray.Count == 0) return;
            if (s_myarray[0] is CopyPrintInterface)
            {
                object copy;
                for (int i = 0; i < s_myarray.Count; i++)
                {
                    ((CopyPrintInterface)s_myarray[i]).Copy(out copy);
                    Add((T)copy);
                }
            }
            else
            {
                for (int i = 0; i < s_myarray.Count; i++) Add(s_myarray[i]);
            }
        }
        #endregion
        #region Methods
        public virtual void Copy(out object s_object) { s_object = new MyList<T>(this); }
        public virtual void Copy(out MyList<T> s_object) { s_object = new MyList<T>(this); }
        /// <summary>
        /// The returned index is the old Count.
        /// </summary>
        public virtual int Add(T item)
        {
            base.Add(item);
            return (Count - 1);
        }
        public virtual void Insert(int index, T item)
        {
            base.Insert(index, item);
        }
        public virtual void ReplaceAt(int index, T item)
        {
            this[index] = item;
        }
        public virtual void OverwriteWithLast(int index)
        {
            // Removes in constant time but changes order: [a, b, c, d] with index 1 becomes [a, d,
            // c]. With the last index, the item is assigned to itself and then removed.
            this[index] = this[Count - 1];
            base.RemoveAt(Count - 1);
        }
        public virtual void RemoveAt(int index)
        {
            base.RemoveAt(index);
        }
        public virtual void RemoveLast() { RemoveAt(Count - 1); }
        public virtual void Clear()
        {
            base.Clear();
        }
        public bool IsPresent(T item)
        {
            for (int i = 0; i < Count; i++)
            {
                // Matching uses the stored item's Equals, so Vector3D items match on exactly equal
                // coordinates, not on being the same instance.
                if (this[i].Equals(item)) return true;
            }
            return false;
        }
        public int GetIndexOf(T item)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Equals(item)) return i;
            }
            return -1;
        }
        /// <summary>
        /// Fills each target slot from the exhaustive random index sequence, reading from a
        /// snapshot so no source item is overwritten before it is read. The snapshot is shallow,
        /// so the list keeps its own items.
        /// </summary>
        public void Shuffle()
        {
            int i;
            T[] old_myarray;
            ISMRandomExhaust indexmethod;

            old_myarray = ToArray();
            indexmethod = new ISMRandomExhaust(Count - 1);
            for (i = 0; i < Count; i++)
            {
                this[indexmethod.currentIndex] = old_myarray[i];
                indexmethod.GenerateNewIndex();
            }
        }
        public virtual void Print()
        {
            int i;
            Misc.LogOutput("MyList: " + Count.ToString() + "\r\n");
            if (Count == 0) return;
            Misc.LogOutputIndent++;
            // As with copying, the first item alone decides whether items print themselves or are
            // formatted through ToString.
            if (this[0] is CopyPrintInterface)
            {
                for (i = 0; i < Count; i++) ((CopyPrintInterface)this[i]).Print();
            }
            else
            {
                for (i = 0; i < Count; i++) Misc.LogOutput(String.Format("[{0}] = {1}\r\n", i, this[i]));
            }
            Misc.LogOutputIndent--;
        }
        #endregion
    }
    class SelectionList<T> : MyList<T>
    {
        #region Properties
        private IndexSelectionMethod selectionmethod;
        /// <summary>
        /// Assigning a method also sets its maxIndex from the current Count: 3 items give 2, and an
        /// empty list gives 0.
        /// </summary>
        public IndexSelectionMethod selectionMethod
        {
            get { return selectionmethod; }
            set
            {
                selectionmethod = value;
                selectionmethod.maxIndex = MyMath.Max(0, Count - 1);
            }
        }

        public int currentIndex
        { get { return selectionmethod.currentIndex; } }
        public T currentItem
        { get { return this[selectionmethod.currentIndex]; } }
        /// <summary>
        /// Each read of nextIndex or nextItem advances the selection method, so reading one twice
        /// yields two separate selections.
        /// </summary>
        public int nextIndex
        { get { return selectionmethod.GenerateNewIndex(); } }
        public T nextItem
        { get { return this[selectionmethod.GenerateNewIndex()]; } }

        #endregion

        #region Constructors
        public SelectionList(IndexSelectionMethod s_selectionmethod) : base()
        {
            selectionMethod = s_selectionmethod;
            selectionmethod.maxIndex = 0;
        }
        /// <summary>
        /// Chains to the parameterless base instead of MyList's copy constructor, because that one
        /// calls the virtual Add, which here reaches the override while selectionmethod is still
        /// null. The base.Add calls below avoid the override for the same reason.
        /// </summary>
        public SelectionList(SelectionList<T> s_selectionlist) : base()
        {
            int j;

            if (s_selectionlist.Count == 0)
            {
                s_selectionlist.selectionMethod.Copy(out selectionmethod);
                return;
            }
            if (s_selectionlist[0] is CopyPrintInterface)
            {
                object copy;
                for (j = 0; j < s_selectionlist.Count; j++)
                {
                    ((CopyPrintInterface)s_selectionlist[j]).Copy(out copy);
                    base.Add((T)copy);
                }
            }
            else
            {
                for (j = 0; j < s_selectionlist.Count; j++) base.Add(s_selectionlist[j]);
            }
            s_selectionlist.selectionMethod.Copy(out selectionmethod);
        }
        #endregion

        #region Methods
        public override void Copy(out object s_object) { s_object = new SelectionList<T>(this); }
        public override void Copy(out MyList<T> s_object) { s_object = new SelectionList<T>(this); }
        public virtual void Copy(out SelectionList<T> s_object) { s_object = new SelectionList<T>(this); }
        public override int Add(T item)
        {
            int index = base.Add(item);
            selectionmethod.maxIndex = Count - 1;
            return index;
        }
        public override void Insert(int index, T item)
        {
            base.Insert(index, item);
            // Count is at least 1 after an insert, so no floor at 0 is needed here, unlike in the
            // removals below.
            selectionmethod.maxIndex = Count - 1;
        }
        public override void OverwriteWithLast(int index)
        {
            base.OverwriteWithLast(index);
            selectionmethod.maxIndex = MyMath.Max(0, Count - 1);
        }
        public override void RemoveAt(int index)
        {
            base.RemoveAt(index);
            selectionmethod.maxIndex = MyMath.Max(0, Count - 1);
        }
        public override void RemoveLast()
        {
            base.RemoveLast();
            selectionmethod.maxIndex = MyMath.Max(0, Count - 1);
        }
        public override void Clear()
        {
            base.Clear();
            selectionmethod.maxIndex = 0; //conform the constructor, so maxIndex >= 0 always!
        }
        public void Reset() { selectionmethod.Reset(); }
        public override void Print()
        {
            base.Print();
            selectionmethod.Print();
        }
        #endregion
    }
}
