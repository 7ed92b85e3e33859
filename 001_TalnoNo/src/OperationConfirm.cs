/*
 * Runs the briefing panel shown before a city mission, then drives the handoff into the city
 * screen. A small state machine links Update, Draw and the OK button. While idle the panel slides
 * in. OK switches to idleTransitionOff, which slides the panel out; when that reaches zero, the
 * camera zooms to the target territory's capital and the state becomes zooming. Once the zoom
 * timer is full and Draw has set readyToLoadCity, StartCityscape exits this screen, picks the
 * rescue target and population, and pushes a CityScape. AssaultConfirm keeps all of this and swaps
 * only the text box.
 */
using System;
using SFML.Window;
using SFML.Graphics;

namespace TalnoNo
{
    class OperationConfirm : MenuScreen
    {
        const int WINDOWHEIGHT = 330;
        const int WINDOWWIDTH = 850;
        const int BORDERBUFFER = 10;
        /// <summary>
        /// Both are passed to Helpers.GetDelta as the durations of the two 0..1 transitions: the
        /// zoom and the panel slide.
        /// </summary>
        const float ASSAULTZOOMTIME = 0.9f;
        const float ASSAULTSCREENTRANSITION = 0.3f;

        /// <summary>
        /// The states run in order; done makes StartCityscape a one-time step, although Update
        /// keeps calling it.
        /// </summary>
        enum AssaultConfirmState
        {
            idle,
            idleTransitionOff,
            zooming,
            done,
        }

        AssaultConfirmState assaultConfirmState;
        float assaultScreenTransition;
        float assaultZoomTransition;
        GeoScape geoscape;
        int targetTerritory;
        MissionType missionType;
        /// <summary>
        /// Set by Draw only after the panel is gone and the zoom timer is full, so at least one
        /// frame with the complete white fade is drawn before the city loads.
        /// </summary>
        bool readyToLoadCity = false;

        public OperationConfirm(GeoScape geo, int target, MissionType missiontype)
        {
            missionType = missiontype;
            targetTerritory = target;
            geoscape = geo;

            Vector2 center = Helpers.GetScreenCenter();
            MenuButton[] buttons = new MenuButton[]
            {
                new MenuButton((int) center.X + 350, (int) center.Y + 132, 130, 45, OnClickOK),
            };

            SetButtons(buttons);

            // Starting in idle lets the panel slide in and wait for OK. OnClickOK then moves
            // to idleTransitionOff, which leads into the zoom sequence.
            assaultConfirmState = AssaultConfirmState.idle;
            // Every new confirm screen writes -1 to the player's missionAttempt.
            geo.player1.missionAttempt = -1;
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);

            if (assaultConfirmState == AssaultConfirmState.idle)
            {
                // Clamped so the slide-in stops at its end and holds there until OK is clicked.
                assaultScreenTransition = Helpers.Clamp(assaultScreenTransition + Helpers.GetDelta(elapsedTime, ASSAULTSCREENTRANSITION));
            }
            else if (assaultConfirmState == AssaultConfirmState.idleTransitionOff)
            {
                assaultScreenTransition = Helpers.Clamp(assaultScreenTransition - Helpers.GetDelta(elapsedTime, ASSAULTSCREENTRANSITION));

                // The zoom begins only after the panel has fully slid out; the state change below
                // keeps this branch from running twice.
                if(assaultScreenTransition <= 0)
                {
                    ScreenManager.audiomanager.PlaySound("camzoomin");
                    // The capital position is in tiles; multiplying by TILESIZE gives the world
                    // coordinates handed to the camera.
                    float x = geoscape.Territories[targetTerritory].CapitalPosition.X * Constants.TILESIZE;
                    float y = geoscape.Territories[targetTerritory].CapitalPosition.Y * Constants.TILESIZE;
                    // Passes the same ASSAULTZOOMTIME that times assaultZoomTransition below.
                    geoscape.camera1.ChoreoManualMoveTo(x, y, -0.1f, ASSAULTZOOMTIME, true);
                    assaultConfirmState = AssaultConfirmState.zooming;
                }
            }
            else
            {
                // This branch covers both zooming and done; in done, StartCityscape returns at
                // once, so the repeated calls do nothing.
                assaultZoomTransition = Helpers.Clamp(assaultZoomTransition + Helpers.GetDelta(elapsedTime, ASSAULTZOOMTIME));

                // The timer alone is not enough: readyToLoadCity also waits for Draw to show the
                // finished fade.
                if(assaultZoomTransition >= 1.0f && readyToLoadCity)
                    StartCityscape();
            }
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            // Ignoring input during the zoom keeps OK from changing the state mid-move.
            if (assaultConfirmState == AssaultConfirmState.zooming) return;

            base.UpdateInput(elapsedTime, inputManager);
        }

