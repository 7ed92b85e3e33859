/*
 * Holds one named shader parameter value with a tag saying which type it has, so a value can be
 * stored now and applied to an Effect later. Each SetValue overload records the tag and writes the
 * matching property; SetParameterToShader looks the parameter up by Name in the given effect and
 * sends only the property the tag selects. Properties of other types keep earlier values but are
 * ignored once the tag changes. Before any SetValue call the tag is Bool, the enum's first member,
 * and Bool is false.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared.Graphics
{
    /// <summary>
    /// Pair parameter name used by the GenericShaderRenderable. 
    /// </summary>
    public class PairParameterName
    {
        /// <summary>
        /// Builds a pair between a shader variable and its value.
        /// </summary>
        /// <param name="name">The name of the value in the shader.</param>
        public PairParameterName(string name)
        {
            // Only the name is set; the value stays at its default until a SetValue overload is
            // called.
            Name = name;
        }

        /// <summary>
        /// The name of the value in the shader.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The type of variable, used internally.
        /// </summary>
        public ParameterType Type { get; private set; }

        // Parameter values and sets 
        public bool Bool { get; private set; }

        /// <summary>
        /// Array properties keep the caller's array by reference, so changes made to it later are
        /// what SetParameterToShader sends.
        /// </summary>
        public bool[] BoolArray { get; private set; }

        public float Float { get; private set; }

        public float[] FloatArray { get; private set; }

        public int Int { get; private set; }

        public int[] IntArray { get; private set; }

        /// <summary>
        /// Matrix, vectors and Quaternion are value types, so SetValue stores a copy and later
        /// changes to the caller's variable are not seen.
        /// </summary>
        public Matrix Matrix { get; private set; }

        public Matrix[] MatrixArray { get; private set; }

        public Quaternion Quaternion { get; private set; }

        public Quaternion[] QuaternionArray { get; private set; }

        public string String { get; private set; }

        public Texture2D Texture { get; private set; }

        public Vector2 Vector2 { get; private set; }

        public Vector2[] Vector2Array { get; private set; }

        public Vector3 Vector3 { get; private set; }

        public Vector3[] Vector3Array { get; private set; }

        public Vector4 Vector4 { get; private set; }

        public Vector4[] Vector4Array { get; private set; }

        /// <summary>
        /// Sets this parameter to the effect or shader, given the current value.
        /// </summary>
        /// <param name="effect"></param>
        public void SetParameterToShader(Effect effect)
        {
            // The lookup runs on every call, so Name may change between calls and the same pair
            // can be applied to several effects.
            EffectParameter shaderParam = effect.Parameters[Name];

            // The most recent SetValue decides which value reaches the shader; for example
            // SetValue(2f) followed by SetValue(true) sends true.
            switch (Type)
            {
                // Every enum member has its own case, each forwarding to the effect parameter's
                // SetValue overload of the same type.
                case ParameterType.Bool:
                    shaderParam.SetValue(Bool);
                    break;
                case ParameterType.BoolArray:
                    shaderParam.SetValue(BoolArray);
                    break;
                case ParameterType.Float:
                    shaderParam.SetValue(Float);
                    break;
                case ParameterType.FloatArray:
                    shaderParam.SetValue(FloatArray);
                    break;
                case ParameterType.Int:
                    shaderParam.SetValue(Int);
                    break;
                case ParameterType.IntArray:
                    shaderParam.SetValue(IntArray);
                    break;
                case ParameterType.Matrix:
                    shaderParam.SetValue(Matrix);
                    break;
                case ParameterType.MatrixArray:
                    shaderParam.SetValue(MatrixArray);
                    break;
                case ParameterType.Quaternion:
                    shaderParam.SetValue(Quaternion);
                    break;
                case ParameterType.QuaternionArray:
                    shaderParam.SetValue(QuaternionArray);
                    break;
                case ParameterType.String:
                    shaderParam.SetValue(String);
                    break;
                case ParameterType.Texture:
                    shaderParam.SetValue(Texture);
                    break;
                case ParameterType.Vector2:
                    shaderParam.SetValue(Vector2);
                    break;
                case ParameterType.Vector2Array:
                    shaderParam.SetValue(Vector2Array);
                    break;
                case ParameterType.Vector3:
                    shaderParam.SetValue(Vector3);
                    break;
                case ParameterType.Vector3Array:
                    shaderParam.SetValue(Vector3Array);
                    break;
                case ParameterType.Vector4:
                    shaderParam.SetValue(Vector4);
                    break;
                case ParameterType.Vector4Array:
                    shaderParam.SetValue(Vector4Array);
                    break;
                // Reached only by a tag outside the declared members, which the SetValue overloads
                // never produce.
                default:
                    Debug.Assert(false, "Invalid parameter type");
                    break;
            }
        }

        #region Overloads for SetValue
        /// <summary>
        /// Each overload sets tag and value together, and Type is written nowhere else, so the two
        /// stay consistent.
        /// </summary>
        public void SetValue(bool val)
        {
            Type = ParameterType.Bool;
            Bool = val;
        }

        public void SetValue(bool[] val)
        {
            Type = ParameterType.BoolArray;
            BoolArray = val;
        }

        /// <summary>
        /// A double argument does not bind to any overload without a cast, so literals need the f
        /// suffix to be stored as Float.
        /// </summary>
        public void SetValue(float val)
        {
            Type = ParameterType.Float;
            Float = val;
        }

        public void SetValue(float[] val)
        {
            Type = ParameterType.FloatArray;
            FloatArray = val;
        }

        /// <summary>
        /// Int and Float are separate tags, so SetValue(1) and SetValue(1f) reach different
        /// SetValue overloads on the effect parameter.
        /// </summary>
        public void SetValue(int val)
        {
            Type = ParameterType.Int;
            Int = val;
        }

        public void SetValue(int[] val)
        {
            Type = ParameterType.IntArray;
            IntArray = val;
        }

        public void SetValue(Matrix val)
        {
            Type = ParameterType.Matrix;
            Matrix = val;
        }

        public void SetValue(Matrix[] val)
        {
            Type = ParameterType.MatrixArray;
            MatrixArray = val;
        }

        public void SetValue(Quaternion val)
        {
            Type = ParameterType.Quaternion;
            Quaternion = val;
        }

        public void SetValue(Quaternion[] val)
        {
            Type = ParameterType.QuaternionArray;
            QuaternionArray = val;
        }

        public void SetValue(string val)
        {
            Type = ParameterType.String;
            String = val;
        }

        /// <summary>
        /// The Texture tag covers only Texture2D values.
        /// </summary>
        public void SetValue(Texture2D val)
        {
            Type = ParameterType.Texture;
            Texture = val;
        }

        public void SetValue(Vector2 val)
        {
            Type = ParameterType.Vector2;
            Vector2 = val;
        }

        /// <summary>
        /// Like the other array overloads, a null array is stored as is and still changes the tag.
        /// </summary>
        public void SetValue(Vector2[] val)
        {
            Type = ParameterType.Vector2Array;
            Vector2Array = val;
        }

        public void SetValue(Vector3 val)
        {
            Type = ParameterType.Vector3;
            Vector3 = val;
        }

        public void SetValue(Vector3[] val)
        {
            Type = ParameterType.Vector3Array;
            Vector3Array = val;
        }

        public void SetValue(Vector4 val)
        {
            Type = ParameterType.Vector4;
            Vector4 = val;
        }

        public void SetValue(Vector4[] val)
        {
            Type = ParameterType.Vector4Array;
            Vector4Array = val;
        }
        #endregion

        /// <summary>
        /// Nested in this class with one member per SetValue overload; Bool is first, so it is the
        /// default tag.
        /// </summary>
        public enum ParameterType
        {
            Bool,
            BoolArray,
            Float,
            FloatArray,
            Int,
            IntArray,
            Matrix,
            MatrixArray,
            Quaternion,
            QuaternionArray,
            String,
            Texture,
            Vector2,
            Vector2Array,
            Vector3,
            Vector3Array,
            Vector4,
            Vector4Array
        }
    }
}
