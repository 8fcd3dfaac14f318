/*
 * Holds a set of named double tolerances, each a public settable property, that geometry tests can
 * read instead of fixing their own limits. The default constructor gives every one a preset value,
 * and the copy constructor reads every one from another instance. Both Copy overloads go through
 * that copy constructor. Because all members are doubles, a copy shares no state with its source,
 * so changing a tolerance on one instance leaves the other unchanged.
 */
namespace MyGame
{
    class MyMathPrecision : CopyPrintInterface
    {
        // the member variables will be the only reference for distance, delta etc through all tests
	
        public double precisionDistanceVV
        {
            // These are auto-properties with no default of their own. A new property that is not
            // set in the default constructor starts at 0.0, and one left out of the copy
            // constructor is 0.0 in every copy. The setters accept any double, including zero or
            // negative values, without checking.
            get;
            set;
        }
        public double precisionDistanceLV
        {
            get;
            set;
        }
        public double precisionDistanceLL
        {
            get;
            set;
        }
        public double precisionDistanceLLS
        {
            get;
            set;
        }
        public double precisionDistancePP
        {
            get;
            set;
        }
        public double precisionDistanceLSLS
        {
            get;
            set;
        }
        public double precisionDistanceCV
        {
            get;
            set;
        }
        public double precisionIntersectionPL
        {
            get;
            set;
        }
        public double precisionIntersectionPLS
        {
            get;
            set;
        }
        public double precisionIntersectionPP
        {
            get;
            set;
        }
        public double precisionIntersectionTL
        {
            get;
            set;
        }
        public double precisionIntersectionTT
        {
            get;
            set;
        }
        public double precisionIsPointOnLineSegment
        {
            get;
            set;
        }
        public double precisionIsPointOnPolygonEdge
        {
            get;
            set;
        }
        public double precisionIsPointInsidePolygon
        {
            get;
            set;
        }
        public double precisionAreParallelLL
        {
            get;
            set;
        }
        public double precisionAreParallelPP
        {
            get;
            set;
        }
        public double precisionIntersectionLL
        {
            get;
            set;
        }
        public double precisionAngle
        {
            get;
            set;
        }
        public double precisionAngleWRTZ
        {
            get;
            set;
        }
        public double precisionAngleWRTAxis
        {
            get;
            set;
        }
        public double precisionPositiveAngleTT
        {
            get;
            set;
        }
        public double precisionAreEqualPP
        {
            get;
            set;
        }
        public double precisionAreTrianglesNeighbours
        {
            get;
            set;
        }
        public double precisionIsPointInsideAABox
        {
            get;
            set;
        }
        public double precisionCutPolygonWithPlane
        {
            get;
            set;
        }
        public double precisionGetBisectingPlane
        {
            get;
            set;
        }
        public double precisionPlaneSeperationTestAABoxToBox
        {
            get;
            set;
        }
        public double precisionPlaneSeperationTestBoxToBox
        {
            get;
            set;
        }
        public double precisionGet2DCoordinatesOfPointProjectionOnPlane
        {
            get;
            set;
        }
        public double precisionGet3DCoordinatesOf2DPointOnPlane
        {
            get;
            set;
        }
        public double precisionProjectVectorsOnPlaneAndTransformTo2DVectors
        {
            get;
            set;
        }
        public double precisionGetNumberOfPolygonEdgesPointIsOn
        {
            get;
            set;
        }
        public double precisionGetCylindricalDirectionCoordinates
        {
            get;
            set;
        }
        public double precisionGetGreatCircle
        {
            get;
            set;
        }
        public double precisionAreEqualMM
        {
            get;
            set;
        }
        public double precisionDoesLineIntersectLowerXFace
        {
            get;
            set;
        }
        public double precisionDoesLineIntersectHigherXFace
        {
            get;
            set;
        }
        public double precisionDoesLineIntersectLowerYFace
        {
            get;
            set;
        }
        public double precisionDoesLineIntersectHigherYFace
        {
            get;
            set;
        }
        public double precisionDoesLineIntersectLowerZFace
        {
            get;
            set;
        }
        public double precisionDoesLineIntersectHigherZFace
        {
            get;
            set;
        }

