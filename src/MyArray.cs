/*
 * Wraps a fixed-length T[] with an indexer, linear search by object.Equals, in-place reversal, a
 * shuffle driven by ISMRandomExhaust, and logging through Misc. Copying is deep only when elements
 * implement CopyPrintInterface: each element copies itself and the result is cast back to T.
 * Otherwise elements are shared by reference, or duplicated if they are value types.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MyGame
{
    class MyArray <T> : CopyPrintInterface
    {
        T[] array;
        public int Length {
            get { return array.Length; }
        }

        public MyArray(int count)
        {
            array = new T[count];
        }


        public MyArray(MyArray<T> s_myarray)
        {
            array = new T[s_myarray.Length];
            // An empty source returns here, before the element-0 test below would index out of
            // range.
            if (s_myarray.Length == 0) return;
            // Only element 0 decides the copy mode for the whole array. If it is null, the test
            // fails, so every later element is shared even if it implements CopyPrintInterface.
            if (s_myarray[0] is CopyPrintInterface)
            {
                for (int i = 0; i < s_myarray.Length; i++)
                    if (s_myarray[i] != null)
                    {
                        object copy;
                        ((CopyPrintInterface)s_myarray[i]).Copy(out copy);
                        // Copy hands back an object, so an element whose Copy produces something
                        // other than a T makes this cast throw.
                        array[i] = (T)copy;
                    }
                    else
                    {
                        array[i] = default(T);
                    }
            }
            else
            {
                // References are shared here, not cloned, so changes to a shared object show in
                // both arrays.
                for (int i = 0; i < s_myarray.Length; i++)
                    array[i] = s_myarray[i];
            }
        }


        // Copy-Funktion übernimmt auch Methoden und gecastete Referenzvariablen von abgeleiteten Klassen
        virtual public void Copy(out object s_object)
        {
            s_object = new MyArray<T>(this);
        }

        virtual public void Copy(out MyArray<T> s_object)
        {
            s_object = new MyArray<T>(this);
        }



        public bool IsPresent(T item)
        {
            for (int i = 0; i < Length; i++)
            {
                T z = this[i];
                // object.Equals, so an unset (null) entry matches only a null item.
                if (object.Equals(z, item)) return true;
            }
            return false;
        }


        public int GetIndexOf(T item)
        {
            for (int i = 0; i < Length; i++)
            {
                T z = this[i];
                if (object.Equals(z, item)) return i;
            }
            // Only the first matching index is returned; -1 means no entry equals item.
            return -1;
        }


        public T this[int index]
        {
            get { return array[index]; }
            set { array[index] = value; }
        }



        public void Shuffle()
        {

            int i;
            ISMRandomExhaust randex;
            T[] tempcopy;
            // The snapshot is needed because elements are written back into this array while the
            // loop still reads the originals. It is shallow, so the array keeps its own items.
            tempcopy = (T[])array.Clone();		// tempcopy contains the items of this

            // Instantiiere randex, so dass alle n-werte für die Länge des letztens Index-Elements erzeugt werden
            randex = new ISMRandomExhaust(Length - 1);

            for (i = 0; i < Length; i++)
            {
                // Snapshot element i is written to the index randex holds now, then randex
                // advances. The result is a permutation only if those Length indices are all
                // distinct.
                this[randex.currentIndex] = tempcopy[i];
                randex.GenerateNewIndex();
            }

        }


        public void Invert()
        {
            // Stopping at Length / 2 swaps each pair once. With Length 5, the loop swaps 0 with 4
            // and 1 with 3, and index 2 stays put.
            for (int i = 0; i < Length / 2; i++)
            {
                T h = array[i];
                array[i] = array[Length - i - 1];
                array[Length - i - 1] = h;
            }
        }

        virtual public void Print()
        {
            int i;
            Misc.LogOutput(String.Format("MyArray: {0}\r\n", Length));
            if (Length == 0) return;
            // Indentation is raised around the element lines, so nested Print calls show under
            // this header. It is lowered again at the end.
            Misc.LogOutputIndent++;
            // Element 0 also chooses the print mode. When it is null, every entry is printed by
            // formatting its value.
            if (this[0] is CopyPrintInterface)
            {
                for (i = 0; i < Length; i++)
                {
                    if (this[i] != null) ((CopyPrintInterface)this[i]).Print();
                    else Misc.LogOutput(String.Format("[{0}] = null\r\n", i));
                }
            }
            else
            {
                for (i = 0; i < Length; i++)
                    Misc.LogOutput(String.Format("[{0}] = {1}\r\n", i, this[i]));
            }
            Misc.LogOutputIndent--;
        }
    }
}
