using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyGame
{
    /// <summary>
    /// Orbit camera around the puzzle at the origin (the kernel). The eye sits at kernel distance
    /// on a sphere given by a horizontal angle around the y axis and a vertical angle above the
    /// xz plane; the y axis stays up. Dragging the mouse turns the angles, the zoom keys change the
    /// distance.
    /// </summary>
    class Camera
    {
        #region Variables
        /// <summary>
        /// Horizontal and vertical angle of the eye in radians. The vertical one stays inside
        /// (-PI/2, PI/2), so the up direction is never along the view.
        /// </summary>
        private double horizontalangle, verticalangle;
        private double kerneldistance;
        private int mousex, mousey;

        private const double MinKernelDistance = 2;
        private const double MaxKernelDistance = 30;
        /// <summary>
        /// Factor per zoom call; MyGame calls once per frame while the key is held.
        /// </summary>
        private const double KernelDistanceFactor = 1.01;
        /// <summary>
        /// Radians per pixel of mouse drag.
        /// </summary>
        private const double AnglePerPixel = 0.01;
        private const double MaxVerticalAngle = 1.5;
        private const float FieldOfView = MathHelper.PiOver4;
        private const float NearPlane = 0.1f;
        private const float FarPlane = 100f;

        /// <summary>
        /// Eye position, a new vector on every get.
        /// </summary>
        public Vector3D vEye
        {
            get
            {
                return new Vector3D(kerneldistance * Math.Cos(verticalangle) * Math.Sin(horizontalangle),
                                    kerneldistance * Math.Sin(verticalangle),
                                    kerneldistance * Math.Cos(verticalangle) * Math.Cos(horizontalangle));
            }
        }
        /// <summary>
        /// View direction from the eye to the kernel, not normalized. A new vector on every get,
        /// since MyGame normalizes and negates what it gets.
        /// </summary>
        public Vector3D vView
        {
            get { return MyMath.Multiply(-1, vEye); }
        }
        public Matrix ViewMatrix
        {
            get { return Matrix.CreateLookAt(vEye.ToVector3(), Vector3.Zero, Vector3.Up); }
        }
        public Matrix ProjectionMatrix
        {
            get { return Matrix.CreatePerspectiveFieldOfView(FieldOfView, (float)ScreenWidth / ScreenHeight, NearPlane, FarPlane); }
        }
        /// <summary>
        /// The size of the graphics device's viewport, which follows the resizable window; 1024x768
        /// before the device exists.
        /// </summary>
        public int ScreenWidth
        {
            get { return Misc.graphicsdevice == null ? 1024 : Misc.graphicsdevice.Viewport.Width; }
        }
        public int ScreenHeight
        {
            get { return Misc.graphicsdevice == null ? 768 : Misc.graphicsdevice.Viewport.Height; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Looks at the kernel from the front right, above it, so three faces of a cube show.
        /// </summary>
        public Camera()
        {
            horizontalangle = MathHelper.PiOver4 / 1.5;
            verticalangle = MathHelper.PiOver4 / 1.5;
            kerneldistance = 5;
            mousex = 0;
            mousey = 0;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Turns the eye around the kernel by the mouse movement since the stored position: a drag
        /// to the right turns the puzzle to the right, a drag down tilts its top towards the eye.
        /// </summary>
        public void ChangeCamera(int s_mousey, int s_mousex)
        {
            horizontalangle -= AnglePerPixel * (s_mousex - mousex);
            verticalangle = MyMath.Max(-MaxVerticalAngle, MyMath.Min(MaxVerticalAngle, verticalangle + AnglePerPixel * (s_mousey - mousey)));
            SetCurrentMouseCoorindates(s_mousey, s_mousex);
        }
        public void SetCurrentMouseCoorindates(int s_mousey, int s_mousex)
        {
            mousex = s_mousex;
            mousey = s_mousey;
        }
        public void IncreaseKernelDistance()
        {
            kerneldistance = MyMath.Min(MaxKernelDistance, kerneldistance * KernelDistanceFactor);
        }
        public void DecreaseKernelDistance()
        {
            kerneldistance = MyMath.Max(MinKernelDistance, kerneldistance / KernelDistanceFactor);
        }

        /// <summary>
        /// The line through pixel (x, y) in world coordinates, from the near plane (p1, next to the
        /// eye) to the far plane (p2).
        /// </summary>
        public Line3D GetPickingLine(int x, int y)
        {
            Viewport viewport = new Viewport(0, 0, ScreenWidth, ScreenHeight);
            Matrix view = ViewMatrix, projection = ProjectionMatrix;
            Vector3 near = viewport.Unproject(new Vector3(x, y, 0), projection, view, Matrix.Identity);
            Vector3 far = viewport.Unproject(new Vector3(x, y, 1), projection, view, Matrix.Identity);
            return new Line3D(new Vector3D(near), new Vector3D(far));
        }
        #endregion
    }
}
