// Stand-in for SFML.Net 1.6 (namespace SFML): the exception its loaders throw when a file can't be loaded.
using System;

namespace SFML
{
    public class LoadingFailedException : Exception
    {
        public LoadingFailedException(string resourceName, string filename)
            : base("Failed to load " + resourceName + " from file " + filename) { }
    }
}
