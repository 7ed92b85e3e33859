/*
 * Declares an empty Segment class with only a parameterless constructor.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace Shared.Utils
{
    public class Segment
    {
        public Segment()
        {
        }
    }
}
