using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Shared.Particles;
using Shared.Utils;

namespace Graphics
{
    /// <summary>
    /// A system descriptor manager that also adds stuff for the AlviTra.
    /// </summary>
    public class FXSystemDescManager : ParticleSystemDescManager
    {
        /// <summary>
        /// Shape written to and read from the XML file; the three lists are serialized as one
        /// document, so renaming a field changes the file format.
        /// </summary>
        public class SaveInfo
        {
            public List<ParticleSystemDesc> particleSystems;
            public List<MatrixDesc> matrices;
            public List<WaveSystemDesc> waveSystems;
        }

        /// <summary>
        /// Only the matrix and wave lists are created here; the particle list comes from the base
        /// class.
        /// </summary>
        public FXSystemDescManager()
        {
            matrices = new List<MatrixDesc>();
            waveSystems = new List<WaveSystemDesc>();
        }

        /// <summary>
        /// The singleton instance casted to FXSystemDescManager
        /// </summary>
        public static FXSystemDescManager FXInstance
        {
            // Null when the singleton was never created or was created as the base manager rather
            // than through this class's Create.
            get { return instance as FXSystemDescManager; }
        }

        /// <summary>
        /// Returns the number of matrix systems
        /// </summary>
        public int NumMatrixSystems
        {
            get { return matrices.Count; }
        }

        /// <summary>
        /// Returns the matrix systems
        /// </summary>
        public ReadOnlyCollection<MatrixDesc> MatrixSystems
        {
            // A new read-only wrapper on every call; it reflects later changes to the list but
            // cannot change it.
            get { return new ReadOnlyCollection<MatrixDesc>(matrices); }
        }

        /// <summary>
        /// Returns the number of wave systems
        /// </summary>
        public int NumWaveSystems
        {
            get { return waveSystems.Count; }
        }

        /// <summary>
        /// Returns the wave systems
        /// </summary>
        public ReadOnlyCollection<WaveSystemDesc> WaveSystems
        {
            // Same as MatrixSystems: a fresh read-only view over the live list on every call.
            get { return new ReadOnlyCollection<WaveSystemDesc>(waveSystems); }
        }

        /// List of particle systems (without ponds) for making a list that guarantees each element has a valid name.
        [XmlIgnore]
        public List<ParticleSystemDesc> ListParticleSystems
        {
            get
            {
                // Built anew on each read, so adding to the returned list does not change the
                // manager.
                var list = new List<ParticleSystemDesc>(this.systems.Count);
                for (int i = 0; i < this.systems.Count; ++i)
                {
                    // Don't add ponds among the systems!
                    if (!(systems[i] is PondDesc))
                        list.Add(systems[i]);
                }
                return list;
            }
            set
            {
                // Setting this property has no effect beyond the assert; the value is dropped.
                Debug.Assert(false, "Not really implemented. It's only used in the ASCII serializer!");
            }
        }

        /// List of particle systems (only ponds) for making a list that guarantees each element has a valid name.
        [XmlIgnore]
        public List<PondDesc> ListPonds
        {
            get
            {
                // Capacity is the full system count even though only ponds are copied, so it may
                // be oversized.
                List<PondDesc> list = new List<PondDesc>(this.systems.Count);
                for (int i = 0; i < this.systems.Count; ++i)
                {
                    // Only add ponds among the systems!
                    if (systems[i] is PondDesc)
                        list.Add(systems[i] as PondDesc);
                }
                return list;
            }
            set
            {
                Debug.Assert(false, "Not really implemented. It's only used in the ASCII serializer!");
            }
        }

        /// List of particle systems (only matrices) for making a list that guarantees each element has a valid name.
        [XmlIgnore]
        public List<MatrixDesc> ListMatrices
        {
            get
            {
                // Unlike the particle lists, this returns the live list, so changes to it change
                // the manager.
                return this.matrices;
            }
            set
            {
                Debug.Assert(false, "Not really implemented. It's only used in the ASCII serializer!");
            }
        }

        /// List of particle systems (only wave systems) for making a list that guarantees each element has a valid name.
        [XmlIgnore]
        public List<WaveSystemDesc> ListWaveSystems
        {
            get
            {
                // Returns the live list, like ListMatrices, not a copy.
                return this.waveSystems;
            }
            set
            {
                Debug.Assert(false, "Not really implemented. It's only used in the ASCII serializer!");
            }
        }


        /// <summary>
        /// Gets the matrix system descr at position "index"
        /// </summary>
        public MatrixDesc GetMatrixSystemDesc(int index)
        {
            // Out-of-range indices, negative ones included, give null instead of throwing.
            if (index >= 0 && index < matrices.Count)
            {
                return matrices[index];
            }
            return null;
        }

