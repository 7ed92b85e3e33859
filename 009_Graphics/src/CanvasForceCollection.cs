using System.Collections.Generic;
using System.Collections;
using Microsoft.Xna.Framework;

namespace Graphics {
    /// <summary>
    /// Provides semi automatic managing of an array of TimedCanvasForce objects.
    /// </summary>
    public class CanvasForceCollection : IEnumerable<TimedCanvasForce> {
        /// <summary>
        /// Array of TimedCanvasForce objects.
        /// </summary>
        protected TimedCanvasForce[] forces;

        public CanvasForceCollection(int capacity) {
            // Every slot is allocated up front so that creating a force reuses an object instead
            // of allocating; capacity is fixed.
            this.forces = new TimedCanvasForce[capacity];
            for (int i = 0; i < capacity; ++i) {
                this.forces[i] = new TimedCanvasForce();
                // set to inactive
                this.forces[i].Timer = 1;
            }
        }

        /// <summary>
        /// Capacity of the collection.
        /// The maximum number of TimedCanvasForce objects which can exist at the same time.
        /// </summary>
        public int Capacity {
            get {
                return this.forces.Length;
            }
        }

        /// <summary>
        /// Creates a new TimedCanvasForce object based on the specified parameters.
        /// </summary>
        /// <param name="desc">Setup data for a TimedCanvasForce object.</param>
        /// <returns>A new TimedCanvasForce object or null if no object can be created.</returns>
        public TimedCanvasForce CreateTimedForce(CanvasForceDesc desc) {
            return this.CreateTimedForce(desc.pos, desc.initialForce, desc.initialRadius, desc.finalRadius, desc.duration);
        }
        public TimedCanvasForce CreateTimedForce(Vector2 pos, float iniForce, float iniRadius, float endRadius, float duration) {
            // The first inactive slot is reused. The returned object stays owned by the pool and
            // will be handed out again once it becomes inactive.
            int index = -1;
            for (int i = 0; i < this.forces.Length; ++i) {
                if (!this.forces[i].Active) {
                    index = i;
                    break;
                }
            }

            if (index < 0) {
                return null;
            }

            this.forces[index].Init(pos, iniForce, iniRadius, endRadius, duration);

            return this.forces[index];
        }

        public TimedCanvasForce CreateTimedForce(Vector2 pos, float iniForce, float duration) {
            int index = -1;
            for (int i = 0; i < this.forces.Length; ++i) {
                if (!this.forces[i].Active) {
                    index = i;
                    break;
                }
            }

            if (index < 0) {
                return null;
            }

            // This overload uses a fixed radius of 25 at both the start and the end.
            this.forces[index].Init(pos, iniForce, 25, 25, duration);

            return this.forces[index];
        }

        #region IEnumerable<TimedCanvasForce> Members

        /// <see cref="Collections.Generic.IEnumerable"/>
        IEnumerator<TimedCanvasForce> IEnumerable<TimedCanvasForce>.GetEnumerator() {
            return new Enumerator(this);
        }

        #endregion

        #region IEnumerable Members
        /// <see cref="Collections.Generic.IEnumerable.GetEnumerator"/>.
        IEnumerator IEnumerable.GetEnumerator() {
            return new Enumerator(this);
        }
        #endregion
        
        #region Nested Enumerator class
        /// <summary>
        /// Enumerates a CanvasForceCollection returning active TimedCanvasForce objects.
        /// </summary>
        public struct Enumerator : IEnumerator<TimedCanvasForce> {
            /// <summary>
            /// Position inside the collection.
            /// </summary>
            private int pos;

            /// <summary>
            /// The collection to enumerate.
            /// </summary>
            private CanvasForceCollection collection;

            public Enumerator(CanvasForceCollection collection) {
                this.collection = collection;
                this.pos = -1;
            }

            #region IEnumerator<TimedCanvasForce> Members
            /// <see cref="IEnumerator.Current"/>.
            TimedCanvasForce IEnumerator<TimedCanvasForce>.Current {
                get { return this.collection.forces[this.pos]; }
            }
            #endregion

            #region IEnumerator Members
            /// <see cref="IEnumerator.Current"/>
            object IEnumerator.Current {
                get { return this.collection.forces[this.pos]; }
            }

            /// <see cref="IEnumerator.MoveNext"/>
            bool IEnumerator.MoveNext() {
                // MoveNext skips inactive slots, so enumeration yields only active forces; after
                // the end, pos stays at Length and Current must not be read.
                do {
                    ++this.pos;
                } while (this.pos < this.collection.forces.Length && !this.collection.forces[this.pos].Active);

                return this.pos < this.collection.forces.Length;
            }

            /// <see cref="IEnumerator.Reset"/>
            void IEnumerator.Reset() {
                this.pos = -1;
            }
            #endregion


            #region IDisposable Members

            /// <see cref="System.IDisposable.Dispose"/>.
            void System.IDisposable.Dispose() {
                this.collection = null;
            }

            #endregion
        }
        #endregion
    }
}
