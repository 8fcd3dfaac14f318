/*
 * Contract for copying through an out parameter and for printing, implemented by ContourVertex.
 */
namespace MyGame
{
    interface CopyPrintInterface
    {
        void Copy(out object s_object);
        void Print();
    }
}