        public MyMathPrecision()
        {
            // 0.0001 is the default for most tolerances; the ones set to other values are noted
            // where they occur below.
            precisionDistanceVV = 0.0001;
            precisionDistanceLV = 0.0001;
            precisionDistanceLL = 0.0001;
            precisionDistanceLLS = 0.0001;
            precisionDistancePP = 0.0001;
            precisionDistanceLSLS = 0.0001;
            precisionDistanceCV = 0.0001;
            precisionIntersectionPL = 0.0001;
            precisionIntersectionPLS = 0.0001;
            precisionIntersectionPP = 0.0001;
            precisionIntersectionTL = 0.0001;
            precisionIntersectionTT = 0.0001;
            precisionIsPointOnLineSegment = 0.0001;
            precisionIsPointOnPolygonEdge = 0.0001;
            precisionIsPointInsidePolygon = 0.0001;
            precisionAreParallelLL = 0.0001;
            precisionAreParallelPP = 0.0001;
            precisionIntersectionLL = 0.0001;
            // precisionAngle is ten times tighter at 0.00001, while the three angle-named
            // tolerances after it keep 0.0001.
            precisionAngle = 0.00001;
            precisionAngleWRTZ = 0.0001;
            precisionAngleWRTAxis = 0.0001;
            precisionPositiveAngleTT = 0.0001;
            precisionAreEqualPP = 0.0001;
            precisionAreTrianglesNeighbours = 0.0001;
            precisionIsPointInsideAABox = 0.0001;
            // precisionCutPolygonWithPlane is ten times looser than the common default, at 0.001.
            precisionCutPolygonWithPlane = 0.001;
            precisionGetBisectingPlane = 0.0001;
            // Both plane separation tests use 0.00001.
            precisionPlaneSeperationTestAABoxToBox = 0.00001;
            precisionPlaneSeperationTestBoxToBox = 0.00001;
            // The two conversions between plane and 2D coordinates use 0.001, but the vector
            // projection right after them is a hundred times tighter at 0.00001.
            precisionGet2DCoordinatesOfPointProjectionOnPlane = 0.001;
            precisionGet3DCoordinatesOf2DPointOnPlane = 0.001;
            precisionProjectVectorsOnPlaneAndTransformTo2DVectors = 0.00001;
            precisionGetNumberOfPolygonEdgesPointIsOn = 0.0001;
            precisionGetCylindricalDirectionCoordinates = 0.0001;
            precisionGetGreatCircle = 0.0001;
            // precisionAreEqualMM and all six line-face tests below use 0.00001.
            precisionAreEqualMM = 0.00001;
            precisionDoesLineIntersectLowerXFace = 0.00001;
            precisionDoesLineIntersectHigherXFace = 0.00001;
            precisionDoesLineIntersectLowerYFace = 0.00001;
            precisionDoesLineIntersectHigherYFace = 0.00001;
            precisionDoesLineIntersectLowerZFace = 0.00001;
            precisionDoesLineIntersectHigherZFace = 0.00001;
        }

