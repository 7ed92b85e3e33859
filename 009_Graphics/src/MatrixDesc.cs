using System.ComponentModel;
using System.Xml.Serialization;
using Shared.Utils;
using Shared.Particles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Graphics
{
    /// <summary>
    /// A descriptor for a matrix system
    /// </summary>
    public class MatrixDesc
    {
        /// <summary>
        /// Defaults for a new descriptor and for fields missing from the XML.
        /// </summary>
        public MatrixDesc()
        {
            Name = "";
            // Both division counts must stay above 1, or MatrixFX divides by zero when spacing the
            // grid.
            NumDivisionsX = 10;
            NumDivisionsY = 5;
            SpringK = 1.0f;
            Damping = 0.5f;
            ActorForceMultiplier = 1.0f;
            ActorForceRadiusMultiplier = 1.0f;
            NodesInfluencePropForce = 2.0f;
            DampingFactorWhenCovered = 5.0f;
            CanvasForcesMultiplier = 2.0f;
            // Vertex count grows with this value times the node count, and must stay within the
            // 16-bit index range.
            NumLinesPerConnection = 5;
            BaseColor = new Vector3(0.05f, 0.1f, 0.15f);
            // Colours are RGB in 0 to 1.
            CoveredColor = new Vector3(0.15f, 0.7f, 0.4f);
            // Time in seconds to fade from BaseColor to CoveredColor.
            TimeToChangeColor = 2.0f;
        }

        /// <summary>
        /// The name of the system
        /// </summary>
        [Category("Distribution"), Description("The name of the system")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// The number of divisions in the X axis
        /// </summary>
        [Category("Distribution"), Description("The number of divisions in the X axis")]
        public int NumDivisionsX
        {
            get;
            set;
        }

        /// <summary>
        /// The number of divisions in the Y axis
        /// </summary>
        [Category("Distribution"), Description("The number of divisions in the Y axis")]
        public int NumDivisionsY
        {
            get;
            set;
        }

        /// <summary>
        /// The spring K constant
        /// </summary>
        [Category("Spring"), Description("The spring K constant used by the nodes (Hooke's law)")]
        public float SpringK
        {
            get;
            set;
        }

        /// <summary>
        /// The damping
        /// </summary>
        [Category("Spring"), Description("The damping used by the nodes")]
        public float Damping
        {
            get;
            set;
        }

        /// <summary>
        /// The multiplier of the characters' forces
        /// </summary>
        [Category("Spring"), Description("The force multiplier to apply to the characters' forces")]
        public float ActorForceMultiplier
        {
            get;
            set;
        }

        /// <summary>
        /// The multiplier of the characters' force radius
        /// </summary>
        [Category("Spring"), Description("The force multiplier to apply to the characters' force radius")]
        public float ActorForceRadiusMultiplier
        {
            get;
            set;
        }

        /// <summary>
        /// The force applied to other nodes in proportion to their distance
        /// </summary>
        [Category("Spring"), Description("The force to apply to other nodes for the proportion in which the other node is distant to this")]
        public float NodesInfluencePropForce
        {
            get;
            set;
        }

        /// <summary>
        /// The extra damping factor when the nodes are covered
        /// </summary>
        [Category("Spring"), Description("The damping extra factor to apply when the nodes are covered")]
        public float DampingFactorWhenCovered
        {
            get;
            set;
        }

        /// <summary>
        /// Multiplier of the canvas forces
        /// </summary>
        [Category("Spring"), Description("The multiplier we will apply to canvas forces")]
        public float CanvasForcesMultiplier
        {
            get;
            set;
        }

        /// <summary>
        /// The number of lines per connection between generated nodes
        /// </summary>
        [Category("Render"), Description("The number of divisions to in a connection between 2 nodes")]
        public int NumLinesPerConnection
        {
            get;
            set;
        }
        
        /// <summary>
        /// The base color
        /// </summary>
        [Category("Render"), Description("The base color for the nodes")]
        public Vector3 BaseColor
        {
            get;
            set;
        }

        /// <summary>
        /// The covered color
        /// </summary>
        [Category("Render"), Description("The color for the nodes when covered")]
        public Vector3 CoveredColor
        {
            get;
            set;
        }

        /// <summary>
        /// The time to fade from the non-covered color to the covered color
        /// </summary>
        [Category("Render"), Description("The time to fade from the non-covered color to the covered color (in seconds)")]
        public float TimeToChangeColor
        {
            get;
            set;
        }

    }
}
