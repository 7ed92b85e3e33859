namespace Graphics {
    /// <summary>
    /// Contains information about the game board area.
    /// </summary>
    public class CanvasInfo {
        public CanvasInfo() {
        }

        /// <summary>
        /// This copies the four stored values; Right and Bottom are derived, so they follow
        /// automatically.
        /// </summary>
        public CanvasInfo(CanvasInfo other) {
            this.Width = other.Width;
            this.Height = other.Height;
            this.Top = other.Top;
            this.Left = other.Left;
        }

        /// <summary>
        /// Width of the canvas area.
        /// </summary>
        public float Width {
            get;
            set;
        }

        /// <summary>
        /// Height of the canvas area.
        /// </summary>
        public float Height {
            get;
            set;
        }

        /// <summary>
        /// Top border of the canvas area.
        /// </summary>
        public float Top {
            get;
            set;
        }

        /// <summary>
        /// Left border of the canvas area.
        /// </summary>
        public float Left {
            get;
            set;
        }

        /// <summary>
        /// The x position of the canvas right border.
        /// </summary>
        public float Right {
            get {
                // Right is derived and recomputed on every read, so changing Left or Width moves
                // it.
                return this.Left + this.Width;
            }
        }

        /// <summary>
        /// The y position of the canvas bottom border.
        /// </summary>
        public float Bottom {
            get {
                return this.Top + this.Height;
            }
        }
    }
}
