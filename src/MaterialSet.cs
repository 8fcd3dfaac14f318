using System.IO;
using Microsoft.Xna.Framework;

namespace MyGame
{
    /// <summary>
    /// The materials of a geometry, indexed by triangle attribute. Copies are deep, so that a piece
    /// can change its materials without changing those of another.
    /// </summary>
    class MaterialSet : MyList<Material>
    {
        public MaterialSet() : base() { }
        public MaterialSet(MaterialSet s_materialset) : base(s_materialset) { }

        public override void Copy(out object copy) { copy = new MaterialSet(this); }
        public override void Copy(out MyList<Material> copy) { copy = new MaterialSet(this); }
        public virtual void Copy(out MaterialSet copy) { copy = new MaterialSet(this); }

        public void Save(BinaryWriter writer)
        {
            writer.Write(Count);
            for (int i = 0; i < Count; i++) this[i].Save(writer);
        }

        /// <summary>
        /// Appends the saved materials.
        /// </summary>
        public void Load(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                Material material = new Material(Color.Black, Color.Black, Color.Black);
                material.Load(reader);
                Add(material);
            }
        }
    }
}
