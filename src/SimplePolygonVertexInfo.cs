/*
 * Records index slots for one polygon vertex: its left and right edges and its rear-left,
 * rear-right and front diagonals. The default constructor sets all five to -1 as the unset value.
 * Both Copy overloads return a field-by-field copy, and Print writes nothing.
 */
namespace MyGame {
    class SimplePolygonVertexInfo {
        public int leftedgeindex;
        public int rightedgeindex;
        
        public int rearleftdiagonalindex;
        public int rearrightdiagonalindex;
        
        public int frontdiagonalindex;

        public SimplePolygonVertexInfo() {
            leftedgeindex = -1;
            rightedgeindex = -1;
            rearleftdiagonalindex = -1;
            rearrightdiagonalindex = -1;
            frontdiagonalindex = -1;
        }

        public SimplePolygonVertexInfo(SimplePolygonVertexInfo s_vinfo) {
            leftedgeindex = s_vinfo.leftedgeindex;
            rightedgeindex = s_vinfo.rightedgeindex;
            rearleftdiagonalindex = s_vinfo.rearleftdiagonalindex;
            rearrightdiagonalindex = s_vinfo.rearrightdiagonalindex;
            frontdiagonalindex = s_vinfo.frontdiagonalindex;
        }
        
        public virtual void Copy(out object copy) {
            copy = new SimplePolygonVertexInfo(this);
        }

        public virtual void Copy(out SimplePolygonVertexInfo copy) {
            copy = new SimplePolygonVertexInfo(this);
        }
        
        public virtual void Print() {
            return;
        }
    }
}