        /// <summary>
        /// Gets the matrix system descr with name "name"
        /// </summary>
        public MatrixDesc GetMatrixSystemDesc(string name)
        {
            // Linear search that returns the first match, so with duplicate names later entries
            // are never found by name.
            foreach (MatrixDesc matrixDesc in matrices)
            {
                if (matrixDesc.Name == name)
                {
                    return matrixDesc;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a new matrix system desc
        /// </summary>
        public void AddMatrixSystem(MatrixDesc desc)
        {
            // No duplicate or null check; the same desc can be added twice.
            matrices.Add(desc);
        }

        /// <summary>
        /// Removes the matrix system desc
        /// </summary>
        public void RemoveMatrixSystemDesc(MatrixDesc system)
        {
            // Removes only the first occurrence; an absent desc is ignored.
            matrices.Remove(system);
        }

        /// <summary>
        /// Removes the matrix system desc with the specified name
        /// </summary>
        public void RemoveMatrixSystemDesc(string name)
        {
            MatrixDesc desc = GetMatrixSystemDesc(name);
            // Asserts in debug builds; in release a missing name is silently ignored.
            Debug.Assert(desc != null, "Trying to remove particle system with name: " + name + " but it doesn't exist");
            if (desc != null)
                RemoveMatrixSystemDesc(desc);
        }

        /// <summary>
        /// Gets the wave system descr at position "index"
        /// </summary>
        public WaveSystemDesc GetWaveSystemDesc(int index)
        {
            // Out-of-range indices give null instead of throwing.
            if (index >= 0 && index < waveSystems.Count)
            {
                return waveSystems[index];
            }
            return null;
        }

        /// <summary>
        /// Gets the wave system descr with name "name"
        /// </summary>
        public WaveSystemDesc GetWaveSystemDesc(string name)
        {
            // First match wins; later systems with the same name cannot be reached by name.
            foreach (WaveSystemDesc matrixDesc in waveSystems)
            {
                if (matrixDesc.Name == name)
                {
                    return matrixDesc;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a new wave system desc
        /// </summary>
        public void AddWaveSystem(WaveSystemDesc desc)
        {
            waveSystems.Add(desc);
        }

        /// <summary>
        /// Removes the wave system desc
        /// </summary>
        public void RemoveWaveSystemDesc(WaveSystemDesc system)
        {
            waveSystems.Remove(system);
        }

        /// <summary>
        /// Removes the wave system desc with the specified name
        /// </summary>
        public void RemoveWaveSystemDesc(string name)
        {
            WaveSystemDesc desc = GetWaveSystemDesc(name);
            // A missing name only asserts in debug builds and is ignored in release.
            Debug.Assert(desc != null, "Trying to remove wave system with name: " + name + " but it doesn't exist");
            if (desc != null)
                RemoveWaveSystemDesc(desc);
        }

        /// <summary>
        /// Loads the systems from a saved xml file
        /// </summary>
        public override void Load(System.Type[] extraTypes)
        {
            this.Load(DefaultParticleSystemDescFilename, extraTypes);
        }

        /// <summary>
        /// Saves the systems to an xml file
        /// </summary>
        public override void Save(System.Type[] extraTypes)
        {
            this.Save(DefaultParticleSystemDescFilename, extraTypes);
        }

        /// <summary>
        /// Loads the systems from a saved xml file
        /// </summary>
        public override void Load(string filename, System.Type[] extraTypes)
        {
            // Relative names are resolved against the title folder; Path.Combine keeps a rooted
            // filename unchanged.
            filename = System.IO.Path.Combine(StorageContainer.TitleLocation, filename);
            SaveInfo info = GenericIO<SaveInfo>.Load(filename, extraTypes);
            // A failed or missing load leaves all three lists empty, not null, so later Count
            // calls still work.
            if (info == null)
            {
                this.systems = new List<ParticleSystemDesc>();
                this.matrices = new List<MatrixDesc>();
                this.waveSystems = new List<WaveSystemDesc>();
            }
            else
            {
                // The lists are taken as loaded; a list missing from the file is replaced by an empty one.
                this.systems = info.particleSystems ?? new List<ParticleSystemDesc>();
                this.matrices = info.matrices ?? new List<MatrixDesc>();
                this.waveSystems = info.waveSystems ?? new List<WaveSystemDesc>();
            }
        }

        /// <summary>
        /// Saves the systems to an xml file
        /// </summary>
        public override void Save(string filename, System.Type[] extraTypes)
        {
            SaveInfo info = new SaveInfo();
            // The live lists are handed over, not copied; the saved file mirrors the state at this
            // call.
            info.particleSystems = this.systems;
            info.matrices = this.matrices;
            info.waveSystems = this.waveSystems;

            // Save does not resolve against the title folder the way Load does, so the same
            // relative name may point at different files.
            GenericIO<SaveInfo>.Save(info, filename, extraTypes);
        }

        /// <summary>
        /// Must call to create the singleton
        /// </summary>
        public static new void Create()
        {
            // A second call asserts in debug builds and is ignored in release, leaving the first
            // instance in place.
            Debug.Assert(ParticleSystemDescManager.instance == null, "You shouldn't try to initialize a singleton twice");
            if (ParticleSystemDescManager.instance == null)
                instance = new FXSystemDescManager();
        }

        List<MatrixDesc> matrices;
        List<WaveSystemDesc> waveSystems;
    }
}
