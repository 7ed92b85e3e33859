// Stand-in for the in-house XNA port: Effect, BasicEffect and their techniques, passes and parameters. They keep
// the values set on them; Apply() is a no-op since drawing is a no-op in this stand-in.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public class EffectPass
    {
        public void Apply() { }
    }

    public class EffectPassCollection : IEnumerable<EffectPass>
    {
        readonly List<EffectPass> passes = new List<EffectPass>();

        internal EffectPassCollection(params EffectPass[] passes) { this.passes.AddRange(passes); }

        public EffectPass this[int index] { get { return passes[index]; } }

        public IEnumerator<EffectPass> GetEnumerator() { return passes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return passes.GetEnumerator(); }
    }

    public class EffectTechnique
    {
        internal EffectTechnique(string name)
        {
            Name = name;
            // Each technique gets a single pass here, whereas an XNA technique has the passes its
            // compiled effect declares.
            Passes = new EffectPassCollection(new EffectPass());
        }

        public string Name { get; private set; }
        public EffectPassCollection Passes { get; private set; }
    }

    public class EffectTechniqueCollection : IEnumerable<EffectTechnique>
    {
        readonly List<EffectTechnique> techniques = new List<EffectTechnique>();

        internal EffectTechniqueCollection(params EffectTechnique[] techniques) { this.techniques.AddRange(techniques); }

        /// <summary>Null for an unknown name, as XNA.</summary>
        public EffectTechnique this[string name] { get { return techniques.Find(t => t.Name == name); } }

        public IEnumerator<EffectTechnique> GetEnumerator() { return techniques.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return techniques.GetEnumerator(); }
    }

    /// <summary>Holds the last value set.</summary>
    public class EffectParameter
    {
        internal EffectParameter(string name) { Name = name; }

        public string Name { get; private set; }
        internal object Value { get; private set; }

        /// <summary>
        /// Replaces Value whatever the type, whereas XNA throws when the value does not match the
        /// parameter's declared type.
        /// </summary>
        public void SetValue(bool value) { Value = value; }
        public void SetValue(bool[] value) { Value = value; }
        public void SetValue(int value) { Value = value; }
        public void SetValue(int[] value) { Value = value; }
        public void SetValue(float value) { Value = value; }
        public void SetValue(float[] value) { Value = value; }
        public void SetValue(Matrix value) { Value = value; }
        public void SetValue(Matrix[] value) { Value = value; }
        public void SetValue(Quaternion value) { Value = value; }
        public void SetValue(Quaternion[] value) { Value = value; }
        public void SetValue(string value) { Value = value; }
        public void SetValue(Texture value) { Value = value; }
        public void SetValue(Vector2 value) { Value = value; }
        public void SetValue(Vector2[] value) { Value = value; }
        public void SetValue(Vector3 value) { Value = value; }
        public void SetValue(Vector3[] value) { Value = value; }
        public void SetValue(Vector4 value) { Value = value; }
        public void SetValue(Vector4[] value) { Value = value; }
    }

    /// <summary>A parameter is created on first use of its name.</summary>
    public class EffectParameterCollection
    {
        readonly Dictionary<string, EffectParameter> parameters = new Dictionary<string, EffectParameter>();

        public EffectParameter this[string name]
        {
            get
            {
                EffectParameter p;
                // Unlike XNA, which returns null for a name the effect lacks, any name yields a
                // parameter here.
                if (!parameters.TryGetValue(name, out p))
                    parameters[name] = p = new EffectParameter(name);
                return p;
            }
        }
    }

    public class Effect : GraphicsResource
    {
        protected Effect(GraphicsDevice graphicsDevice, params string[] techniqueNames)
        {
            EffectTechnique[] techniques = Array.ConvertAll(techniqueNames, n => new EffectTechnique(n));
            Techniques = new EffectTechniqueCollection(techniques);
            Parameters = new EffectParameterCollection();
            CurrentTechnique = techniques[0];
        }

        public EffectTechnique CurrentTechnique { get; set; }
        public EffectTechniqueCollection Techniques { get; private set; }
        public EffectParameterCollection Parameters { get; private set; }

        /// <summary>
        /// A shallow copy: the clone shares Parameters and Techniques with its source, unlike an
        /// XNA clone, which has its own.
        /// </summary>
        public virtual Effect Clone() { return (Effect)MemberwiseClone(); }
    }

    public class BasicEffect : Effect
    {
        public BasicEffect(GraphicsDevice device) : base(device, "BasicEffect")
        {
            World = Matrix.Identity; View = Matrix.Identity; Projection = Matrix.Identity;
            DiffuseColor = Vector3.One;
        }

        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public Vector3 DiffuseColor { get; set; }
        public Texture2D Texture { get; set; }
        public bool TextureEnabled { get; set; }
        public bool VertexColorEnabled { get; set; }
    }
}
