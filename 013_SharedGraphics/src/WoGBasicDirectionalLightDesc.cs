/*
 * Describes a directional light with an on/off flag, a direction and a color, each behind a plain
 * property.
 */
using Microsoft.Xna.Framework.Graphics;

using Microsoft.Xna.Framework;
namespace Shared.Graphics
{
    [System.Reflection.Obfuscation(Exclude = true, Feature = "renaming")]
    public struct WoGBasicDirectionalLightDesc
    {
        bool active;

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        Vector3 direction;

        public Vector3 Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        Color color;

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }


    }
}
