using System;

namespace MyGame
{
    /// <summary>
    /// represents a general transformation (curve) path generator in transformation space
    /// </summary>
    abstract class TransformationPathGenerator : CopyPrintInterface
    {
        /// <summary>
        /// variable that can be changed to create different curves
        /// </summary>
        private double generatorvariable;
        /// <summary>
        /// Derived classes override this to push the value into dependent state. Setting the base
        /// field alone does not do that.
        /// </summary>
        public virtual double GeneratorVariable
        {
            get { return this.generatorvariable; }
            set { this.generatorvariable = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransformationPathGenerator"/> class.
        /// </summary>
        public TransformationPathGenerator()
        {
            this.generatorvariable = 0.0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransformationPathGenerator"/> class.
        /// </summary>
        /// <param name="s_tpgenerator">The s_tpgenerator.</param>
        public TransformationPathGenerator(TransformationPathGenerator s_tpgenerator)
        {
            this.generatorvariable = s_tpgenerator.GeneratorVariable;
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <param name="copy">The copy.</param>
        public virtual void Copy(out object copy)
        {
            copy = null;
        }

        /// <summary>
        /// Copies the specified new_tpgenerator.
        /// </summary>
        /// <param name="copy">The copy.</param>
        public virtual void Copy(out TransformationPathGenerator copy)
        {
            copy = null;
        }

        /// <summary>
        /// Increases the generator variable.
        /// </summary>
        /// <param name="increment">The increment.</param>
        public virtual void IncreaseGeneratorVariable(double increment)
        {
            // Adds to the field directly rather than through the property, so an overriding setter
            // is not invoked here. Overrides must propagate the change themselves.
            this.generatorvariable += increment;
        }

        /// <summary>
        /// Gets the new transformation path.
        /// </summary>
        /// <param name="s_transformationpath">The new_transformationpath.</param>
        public virtual void GetNewTransformationPath(out TransformationPath s_transformationpath, OrderedPolygon3D.ModuloType modulotype, double pathangleprecision)
        {
            s_transformationpath = null;
        }

        /// <summary>
        /// Prints this instance.
        /// </summary>
        public virtual void Print()
        {
            Misc.LogOutput(string.Format("TransformationPathGenerator: generatorvariable = {0}\r\n", this.GeneratorVariable));
        }
    }

    /// <summary>
    /// represents a simmple transformation (curve) path generator in transformation space
    /// </summary>
    abstract class TransformationPathGeneratorPAC : TransformationPathGenerator
    {
        /// <summary>
        /// pathanimationchainlist: each pathanimationchain contains time-information for its pathanimations    
        /// </summary>
        private MyList<PathAnimationChain> pathanimationchainlist;
        public MyList<PathAnimationChain> PathAnimationChainList
        {
            get { return this.pathanimationchainlist; }
            set { this.pathanimationchainlist = value; }
        }

        /// <summary>
        /// returns the number of pathanimationchains in the pathanimationchainlist
        /// </summary>
        public int ChainCount
        {
            get { return PathAnimationChainList.Count; }
        }

        /// <summary>
        /// tinitializerlist: optional_data for initialization of transformationpath
        /// </summary>
        private MyList<TInitializer> tinitializerlist;
        public MyList<TInitializer> TIinitializerList
        {
            get { return this.tinitializerlist; }
            set { this.tinitializerlist = value; }
        }

        /// <summary>
        /// Gets or sets the userelativedirectionlist.
        /// </summary>
        /// <value>The userelativedirectionlist.</value>
        private MyList<bool> userelativedirectionlist;
        public MyList<bool> UseRelativeDirectionList
        {
            get { return this.userelativedirectionlist; }
            set { this.userelativedirectionlist = value; }
        }

        /// <summary>
        /// Gets or sets the isignoredlist.
        /// </summary>
        /// <value>The isignoredlist.</value>
        private MyList<bool> isignoredlist;
        public MyList<bool> IsIgnoredList
        {
            get { return this.isignoredlist; }
            set { this.isignoredlist = value; }
        }

        /// <summary>
        /// variable that can be changed to create different curves
        /// </summary>
        public override double GeneratorVariable
        {
            get
            {
                return base.GeneratorVariable;
            }
            // Keeps every chain's Time equal to the generator variable. The chain list must be set
            // before this setter is used.
            set
            {
                base.GeneratorVariable = value;
                // Assigns the absolute value to each chain, unlike IncreaseGeneratorVariable,
                // which adds the increment to each chain's own time.
                for (int pi = 0; pi < this.PathAnimationChainList.Count; pi++)
                    this.PathAnimationChainList[pi].Time = this.GeneratorVariable;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransformationPathGeneratorPAC"/> class.
        /// </summary>
        public TransformationPathGeneratorPAC(MyList<PathAnimationChain> s_pathanimationchain, MyList<TInitializer> s_tinitializer, MyList<bool> s_userelativedirection, MyList<bool> s_isignored)
        {
            // Stores the passed lists by reference, so the caller and this generator share them.
            this.PathAnimationChainList = s_pathanimationchain;
            this.TIinitializerList = s_tinitializer;
            this.UseRelativeDirectionList = s_userelativedirection;
            this.IsIgnoredList = s_isignored;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransformationPathGeneratorPAC"/> class.
        /// </summary>
        /// <param name="s_tpgenpac">The s_tpgenpac.</param>
        public TransformationPathGeneratorPAC(TransformationPathGeneratorPAC s_tpgenpac)
            : base(s_tpgenpac)
        {
            // Lists come from each list's Copy instead of plain assignment, unlike the other
            // constructor. The two bool lists are copied separately, reusing the temporary hbool.
            MyList<PathAnimationChain> hpac;
            s_tpgenpac.PathAnimationChainList.Copy(out hpac);
            this.PathAnimationChainList = hpac;
            MyList<TInitializer> hti;
            s_tpgenpac.TIinitializerList.Copy(out hti);
            this.TIinitializerList = hti;
            MyList<bool> hbool;
            s_tpgenpac.UseRelativeDirectionList.Copy(out hbool);
            this.UseRelativeDirectionList = hbool;
            s_tpgenpac.IsIgnoredList.Copy(out hbool);
            this.IsIgnoredList = hbool;
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <param name="copy">The copy.</param>
        public override void Copy(out object copy)
        {
            copy = null;
        }

        /// <summary>
        /// Copies the specified new_tpgenerator.
        /// </summary>
        /// <param name="copy">The copy.</param>
        public override void Copy(out TransformationPathGenerator copy)
        {
            copy = null;
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <param name="copy">The copy.</param>
        public virtual void Copy(out TransformationPathGeneratorPAC copy)
        {
            copy = null;
        }

        /// <summary>
        /// Gets the path animation chain.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The PathAnimationChain with the given index.</returns>
        public PathAnimationChain GetPathAnimationChain(int index)
        {
            return this.PathAnimationChainList[index];
        }

        /// <summary>
        /// Gets the T initializer.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The TInitializer with the given index.</returns>
        public TInitializer GetTInitializer(int index)
        {
            return this.TIinitializerList[index];
        }

        /// <summary>
        /// Gets the use relative direction.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The bool value with the given index.</returns>
        public bool UseRelativeDirection(int index)
        {
            return this.UseRelativeDirectionList[index];
        }

        /// <summary>
        /// Gets the is ignored.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The bool value with the given index.</returns>
        public bool IsIgnored(int index)
        {
            return this.IsIgnoredList[index];
        }

        /// <summary>
        /// Increases the generator variable.
        /// </summary>
        /// <param name="increment">The increment.</param>
        public override void IncreaseGeneratorVariable(double increment)
        {
            // The base adds to the shared variable and each chain advances by the same increment.
            // Chains that start in step with the variable stay in step.
            base.IncreaseGeneratorVariable(increment);
            for (int pi = 0; pi < this.PathAnimationChainList.Count; pi++)
                this.PathAnimationChainList[pi].IncreaseTime(increment);
        }

        /// <summary>
        /// Prints this instance.
        /// </summary>
        public override void Print()
        {
            Misc.LogOutput("TransformationPathGeneratorPAC:\r\n");
            base.Print();
            this.PathAnimationChainList.Print();
            this.TIinitializerList.Print();
            this.UseRelativeDirectionList.Print();
            this.IsIgnoredList.Print();
        }
    }

    /// <summary>
    /// this helps creating speedfunctions in the PolygonFunction environment and converting it back to zones
    /// </summary>
    class SpeedFunctionCreationAssistent
    {
        /// <summary>
        /// index for speed specification
        /// </summary>
        private int speedvindex;

        /// <summary>
        /// speed specification at speedvindex
        /// </summary>
        private double speed;

        /// <summary>
        /// 2D-polynamial function
        /// </summary>
        private PolygonFunction fpoly;
        public PolygonFunction FPoly
        {
            get { return this.fpoly; }
            set { this.fpoly = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpeedFunctionCreationAssistent"/> class.
        /// </summary>
        public SpeedFunctionCreationAssistent()
        {
            this.speedvindex = 0;
            this.speed = 0.0;
            // x is time and y is path distance. Speeds are derived from consecutive vertices.
            this.FPoly = new PolygonFunction();  // x==time , y==path
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpeedFunctionCreationAssistent"/> class.
        /// </summary>
        /// <param name="s_fpoly">The s_fpoly.</param>
        public SpeedFunctionCreationAssistent(PolygonFunction s_fpoly)
        {
            this.speedvindex = 0;
            this.speed = 0.0;
            this.FPoly = new PolygonFunction(s_fpoly);  // x==time , y==path
        }

        /// <summary>
        /// Gets the speed function singleton.
        /// </summary>
        /// <param name="newspeedfunction">The newspeedfunction.</param>
        /// <param name="distance">The distance.</param>
        public static void GetSpeedFunctionSingleton(out PolygonFunction newspeedfunction, double distance)
        {
            // Two points with equal distance give average speed 0. Speed 0 then propagates to the
            // end, so the result stays at distance on time 0 to 1.
            SpeedFunctionCreationAssistent sfca = new SpeedFunctionCreationAssistent();

            sfca.FPoly.Add(new Vector2D(0.0, distance));
            sfca.FPoly.Add(new Vector2D(1.0, distance));
            sfca.SetSpeedAtVertexIndex(0, sfca.GetAverageSpeedAtTimeInterval(0));
            sfca.GetSpeedFunction(out newspeedfunction, OrderedPolygon2D.ModuloType.Border, 1.0);
        }

        /// <summary>
        /// Gets the speed function constant.
        /// </summary>
        /// <param name="newspeedfunction">The newspeedfunction.</param>
        /// <param name="starttime">The starttime.</param>
        /// <param name="endtime">The endtime.</param>
        /// <param name="startdistance">The startdistance.</param>
        /// <param name="enddistance">The enddistance.</param>
        /// <param name="behaviour">The behaviour.</param>
        /// <param name="precision">The precision.</param>
        public static void GetSpeedFunctionConstant(out PolygonFunction newspeedfunction, double starttime, double endtime, double startdistance, double enddistance, OrderedPolygon2D.ModuloType behaviour, double precision)
        {
            // Setting the start speed to the interval average makes the end speed the same.
            // Example: time 0 to 2 and path 0 to 10 give speed 5 at both ends, so the motion is
            // uniform.
            SpeedFunctionCreationAssistent sfca = new SpeedFunctionCreationAssistent();

            sfca.FPoly.Add(new Vector2D(starttime, startdistance));
            sfca.FPoly.Add(new Vector2D(endtime, enddistance));
            sfca.SetSpeedAtVertexIndex(0, sfca.GetAverageSpeedAtTimeInterval(0));
            sfca.GetSpeedFunction(out newspeedfunction, behaviour, precision);
        }

        /// <summary>
        /// Gets the speed function pendulum.
        /// </summary>
        /// <param name="newspeedfunction">The newspeedfunction.</param>
        /// <param name="starttime">The starttime.</param>
        /// <param name="endtime">The endtime.</param>
        /// <param name="startdistance">The startdistance.</param>
        /// <param name="enddistance">The enddistance.</param>
        /// <param name="behaviour">The behaviour.</param>
        /// <param name="precision">The precision.</param>
        public static void GetSpeedFunctionPendulum(out PolygonFunction newspeedfunction, double starttime, double endtime, double startdistance, double enddistance, OrderedPolygon2D.ModuloType behaviour, double precision)
        {
            // The midpoint splits the move into two equal halves with the same average speed a.
            // Starting at 0, speeds become 0, 2a, 0. Example: time 0 to 2 and path 0 to 4 give a =
            // 2 and speeds 0, 4, 0, a smooth start and stop.
            SpeedFunctionCreationAssistent sfca = new SpeedFunctionCreationAssistent();

            sfca.FPoly.Add(new Vector2D(starttime, startdistance));
            sfca.FPoly.Add(new Vector2D(0.5 * (starttime + endtime), 0.5 * (startdistance + enddistance)));
            sfca.FPoly.Add(new Vector2D(endtime, enddistance));
            sfca.SetSpeedAtVertexIndex(0, 0.0);
            sfca.GetSpeedFunction(out newspeedfunction, behaviour, precision);
        }

        /// <summary>
        /// Gets the speed function accelerate.
        /// </summary>
        /// <param name="newspeedfunction">The newspeedfunction.</param>
        /// <param name="startspeed">The startspeed.</param>
        /// <param name="starttime">The starttime.</param>
        /// <param name="endtime">The endtime.</param>
        /// <param name="startdistance">The startdistance.</param>
        /// <param name="enddistance">The enddistance.</param>
        /// <param name="behaviour">The behaviour.</param>
        /// <param name="precision">The precision.</param>
        public static void GetSpeedFunctionAccelerate(out PolygonFunction newspeedfunction, double startspeed, double starttime, double endtime, double startdistance, double enddistance, OrderedPolygon2D.ModuloType behaviour, double precision)
        {
            // The end speed follows as 2*average - startspeed. Example: time 0 to 1, path 0 to 10,
            // startspeed 0 gives end speed 20.
            SpeedFunctionCreationAssistent sfca = new SpeedFunctionCreationAssistent();

            sfca.FPoly.Add(new Vector2D(starttime, startdistance));
            sfca.FPoly.Add(new Vector2D(endtime, enddistance));
            sfca.SetSpeedAtVertexIndex(0, startspeed);
            sfca.GetSpeedFunction(out newspeedfunction, behaviour, precision);
        }

        /// <summary>
        /// Gets the speed function decelerate.
        /// </summary>
        /// <param name="newspeedfunction">The newspeedfunction.</param>
        /// <param name="endspeed">The endspeed.</param>
        /// <param name="starttime">The starttime.</param>
        /// <param name="endtime">The endtime.</param>
        /// <param name="startdistance">The startdistance.</param>
        /// <param name="enddistance">The enddistance.</param>
        /// <param name="behaviour">The behaviour.</param>
        /// <param name="precision">The precision.</param>
        public static void GetSpeedFunctionDecelerate(out PolygonFunction newspeedfunction, double endspeed, double starttime, double endtime, double startdistance, double enddistance, OrderedPolygon2D.ModuloType behaviour, double precision)
        {
            // Fixing vertex 1 makes GetSpeedFunction derive vertex 0 backwards: start speed =
            // 2*average - endspeed. Example: average 10 with endspeed 0 gives start speed 20.
            SpeedFunctionCreationAssistent sfca = new SpeedFunctionCreationAssistent();

            sfca.FPoly.Add(new Vector2D(starttime, startdistance));
            sfca.FPoly.Add(new Vector2D(endtime, enddistance));
            sfca.SetSpeedAtVertexIndex(1, endspeed);
            sfca.GetSpeedFunction(out newspeedfunction, behaviour, precision);
        }

        /// <summary>
        /// Sets the speed at vertex index.
        /// </summary>
        /// <param name="vindex">The vindex.</param>
        /// <param name="newspeed">The newspeed.</param>
        public void SetSpeedAtVertexIndex(int vindex, double newspeed)
        {
            // Only one vertex holds a given speed; the others are derived from it in
            // GetSpeedFunction. vindex must be below VertexCount.
            this.speedvindex = vindex;
            this.speed = newspeed;
        }

        /// <summary>
        /// Gets the average speed at time interval.
        /// </summary>
        /// <param name="intervalindex">Index of the interval.</param>
        /// <returns></returns>
        public double GetAverageSpeedAtTimeInterval(int intervalindex)
        {
            // Needs at least two vertices and an index of an existing interval, otherwise the
            // program logs and exits. Equal x values at both ends of the interval divide by zero.
            if (!(intervalindex >= 0 && intervalindex < this.FPoly.VertexCount - 1))
            {
                Misc.LogOutput("Fatal Error GetAverageSpeedAtTimeInterval: intervalindex < 0 || intervalindex >= GetVertexCount()-1\n");
                Misc.Exit();
            }
            // Slope of the path over the interval, meaning distance per time. Example: (0,0) to
            // (2,10) gives 5.
            return (this.FPoly.Vertex(intervalindex + 1).y - this.FPoly.Vertex(intervalindex).y) / (this.FPoly.Vertex(intervalindex + 1).x - this.FPoly.Vertex(intervalindex).x);
        }

        /// <summary>
        /// Gets the speed function.
        /// </summary>
        /// <param name="newspeedfunction">The newspeedfunction.</param>
        /// <param name="newbehaviour">The newbehaviour.</param>
        /// <param name="precision">The precision.</param>
        public void GetSpeedFunction(out PolygonFunction newspeedfunction, OrderedPolygon2D.ModuloType newbehaviour, double precision)
        {
            bool debug = false;
            int vi;
            double averagespeed;
            PolygonFunction hpoly = new PolygonFunction();
            MyArray<double> speedvalues = new MyArray<double>(this.FPoly.VertexCount);

            // Starts from the one given speed and derives the rest so each interval's linear speed
            // averages to its slope. This makes the integrated distance over every interval match
            // the polygon.
            speedvalues[this.speedvindex] = this.speed;
            for (vi = this.speedvindex; vi < this.FPoly.VertexCount - 1; vi++)
            {
                averagespeed = this.GetAverageSpeedAtTimeInterval(vi);
                // Reflects the previous speed about the average: v[i+1] = 2*avg - v[i]. Example:
                // avg 10 and v[i] 0 give 20, and the area over a unit interval is 10.
                speedvalues[vi + 1] = averagespeed - (speedvalues[vi] - averagespeed);
            }
            // Fills vertices before speedvindex by the same reflection, walking backwards.
            for (vi = this.speedvindex - 1; vi >= 0; vi--)
            {
                averagespeed = this.GetAverageSpeedAtTimeInterval(vi);
                speedvalues[vi] = averagespeed - (speedvalues[vi + 1] - averagespeed);
            }
            if (debug)
            {
                for (vi = 0; vi < this.FPoly.VertexCount; vi++)
                {
                    Misc.LogOutput(string.Format("speed at index {0} = {1}\t", vi, speedvalues[vi]));
                    if (vi < this.FPoly.VertexCount - 1)
                        Misc.LogOutput(string.Format("averagespeed at interval {0} = {1}\r\n", vi, this.GetAverageSpeedAtTimeInterval(vi)));
                    else
                        Misc.LogOutput("\r\n");
                }
            }
            // Builds a time/speed polygon on the same time points as FPoly.
            for (vi = 0; vi < this.FPoly.VertexCount; vi++)
                hpoly.Add(new Vector2D(this.FPoly.Vertex(vi).x, speedvalues[vi]));
            if (debug)
            {
                Misc.LogOutput("timespeedfunction:\r\n");
                hpoly.Print();
            }
            // Integrating from the first vertex's distance makes the result start at FPoly's
            // starting path value.
            hpoly.GetPrimitive(out newspeedfunction, this.FPoly.Vertex(0).y, precision);
            // The modulo behaviour is set on the result only, after integration.
            newspeedfunction.moduloType = newbehaviour;
        }

        /// <summary>
        /// Prints this instance.
        /// </summary>
        public void Print()
        {
            this.FPoly.Print();
            int vi;
            double averagespeed;
            MyArray<double> speedvalues = new MyArray<double>(this.FPoly.VertexCount);

            // Repeats GetSpeedFunction's speed derivation so the logged values match what it would
            // produce.
            speedvalues[this.speedvindex] = this.speed;
            for (vi = this.speedvindex; vi < this.FPoly.VertexCount - 1; vi++)
            {
                averagespeed = this.GetAverageSpeedAtTimeInterval(vi);
                speedvalues[vi + 1] = averagespeed - (speedvalues[vi] - averagespeed);
            }
            for (vi = this.speedvindex - 1; vi >= 0; vi--)
            {
                averagespeed = this.GetAverageSpeedAtTimeInterval(vi);
                speedvalues[vi] = averagespeed - (speedvalues[vi + 1] - averagespeed);
            }
            for (vi = 0; vi < this.FPoly.VertexCount; vi++)
            {
                Misc.LogOutput(string.Format("speed at index {0} = {1}\t", vi, speedvalues[vi]));
                if (vi < this.FPoly.VertexCount - 1)
                    Misc.LogOutput(string.Format("averagespeed at interval {0} = {1}\r\n", vi, this.GetAverageSpeedAtTimeInterval(vi)));
                else
                    Misc.LogOutput("\r\n");
            }
        }
    }

    /// <summary>
    /// represents a general parametric animated transformation path generator in transformation space
    /// </summary>
    abstract class PathAnimationGenerator : CopyPrintInterface
    {
        /// <summary>
        /// varible that represents time, can be increased or decreased
        /// </summary>
        private double time;
        public virtual double Time
        {
            get { return this.time; }
            set { this.time = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PathAnimationGenerator"/> class.
        /// </summary>
        public PathAnimationGenerator()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PathAnimationGenerator"/> class.
        /// </summary>
        /// <param name="s_pagenerator">The s_pagenerator.</param>
        public PathAnimationGenerator(PathAnimationGenerator s_pagenerator)
        {

        }
        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <param name="copy">The copy.</param>
        public virtual void Copy(out object copy)
        {
            copy = null;
        }

        /// <summary>
        /// Copies the specified new_pagenerator.
        /// </summary>
        /// <param name="copy">The copy.</param>
        public virtual void Copy(out PathAnimationGenerator copy)
        {
            copy = null;
        }

        /// <summary>
        /// Increases the time.
        /// </summary>
        /// <param name="dt">The dt.</param>
        public virtual void IncreaseTime(double dt)
        {
            this.Time += dt;
        }

        /// <summary>
        /// Gets the path animation.
        /// </summary>
        /// <param name="new_pathanimation">The new_pathanimation.</param>
        public virtual void GetPathAnimation(out PathAnimation new_pathanimation)
        {
            new_pathanimation = null;
        }

        /// <summary>
        /// Prints this instance.
        /// </summary>
        public virtual void Print()
        {
            Misc.LogOutput(string.Format("PathAnimationGenerator: Time = {0}\r\n", this.Time));
        }
    }

    /// <summary>
    /// represents a parametric animated variable transformation path in transformation space
    /// </summary>
    class PAGVariableTP : PathAnimationGenerator
    {
        /// <summary>
        /// variable that can be changed to create different curves
        /// </summary>
        public override double Time
        {
            // Time here is the generator variable itself. The base time field is bypassed, so
            // setting Time also updates the generator's chains.
            get
            {
                return this.TPGenerator.GeneratorVariable;
            }

            set
            {
                this.TPGenerator.GeneratorVariable = value;
            }
        }

        /// <summary>
        /// see ModuloType
        /// </summary>
        private OrderedPolygon3D.ModuloType modulotype;
        public OrderedPolygon3D.ModuloType moduloType
        {
            get { return this.modulotype; }
            set { this.modulotype = value; }
        }

        /// <summary>
        /// Precision angle for generation of flatpath
        /// </summary>
        private double pathangleprecision;
        public double PathAnglePrecision
        {
            get { return this.pathangleprecision; }
            set { this.pathangleprecision = value; }
        }

        /// <summary>
        /// generates zones of transformationpaths
        /// </summary>
        private TransformationPathGenerator tpgenerator;
        public TransformationPathGenerator TPGenerator
        {
            get { return this.tpgenerator; }
            set { this.tpgenerator = value; }
        }

        /// <summary>
        /// unit speed function
        /// </summary>
        private PolygonFunction unitspeedfunction;
        public PolygonFunction UnitSpeedFunction
        {
            get { return this.unitspeedfunction; }
            set { this.unitspeedfunction = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PAGVariableTP"/> class.
        /// </summary>
        public PAGVariableTP(TransformationPathGenerator s_tpgenerator, PolygonFunction s_unitspeedfunction, OrderedPolygon3D.ModuloType s_modulotype, double s_pathangleprecision)
        {
            this.TPGenerator = s_tpgenerator;
            this.UnitSpeedFunction = s_unitspeedfunction;
            this.moduloType = s_modulotype;
            this.PathAnglePrecision = s_pathangleprecision;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PAGVariableTP"/> class.
        /// </summary>
        /// <param name="s_pagvariable">The s_pagvariable.</param>
        public PAGVariableTP(PAGVariableTP s_pagvariable)
        {
            this.moduloType = s_pagvariable.moduloType;
            this.PathAnglePrecision = s_pagvariable.PathAnglePrecision;
            TransformationPathGenerator htpg;
            s_pagvariable.TPGenerator.Copy(out htpg);
            this.TPGenerator = htpg;
            // The unit speed function is shared by reference with the source, while the generator
            // is duplicated through its Copy. GetPathAnimation never alters the shared function.
            this.UnitSpeedFunction = s_pagvariable.UnitSpeedFunction;
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <param name="copy">The copy.</param>
        public override void Copy(out object copy)
        {
            copy = new PAGVariableTP(this);
        }

        /// <summary>
        /// Copies the specified new_pagenerator.
        /// </summary>
        /// <param name="copy">The copy.</param>
        public override void Copy(out PathAnimationGenerator copy)
        {
            copy = new PAGVariableTP(this);
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <param name="copy">The copy.</param>
        public virtual void Copy(out PAGVariableTP copy)
        {
            copy = new PAGVariableTP(this);
        }

        /// <summary>
        /// Increases the time.
        /// </summary>
        /// <param name="dt">The dt.</param>
        public override void IncreaseTime(double dt)
        {
            // Advances through the generator so its chains move with it. The base field would not
            // do that.
            this.TPGenerator.IncreaseGeneratorVariable(dt);
        }

        /// <summary>
        /// Gets the path animation.
        /// </summary>
        /// <param name="new_pathanimation">The new_pathanimation.</param>
        public override void GetPathAnimation(out PathAnimation new_pathanimation)
        {
            double newlength;
            TransformationPath newtp;
            this.TPGenerator.GetNewTransformationPath(out newtp, this.moduloType, this.PathAnglePrecision);
            // Works on a copy so the stored unit function is not scaled cumulatively on every
            // call.
            PolygonFunction localunitspeedfunction = new PolygonFunction(this.UnitSpeedFunction);
            newlength = newtp.Path1.Length;
            // Scales path values from unit length to the generated path's length. Example: a unit
            // curve reaching 1 becomes one reaching 3 for a path of length 3.
            localunitspeedfunction.MultiplyYCoordinatesWithFactor(newlength);
            new_pathanimation = new PathAnimation(newtp, localunitspeedfunction);
        }

        /// <summary>
        /// Prints this instance.
        /// </summary>
        public override void Print()
        {
            Misc.LogOutput("PAGVariableTP:\r\n");
            Misc.LogOutput(string.Format("time = {0}, modulotype = {1}, PathAnglePrecision = {2}\r\n", this.Time, this.moduloType, this.PathAnglePrecision));
            this.TPGenerator.Print();
            this.UnitSpeedFunction.Print();
        }
    }
}
