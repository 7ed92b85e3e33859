// Stand-in for the in-house XNA port: namespace Microsoft.Xna.Framework.Graphics.PackedVector, which 004 imports
// without using a type of it; its interface is the one type here, so the namespace exists.
namespace Microsoft.Xna.Framework.Graphics.PackedVector
{
    public interface IPackedVector
    {
        Vector4 ToVector4();
        void PackFromVector4(Vector4 vector);
    }
}
