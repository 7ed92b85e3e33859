/*
 * Shows a countdown of seconds as mm:ss text and reuses TextLabel to draw it. The constructor and
 * each counting Update rewrite the label's Text from timeRemaining, and Render draws that Text.
 * Update counts down only while the control is active and Paused is false, so the screen must call
 * Activate first. InitialTime is read only by Reset.
 */
using System.Diagnostics;


using Shared;
using Shared.Graphics;
using Shared.Input;
using Shared.GUI2D;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Shared.GUI2D {
    public class TextTimer : TextLabel {
        private float initialTime;
        private float timeRemaining;

        private bool paused = false;

        public TextTimer(Screen screen, string fontName, float totalTime, Color col, Vector2 pos) : 
            base(screen, fontName, "00:00", col, pos)
        {
            this.initialTime = totalTime;
            this.timeRemaining = totalTime;
            this.UpdateTimerText();
        }

        public event OnTimerReachedZero TimerReachedZeroEvent;

        public float InitialTime {
            get {
                return this.initialTime;
            }
            set {
                this.initialTime = value;
            }
        }

        public float TimeRemaining {
            get {
                return this.timeRemaining;
            }
            set {
                Debug.Assert(value >= 0, "Negative values are not permitted!");

                if (value >= 0) {
                    this.timeRemaining = value;
                }
            }
        }

        public bool Paused {
            get { 
                return this.paused; 
            }
            set {
                this.paused = value;
            }
        }

        /// <summary>
        /// Subtracts the frame time and clamps the result at zero. The event is raised with null
        /// args whenever the result drops below zero. It therefore fires again on every later
        /// active, unpaused Update with a positive elapsed time, because 0 minus that time is
        /// negative. Landing exactly on zero does not raise it.
        /// </summary>
        public override void Update(float elapsedInSecs) {
            if (active && !paused) {
                this.timeRemaining -= elapsedInSecs;

                if (this.timeRemaining < 0) {
                    this.timeRemaining = 0;

                    if (this.TimerReachedZeroEvent != null) {
                        this.TimerReachedZeroEvent(this, null);
                    }
                }
                
                this.UpdateTimerText();   
            }
            
            base.Update(elapsedInSecs);
        }

        /// <summary>
        /// Only restores the count. The shown text keeps the old value until the next active,
        /// unpaused Update calls UpdateTimerText, and the TimeRemaining setter behaves the same
        /// way.
        /// </summary>
        public void Reset() {
            this.timeRemaining = this.initialTime;
        }
        /// <summary>
        /// Sets the text to the time remaining in the format: xx:yy
        /// xx = full minutes
        /// yy = seconds
        /// for example 03:45 (which means 3 full minutes and 45 seconds)
        /// </summary>
        private void UpdateTimerText() {
            // The fraction is dropped, so 225.7 s gives m = 225, seconds 4 and 5, minutes 0 and 3,
            // and the text "03:45". Past 99 minutes the tens part has more than one digit, so 6000
            // s shows "100:00".
            int m = (int) this.timeRemaining;
            int seconds1 = m % 10;
            int seconds2 = m % 60 / 10;
            int minutes1 = m / 60 % 10;
            int minutes2 = m / 60 / 10;

            string tmp = minutes2.ToString() + minutes1.ToString() +
                ":" + seconds2.ToString() + seconds1.ToString();

            this.Text = tmp;
        }
    }
}
