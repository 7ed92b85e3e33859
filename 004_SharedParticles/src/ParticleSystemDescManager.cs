using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework.Storage;
using Shared.Utils;
using System.IO;


namespace Shared.Particles {

/** Singleton that manages the several descriptors of the
 * particle systems by adding and removing. You may also
 * save and load them to and from an xml file. */
public class ParticleSystemDescManager
{
    /** Where the system will be saved or loaded by default. */
    public const string DefaultParticleSystemDescFilename = "Content/ParticleSystemsDesc.xml";

    /** The singleton instance */
    protected static ParticleSystemDescManager instance;

    /** The particles descriptors that are currently alive */
    protected List<ParticleSystemDesc> systems;

    /// <summary>
    /// The constructor is public, so instances other than the singleton can be made; Create is what
    /// sets Instance.
    /// </summary>
    public ParticleSystemDescManager() {
	    systems = new List<ParticleSystemDesc>();
    }

    /** Returns the singleton instance of this class. You need to call
	 * Create() in order for this to return a non-null reference. */
    public static ParticleSystemDescManager Instance {
	    get { return instance; }
    }

    /** Returns how many descriptor systems are loaded atm. */
    public int NumParticleSystems {
	    get { return systems.Count; }
    }

    /** Returns the particle systems that are alive.
	 * @see ParticleSystemDesc */
    public ReadOnlyCollection<ParticleSystemDesc> ParticleSystems {
	    // The view wraps the live list, so later additions show through it; after Load replaces
	    // the list, the view still shows the old one.
	    get { return new ReadOnlyCollection<ParticleSystemDesc>(systems); }
    }

    /** Returns the i-th particle descriptor loaded in the manage or null if out of bounds.
	 * @see ParticleSystemDesc */
    public ParticleSystemDesc GetParticleSystemDesc(int index) {
	    if (index >= 0 && index < systems.Count)
		    return systems[index];
	    return null;
    }

    /** Returns the descriptor with the given name or null if no such a descriptor exists.
	 * @see ParticleSystemDesc */
    public ParticleSystemDesc GetParticleSystemDesc(string name) {
	    foreach (ParticleSystemDesc desc in systems) {
		    // Names are compared exactly, and the first match is returned when names repeat.
		    if (desc.Name == name)
			    return desc;
	    }
	    return null;
    }

    /** Adds a new descriptor to the ones being managed. */
    public void AddParticleSystem(ParticleSystemDesc desc) {
	    // Duplicates and repeated names are allowed; lookups by name return the first one added.
	    systems.Add(desc);
    }

    /** Removes the given descriptor. If it doesn't exist then nothing is removed. */
    public void RemoveParticleSystemDesc(ParticleSystemDesc system) {
	    systems.Remove(system);
    }

    /** Removes the descriptor with the given name. If it doesn't exist then nothing is
	 * removed. */
    public void RemoveParticleSystemDesc(string name) {
	    ParticleSystemDesc desc = GetParticleSystemDesc(name);
	    // Removing a missing name fails the debug assertion, but in release builds the call does
	    // nothing.
	    Debug.Assert(desc != null, "Trying to remove particle system with name: " + name + " but it doesn't exist");
	    if (desc != null)
		    RemoveParticleSystemDesc(desc);
    }

    /** Loads all descriptors from the default path. @see DefaultParticleSystemDescFilename */
    public virtual void Load(Type[] extraTypes) {
	    Load(DefaultParticleSystemDescFilename, extraTypes);
    }

    /** Saves all descriptors to the default path. @see DefaultParticleSystemDescFilename */
    public virtual void Save(Type[] extraTypes) {
	    Save(DefaultParticleSystemDescFilename, extraTypes);
    }

    /** Loads all descriptors from the path at the given location. */
    public virtual void Load(string filename, Type[] extraTypes) {
	    // The load path is relative to the title location, while Save uses the filename exactly as
	    // given.
	    filename = Path.Combine(StorageContainer.TitleLocation, filename);
	    // extraTypes lets the XML serializer handle subclasses of the descriptor.
	    systems = GenericIO<List<ParticleSystemDesc>>.Load(filename, extraTypes);

	    // If something bad happened (ex: file not found) then create a new list
	    // This way we won't just need to check for null before using it in the future
	    if (systems == null)
		    systems = new List<ParticleSystemDesc>();
    }

    /** Saves all descriptors to a the path at the given location. The path is assumed to exist */
    public virtual void Save(string filename, Type[] extraTypes) {
	    GenericIO<List<ParticleSystemDesc>>.Save(systems, filename, extraTypes);
    }

    /** This method should be called before creating advanced managers such as FXManager.
	 * May also be called before phisics, graphics, etc managers. The first time it should
	 * be called in the initialization. It may be called again whenever you want to restart
	 * this singleton instance and clean it up irreversibly. */
    public static void Create() {
	    // Calling Create twice asserts in debug builds, and a release build keeps the existing
	    // instance; call Destroy first to replace it.
	    Debug.Assert(instance == null, "You shouldn't try to initialize a singleton twice");
	    if (instance == null)
		    instance = new ParticleSystemDescManager();
    }

    /** This method should be called after destroying advanced managers such as FXManager.
	 * May also be called after destroying phisics, graphics, etc managers. The last time it should
	 * be called before ending your application, unless you want to re-create this manager again. */
    public static void Destroy() {
	    // Destroy only drops the reference; the next Create builds a fresh, empty manager.
	    instance = null;
    }

}

}
