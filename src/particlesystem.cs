/*
 * Scene objects whose placement is driven by a path animation chain, plus a variant that also owns
 * a particle generator. Reading MTransformation copies the chain's current matrix into the
 * object's location and axes before the base getter runs. IncreaseTime advances the chain and then
 * the animated children, recursively. The particle variant then advances its generator, and it
 * draws every particle after drawing itself, using the same effect, view and projection.
 */
namespace MyGame
{
    class Object3DPathAnimated : Object3D
    {
        #region Properties
        private PathAnimationChain pathanimationchain;
        public PathAnimationChain pathAnimationChain { get { return pathanimationchain; } set { pathanimationchain = value; } }
        public override Matrix4D MTransformation
        {
            get
            {
                Matrix4D m4dtrans;
                if (pathAnimationChain != null)
                {
                    m4dtrans = pathAnimationChain.TransformationMatrix;
                    // Column 3 holds the position and columns 0 to 2 the axes. Each read made
                    // while a chain is set overwrites Location, X, Y and Z, so values assigned to
                    // them directly last only until the next read.
                    Location = new Vector3D(m4dtrans.m03, m4dtrans.m13, m4dtrans.m23);
                    X = new Vector3D(m4dtrans.m00, m4dtrans.m10, m4dtrans.m20);
                    Y = new Vector3D(m4dtrans.m01, m4dtrans.m11, m4dtrans.m21);
                    Z = new Vector3D(m4dtrans.m02, m4dtrans.m12, m4dtrans.m22);
                }
                return base.MTransformation;
            }
        }
        #endregion
        #region Constructors
        public Object3DPathAnimated() : base()
        {
            pathAnimationChain = null;
        }
        public Object3DPathAnimated(Geometry3D geo, PathAnimationChain s_pachain) : base (geo)
        {
            // The chain is stored as given, not copied, so objects built this way can share one
            // chain; only the copy constructor copies it.
            pathAnimationChain = s_pachain;
        }
        public Object3DPathAnimated(Object3D s_object, PathAnimationChain s_pachain) : base(s_object)
        {
            pathAnimationChain = s_pachain;
        }
        public Object3DPathAnimated(Object3DPathAnimated s_object) : base(s_object)
        {
            if (s_object.pathAnimationChain != null)
            {
                PathAnimationChain l_pachain;
                s_object.pathAnimationChain.Copy(out l_pachain);
                pathAnimationChain = l_pachain;
            }
            else pathAnimationChain = null;
        }
        #endregion
        #region Methods
        public override void Copy(out object copy) { copy = new Object3DPathAnimated(this); }
        public override void Copy(out Object3D copy) { copy = new Object3DPathAnimated(this); }
        public virtual void Copy(out Object3DPathAnimated copy) { copy = new Object3DPathAnimated(this); }
        public virtual void IncreaseTime(double dt)
        {
            int i;

            if (pathAnimationChain != null) pathAnimationChain.IncreaseTime(dt);
            for (i = 0; i < ChildrenCount; i++)
            {
                // Only children of this type are advanced, and a child of another type ends the
                // recursion on its branch. The virtual call reaches overrides such as the particle
                // variant's, so nested generators also advance.
                if (Children[i] is Object3DPathAnimated)
                {
                    ((Object3DPathAnimated)Children[i]).IncreaseTime(dt);
                }
            }
        }
        public override void Print()
        {
            Misc.LogOutput("PathAnimatedObject3D:\r\n");
            base.Print();
            if (pathAnimationChain != null) pathAnimationChain.Print();
        }
        #endregion
    }

    class Object3DPAParticleGenerator : Object3DPathAnimated
    {
        #region Properties
        private ParticleGenerator particlegenerator;
        public ParticleGenerator particleGenerator { get { return particlegenerator; } set { particlegenerator = value; } }
        #endregion
        #region Constructors
        public Object3DPAParticleGenerator() : base()
        {
            particleGenerator = null;
        }
        public Object3DPAParticleGenerator(Geometry3D geo, PathAnimationChain s_pachain, ParticleGenerator s_particlegenerator) : base(geo, s_pachain)
        {
            particleGenerator = s_particlegenerator;
        }
        public Object3DPAParticleGenerator(Object3D s_object, PathAnimationChain s_pachain, ParticleGenerator s_particlegenerator) : base(s_object, s_pachain)
        {
            particleGenerator = s_particlegenerator;
        }
        public Object3DPAParticleGenerator(Object3DPAParticleGenerator s_particlegenerator) : base(s_particlegenerator)
        {
            // A null source generator leaves this one at its default of null.
            if (s_particlegenerator.particleGenerator != null)
            {
                ParticleGenerator l_particlegenerator;
                s_particlegenerator.particleGenerator.Copy(out l_particlegenerator);
                particleGenerator = l_particlegenerator;
            }
        }
        #endregion
        #region Methods
        public override void Copy(out object copy) { copy = new Object3DPAParticleGenerator(this); }
        public override void Copy(out Object3D copy) { copy = new Object3DPAParticleGenerator(this); }
        public virtual void Copy(out Object3DPAParticleGenerator copy) { copy = new Object3DPAParticleGenerator(this); }
        public override void IncreaseTime(double dt)
        {
            // The chain and children advance first, so the generator receives this object after
            // its path time has moved on.
            base.IncreaseTime(dt);
            if (particleGenerator != null) particleGenerator.IncreaseTime(dt, this);
        }
        public override void DrawObject3D(Microsoft.Xna.Framework.Graphics.Effect effect, Microsoft.Xna.Framework.Matrix view, Microsoft.Xna.Framework.Matrix projection)
        {
            int i;

            base.DrawObject3D(effect, view, projection);
            if (particleGenerator != null)
            {
                // Particles are read by index up to ParticleCount, so that count and the Particle
                // collection must agree.
                for (i = 0; i < particleGenerator.ParticleCount; i++) particleGenerator.Particle[i].DrawObject3D(effect, view, projection);
            }
        }
        public override void Print()
        {
            Misc.LogOutput("Object3DPAParticleGenerator:\r\n");
            base.Print();
            if (particleGenerator != null) particleGenerator.Print();
        }
        #endregion
    }
}