        private void OnClickOK(object sender, EventArgs e)
        {
            if( assaultConfirmState == AssaultConfirmState.zooming) return;

            assaultConfirmState = AssaultConfirmState.idleTransitionOff;
        }

        private void StartCityscape()
        {
            // Update calls this on every frame once the zoom is full; this check makes the music
            // step, the exit and the screen push happen only once.
            if (assaultConfirmState == AssaultConfirmState.done) return;
            Assets.screenManager.audiomanager.LevelMusicIncrement();
            assaultConfirmState = AssaultConfirmState.done;
            ExitScreen();
            geoscape.SetDormant(true);

            if (string.IsNullOrEmpty(Constants.loadedModName) == false)
            {
                geoscape.SetModName(Constants.loadedModName);
            }

            int rescueAmount;
            // The rescue target depends on missions already done: counts 0 to 4 pick the five
            // numbered constants, and any higher count picks the default. For example,
            // MissionCount 2 uses RESCUEAMOUNT_3.
            switch (geoscape.player1.MissionCount)
            {
                case 0:
                    rescueAmount = Constants.RESCUEAMOUNT_1;
                    break;
                case 1:
                    rescueAmount = Constants.RESCUEAMOUNT_2;
                    break;
                case 2:
                    rescueAmount = Constants.RESCUEAMOUNT_3;
                    break;
                case 3:
                    rescueAmount = Constants.RESCUEAMOUNT_4;
                    break;
                case 4:
                    rescueAmount = Constants.RESCUEAMOUNT_5;
                    break;
                default:
                    rescueAmount = Constants.RESCUEAMOUNT_DEFAULT;
                    break;
            }

            // The hotStart modifier replaces that choice with the default amount, whatever the
            // mission count.
            if (Helpers.GameFlag(CampaignModifier.hotStart, geoscape.player1.GameModifiers))
            {
                rescueAmount = Constants.RESCUEAMOUNT_DEFAULT;
            }

            // ZombieLevel indexes CITYPOPULATIONS; if the lookup or SetPopulation throws, the
            // exception is discarded and the city is still created.
            try
            {
                int zomlevel = geoscape.Territories[targetTerritory].ZombieLevel;
                int territoryPop = Constants.CITYPOPULATIONS[zomlevel];
                geoscape.Territories[targetTerritory].SetPopulation(territoryPop);
            }
            catch { }

            // Hands the territory's seed and the rescue target chosen above to the new city
            // screen.
            ScreenManager.AddScreen(new CityScape(geoscape, targetTerritory, missionType, geoscape.Territories[targetTerritory].TerritorySeed, rescueAmount));
        }

        private void DrawFade()
        {
            // The white fade is drawn only while zooming and only in the last fifth of the zoom.
            if (assaultConfirmState != AssaultConfirmState.zooming) return;
            float delay = 0.8f;
            if (assaultZoomTransition < delay) return;

            // This rescales 0.8..1 to 0..1, since modValue is 1 / 0.2 = 5. For example, at
            // transition 0.9, tweak = (0.9 - 0.8) * 5 = 0.5, and it reaches 1 at transition 1.
            float tweak = assaultZoomTransition - delay;
            float modValue = 1.0f / (1.0f - delay);
            tweak *= modValue;

            ScreenManager.drawmanager.DrawFade(Helpers.fadeColor(Color.White, tweak));
        }

        public override void Draw(float elapsedTime)
        {
            DrawFade();

            // Once the panel has slid out, only the fade is drawn; this is also where loading the
            // city is unlocked after the zoom completes.
            if (assaultScreenTransition <= 0)
            {
                if (assaultZoomTransition >= 1.0f)
                {
                    readyToLoadCity = true;
                }
                return;
            }
            Color blackFilter = new Color(0, 0, 0, 128);
            blackFilter = Helpers.Lerp(Helpers.fadeColor(blackFilter), blackFilter, assaultScreenTransition);
            Assets.screenManager.drawmanager.DrawFade(blackFilter);

            Vector2 center = Helpers.GetScreenCenter();
            // The panel starts above the screen by half the window height plus half the panel
            // height and pops to 0 as the transition reaches 1; the long casts make the negation
            // signed.
            float popOffset = Helpers.PopLerp(-(long)((long)ScreenManager.App.Height / 2) - WINDOWHEIGHT / 2, 20, 0, assaultScreenTransition);
            center.Y += popOffset;

            // The coloured briefing box takes the left 308px; the 512x256 blue box starts 20px to
            // its right.
            int textboxWidth = 308;
            int textboxHeight = WINDOWHEIGHT - 20;
            int textboxInnerWidth = 512;
            int textboxEmbedHeight = 256;

            Vector2 topLeftCorner = center + new Vector2(-WINDOWWIDTH/2, -WINDOWHEIGHT / 2);
            Assets.screenManager.drawmanager.Draw(Sprites.blank, topLeftCorner, Color.Black, 0, new Vector2(0, 0), new Vector2(WINDOWWIDTH, WINDOWHEIGHT));
            Assets.screenManager.drawmanager.Draw(Sprites.blank, topLeftCorner + new Vector2(textboxWidth + 20, 10), new Color(0, 0, 192), 0, new Vector2(0, 0),
                new Vector2(textboxInnerWidth, textboxEmbedHeight));

            DrawTextBox(topLeftCorner, textboxWidth, textboxHeight);

            DrawButtons(elapsedTime, new Vector2(0, popOffset));
        }

