/*
 * Abstract base for paths that yield a Matrix4D for a given distance. Every member here returns
 * null or does nothing, so each working path must override the accessors, copying and matrix
 * methods.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MyGame
{
    abstract class TransformationPath : CopyPrintInterface
    {
    virtual public OrderedPolygon3D Path1
        { get { return null; } }

    virtual public OrderedPolygon3D Path2
        { get { return null; } }

    public TransformationPath()
	{}

    virtual public void Copy(out object copy)
    { copy = null; }

    virtual public void Copy(out TransformationPath copy)
    { copy = null; }

    virtual public Matrix4D GetTransformationMatrix(double distance)
    {return null;}

    /// <summary>
    /// The ref parameters let an override reuse the previous distance and matrix. This base version
    /// leaves both untouched and returns null.
    /// </summary>
    virtual public Matrix4D GetTransformationMatrixOptimized(double distance, ref double previousdistance, ref Matrix4D previousmtransform)
    {return null;}

    virtual public void Print()
    {}
    }
}
