namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Provides a set of methods that can compile or assemble Direct3D objects from source into bytecode.
    /// </summary>
    public static class ShaderCompiler
    {
    }
}