        /// <summary>
        /// Virtual, so a subclass can replace just the left-hand briefing box while keeping the
        /// layout and state handling.
        /// </summary>
        public virtual void DrawTextBox(Vector2 topLeftCorner, int textboxWidth, int textboxHeight)
        {
            Assets.screenManager.drawmanager.Draw(Sprites.blank, topLeftCorner + new Vector2(10, 10), new Color(90, 180, 90), 0, new Vector2(0, 0),
                new Vector2(textboxWidth, textboxHeight)
                );

            // BORDERBUFFER equals the box's 10px inset, so X lands on the box center: 10 + 308/2 =
            // 164 from the panel edge.
            Vector2 textlocation = topLeftCorner + new Vector2(textboxWidth/2 + BORDERBUFFER, 50);

            Assets.screenManager.drawmanager.Draw(Sprites.menu.nuevosCrest, textlocation, Color.White, 0.0f, 1.0f);
            textlocation.Y += 55;
            // Shows the upcoming mission's number; MissionCount 0 reads "RESCUE 1".
            string opText = string.Format("RESCUE {0}", geoscape.player1.MissionCount + 1);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid063, opText, textlocation,
                Color.White, 0, TextAlign.CenterCenter, 2.9f);

            textlocation.Y += 55;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi018, "Evacuate. Cauterize.", textlocation,
                Color.Black, 0, TextAlign.CenterCenter, 0.6f);

            textlocation.Y += 62;
            Color textColor = new Color(0, 0, 0, 160);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi018, "Fig. 6.1: Greenball evacuation protocol:", textlocation,
                textColor, 0, TextAlign.CenterCenter, 0.5f);
            textlocation.Y += 30;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismo018, "Mission successful once all", textlocation,
                textColor, 0, TextAlign.CenterCenter, 0.6f);
            textlocation.Y += 20;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismo018, "civilians have been rescued or", textlocation,
                textColor, 0, TextAlign.CenterCenter, 0.6f);
            textlocation.Y += 20;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismo018, "otherwise cease to be pertinent.", textlocation,
                textColor, 0, TextAlign.CenterCenter, 0.6f);
        }
    }

    /// <summary>
    /// Same flow as the base screen; only the briefing box differs, with a red fill and a fixed
    /// title.
    /// </summary>
    class AssaultConfirm : OperationConfirm
    {
        /// <summary>
        /// Same value as the base constant, so the text column is centered in the same way.
        /// </summary>
        const int BORDERBUFFER = 10;

        public AssaultConfirm(GeoScape geo, int target, MissionType missiontype)
            : base(geo, target, missiontype)
        {
        }

        public override void DrawTextBox(Vector2 topLeftCorner, int textboxWidth, int textboxHeight)
        {
            Assets.screenManager.drawmanager.Draw(Sprites.blank, topLeftCorner + new Vector2(10, 10), new Color(192, 0, 0), 0, new Vector2(0, 0),
                new Vector2(textboxWidth, textboxHeight)
                );

            Vector2 textlocation = topLeftCorner + new Vector2(textboxWidth/2 + BORDERBUFFER, 50);

            Assets.screenManager.drawmanager.Draw(Sprites.menu.nuevosCrest, textlocation, Color.White, 0.0f, 1.0f);
            textlocation.Y += 55;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid063, "ASSAULT 1", textlocation,
                Color.White, 0, TextAlign.CenterCenter, 2.9f);

            textlocation.Y += 55;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi018, "Eradicate. Blood & Thunder.", textlocation,
                Color.White, 0, TextAlign.CenterCenter, 0.6f);


            textlocation.Y += 62;
            Color textColor = Color.White;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi018, "Fig. 9.5: Scorched Earth protocol:", textlocation,
                textColor, 0, TextAlign.CenterCenter, 0.6f);
            textlocation.Y += 30;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismo018, "Eliminate all Zed", textlocation,
                textColor, 0, TextAlign.CenterCenter, 0.6f);
            textlocation.Y += 20;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismo018, "before nightfall.", textlocation,
                textColor, 0, TextAlign.CenterCenter, 0.6f);
        }
    }
}
