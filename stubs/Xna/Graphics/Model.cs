// Stand-in for the in-house XNA port: Model, ModelMesh, ModelMeshPart, ModelBone (the members 013's
// ModelRenderHelper calls; no loader builds a Model here, so they only hold what they are given).
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public class ModelBone
    {
        public int Index { get; internal set; }
        public ModelBone Parent { get; internal set; }
        public Matrix Transform { get; set; }
    }

    public class ModelMeshPart
    {
        public Effect Effect { get; set; }
    }

    public class ModelMesh
    {
        public ModelMesh() { Effects = new List<Effect>(); MeshParts = new List<ModelMeshPart>(); }

        public ModelBone ParentBone { get; internal set; }
        public List<Effect> Effects { get; private set; }
        public List<ModelMeshPart> MeshParts { get; private set; }

        public void Draw() { }
    }

    public class Model
    {
        public Model() { Bones = new List<ModelBone>(); Meshes = new List<ModelMesh>(); }

        public List<ModelBone> Bones { get; private set; }
        public List<ModelMesh> Meshes { get; private set; }

        /// <summary>Each bone's transform times its parents' (bones are ordered parents first).</summary>
        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            for (int i = 0; i < Bones.Count; i++)
            {
                ModelBone bone = Bones[i];
                destinationBoneTransforms[i] = bone.Parent == null
                    ? bone.Transform
                    : bone.Transform * destinationBoneTransforms[bone.Parent.Index];
            }
        }
    }
}
