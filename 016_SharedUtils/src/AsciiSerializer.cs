/*
 * Writes an object graph to a text file as lines of the form name "value", recursing by
 * reflection. Serialize opens the file, keeps the writer in a field and hands the root to
 * DoSerialize under the name "Root". DoSerialize picks a branch by runtime type. Scalars are
 * written directly, while vectors, quaternions, matrices, lists and other objects are split into
 * named children through recursive calls. Plain objects are wrapped in a name line and braces, and
 * their members are written with bare member names, so nesting shows only through the braces.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Collections;
using Microsoft.Xna.Framework;

namespace Shared.Utils
{
    /// <summary>
    /// This class is used to serialize an ascii version of the given object into a file, the resulting file will be 
    /// a kind of qvm kode that can be used to rebuild the serialized object.
    /// </summary>
    public class AsciiSerializer
    {
        private string filename;
        /// <summary>
        /// The file and writer exist only during one Serialize call, and DoSerialize writes through
        /// writer, so DoSerialize must not run outside Serialize.
        /// </summary>
        private FileStream file;
        private StreamWriter writer;
        private object serializedObject;

        public AsciiSerializer() { }

        /// <summary>
        /// Serialize the given object into a text file
        /// </summary>
        /// <param name="obj"></param>
        public void Serialize(object obj, string filename)
        {
            this.filename = filename;
            this.serializedObject = obj;
            try
            {
                // FileMode.Create truncates an existing file, so a failure part-way leaves a
                // partly written file rather than the old contents.
                file = new FileStream(filename, FileMode.Create);
                writer = new StreamWriter(file);
                DoSerialize(serializedObject, "Root");
            }
            catch (Exception ex)
            {
                Log.WriteLine("Error trying to serialize to the given object " + obj.ToString() + " to this file " + filename);
                Log.WriteLine(ex.ToString());
            }
            finally
            {
                // Closing the writer flushes buffered lines to the stream. The fields are then
                // cleared so the instance keeps no handle or object reference between calls.
                if (writer != null)
                {
                    writer.Close();
                }
                if (file != null)
                {
                    file.Close();
                }
                this.file = null;
                this.writer = null;
                this.serializedObject = null;
            }
        }

        private void DoSerialize(object obj, string name)
        {
            // A null value writes no line at all, so its name is absent from the output rather
            // than marked empty.
            if (obj == null)
            {
                return;
            }

            Type type = obj.GetType();
            
            // Type checks compare exact runtime types. Enums are tested before the numeric types
            // because an enum's type never equals typeof(int).
            if(type == typeof(Boolean))
            {
                bool b = (bool)obj;
                // A field Visible set to true gives the line: Visible "1".
                string val = b ? "\"1\"" : "\"0\"";
                string value = name + " " + val;
                writer.WriteLine(value);
            }
            else if(type.IsEnum)
            {
                // The enum is written as its integer value, not its member name.
                int enumValue = (int)obj;
                string str = name + " \"" + enumValue.ToString() + "\"";
                writer.WriteLine(str);
            }       
            else if(type == typeof(int) || type == typeof(UInt32) || type == typeof(float) || type == typeof(string)
                || type == typeof(double) || type == typeof(long) || type == typeof(short) || type == typeof(byte))
            {
                // ToString uses the current culture, so a float or double may be written with a
                // comma as the decimal separator on some machines.
                string val = name + " \"" + obj.ToString() + "\"";
                writer.WriteLine(val);
            }
            else if(type == typeof(Color))
            {
                Color c = (Color)obj;
                UInt32 A = (UInt32)c.A << 24;
                UInt32 R = (UInt32)c.R << 16;
                UInt32 G = (UInt32)c.G << 8;
                UInt32 B = (UInt32)(c.B);
                // Packs the channels into one ARGB integer with alpha in the top byte; e.g. A=255,
                // R=0, G=128, B=0 gives 0xFF008000, written as "4278222848".
                UInt32 final = A | R | G | B;
                string val = name + " \"" + final.ToString()  + "\"";
                writer.WriteLine(val);
            }
            else if(type == typeof(Vector2))
            {
                Vector2 v = (Vector2)obj;
                // Components go through the float branch with a lower-case suffix; e.g. a Vector2
                // named pos writes pos.x "1.5" and pos.y "2".
                DoSerialize(v.X, name + ".x");
                DoSerialize(v.Y, name + ".y");
            }
            else if(type == typeof(Vector3))
            {
                Vector3 v = (Vector3)obj;
                DoSerialize(v.X, name + ".x");
                DoSerialize(v.Y, name + ".y");
                DoSerialize(v.Z, name + ".z");
            }
            else if(type == typeof(Vector4))
            {
                Vector4 v = (Vector4)obj;
                DoSerialize(v.X, name + ".x");
                DoSerialize(v.Y, name + ".y");
                DoSerialize(v.Z, name + ".z");
                DoSerialize(v.W, name + ".w");
            }
            else if(type == typeof(Quaternion))
            {
                Quaternion q = (Quaternion)obj;
                DoSerialize(q.X, name + ".x");
                DoSerialize(q.Y, name + ".y");
                DoSerialize(q.Z, name + ".z");
                DoSerialize(q.W, name + ".w");
            }
            else if(type == typeof(Matrix))
            {
                Matrix m = (Matrix)obj;
                SerializeMatrix(m, name);
            }      
            else if (obj is IList)
            {
                // we consider it as a list giving it's elements their proper index
                IList list = obj as IList;
                // Lists write their count first as name.length, then each element as name[i]; e.g.
                // a two-item list named Items gives Items.length, Items[0] and Items[1]. Arrays
                // take this branch too, since they implement IList, while strings were handled
                // above.
                string newName = name + ".length";
                int length = list.Count;
                DoSerialize(length, newName);
                for(int i = 0; i < list.Count; ++i)
                {
                    string actualName = name + "[" + i + "]";
                    DoSerialize(list[i], actualName);
                }
            }     
            else
            {
                // assumed it's a generic object, write it out and iterate through it's field & properties
                // to recursively write them out. ignore static fields.
                writer.WriteLine(name);
                // Any other type is written as a block: its name, an opening brace, its members
                // and a closing brace. Members use only their own names, not the parent path.
                writer.WriteLine("{");
                // GetFields and GetProperties with no binding flags return public members only,
                // including public static fields, which are filtered out below.
                FieldInfo[] fields = type.GetFields();
                PropertyInfo[] properties = type.GetProperties();
                 
                foreach(var fieldInfo in fields)
                {
                    if(fieldInfo.IsPublic == true && fieldInfo.IsStatic == false)
                    {
                        object val = fieldInfo.GetValue(obj);
                        DoSerialize(val, fieldInfo.Name); 
                    }
                }

                foreach(var propInfo in properties)
                {
                    // A property is skipped unless it is both readable and writable and is not an
                    // indexer, since an indexer's GetValue would need index arguments.
                    if(propInfo.CanRead == false || propInfo.CanWrite == false || propInfo.GetIndexParameters().Length > 0)
                    {
                        continue;
                    }
                    MethodInfo[] accessors = propInfo.GetAccessors();
                    // GetAccessors with no arguments returns only public accessors, so two results
                    // mean both getter and setter are public.
                    if(accessors.Length >= 2 && accessors[0].IsPublic && accessors[1].IsPublic)
                    {
                        object val = propInfo.GetValue(obj, null);
                        DoSerialize(val, propInfo.Name);
                    }        
                }
                writer.WriteLine("}");
            }
        }

        /// <summary>
        /// Writes all 16 elements in row order, naming each by row and column; e.g. a matrix named
        /// World yields World(1,1) through World(4,4).
        /// </summary>
        private void SerializeMatrix(Matrix m, string name)
        {
            string n = name + "(1,1)";
            DoSerialize(m.M11, n);
            n = name + "(1,2)";
            DoSerialize(m.M12, n);
            n = name + "(1,3)";
            DoSerialize(m.M13, n);
            n = name + "(1,4)";
            DoSerialize(m.M14, n);

            n = name + "(2,1)";
            DoSerialize(m.M21, n);
            n = name + "(2,2)";
            DoSerialize(m.M22, n);
            n = name + "(2,3)";
            DoSerialize(m.M23, n);
            n = name + "(2,4)";
            DoSerialize(m.M24, n);

            n = name + "(3,1)";
            DoSerialize(m.M31, n);
            n = name + "(3,2)";
            DoSerialize(m.M32, n);
            n = name + "(3,3)";
            DoSerialize(m.M33, n);
            n = name + "(3,4)";
            DoSerialize(m.M34, n);

            n = name + "(4,1)";
            DoSerialize(m.M41, n);
            n = name + "(4,2)";
            DoSerialize(m.M42, n);
            n = name + "(4,3)";
            DoSerialize(m.M43, n);
            n = name + "(4,4)";
            DoSerialize(m.M44, n);
        }
    }
}