        public MyMathPrecision(MyMathPrecision s_precision)
        {
            // Every property is copied one by one, so this list must match the property list
            // above; any property missing here is 0.0 in the copy.
            precisionDistanceVV = s_precision.precisionDistanceVV;
            precisionDistanceLV = s_precision.precisionDistanceLV;
            precisionDistanceLL = s_precision.precisionDistanceLL;
            precisionDistanceLLS = s_precision.precisionDistanceLLS;
            precisionDistancePP = s_precision.precisionDistancePP;
            precisionDistanceLSLS = s_precision.precisionDistanceLSLS;
            precisionDistanceCV = s_precision.precisionDistanceCV;
            precisionIntersectionPL = s_precision.precisionIntersectionPL;
            precisionIntersectionPLS = s_precision.precisionIntersectionPLS;
            precisionIntersectionPP = s_precision.precisionIntersectionPP;
            precisionIntersectionTL = s_precision.precisionIntersectionTL;
            precisionIntersectionTT = s_precision.precisionIntersectionTT;
            precisionIsPointOnLineSegment = s_precision.precisionIsPointOnLineSegment;
            precisionIsPointOnPolygonEdge = s_precision.precisionIsPointOnPolygonEdge;
            precisionIsPointInsidePolygon = s_precision.precisionIsPointInsidePolygon;
            precisionAreParallelLL = s_precision.precisionAreParallelLL;
            precisionAreParallelPP = s_precision.precisionAreParallelPP;
            precisionIntersectionLL = s_precision.precisionIntersectionLL;
            precisionAngle = s_precision.precisionAngle;
            precisionAngleWRTZ = s_precision.precisionAngleWRTZ;
            precisionAngleWRTAxis = s_precision.precisionAngleWRTAxis;
            precisionPositiveAngleTT = s_precision.precisionPositiveAngleTT;
            precisionAreEqualPP = s_precision.precisionAreEqualPP;
            precisionAreTrianglesNeighbours = s_precision.precisionAreTrianglesNeighbours;
            precisionIsPointInsideAABox = s_precision.precisionIsPointInsideAABox;
            precisionCutPolygonWithPlane = s_precision.precisionCutPolygonWithPlane;
            precisionGetBisectingPlane = s_precision.precisionGetBisectingPlane;
            precisionPlaneSeperationTestAABoxToBox = s_precision.precisionPlaneSeperationTestAABoxToBox;
            precisionPlaneSeperationTestBoxToBox = s_precision.precisionPlaneSeperationTestBoxToBox;
            precisionGet2DCoordinatesOfPointProjectionOnPlane = s_precision.precisionGet2DCoordinatesOfPointProjectionOnPlane;
            precisionGet3DCoordinatesOf2DPointOnPlane = s_precision.precisionGet3DCoordinatesOf2DPointOnPlane;
            precisionProjectVectorsOnPlaneAndTransformTo2DVectors = s_precision.precisionProjectVectorsOnPlaneAndTransformTo2DVectors;
            precisionGetNumberOfPolygonEdgesPointIsOn = s_precision.precisionGetNumberOfPolygonEdgesPointIsOn;
            precisionGetCylindricalDirectionCoordinates = s_precision.precisionGetCylindricalDirectionCoordinates;
            precisionGetGreatCircle = s_precision.precisionGetGreatCircle;
            precisionAreEqualMM = s_precision.precisionAreEqualMM;
            precisionDoesLineIntersectLowerXFace = s_precision.precisionDoesLineIntersectLowerXFace;
            precisionDoesLineIntersectHigherXFace = s_precision.precisionDoesLineIntersectHigherXFace;
            precisionDoesLineIntersectLowerYFace = s_precision.precisionDoesLineIntersectLowerYFace;
            precisionDoesLineIntersectHigherYFace = s_precision.precisionDoesLineIntersectHigherYFace;
            precisionDoesLineIntersectLowerZFace = s_precision.precisionDoesLineIntersectLowerZFace;
            precisionDoesLineIntersectHigherZFace = s_precision.precisionDoesLineIntersectHigherZFace;
        }


        //CopyPrintInterface members

        public virtual void Copy(out object copy)
        {
            // Both Copy overloads return a new instance built by the copy constructor, carrying
            // the same tolerance values.
            copy = new MyMathPrecision(this);
        }

        public virtual void Copy(out MyMathPrecision copy)
        {
            copy = new MyMathPrecision(this);
        }

        /// <summary>
        /// The body is empty, so calling Print on an instance produces no log output.
        /// </summary>
        public virtual void Print()
        {
        }
    }
}
