/*
 * Shows the end-of-level win screen, which counts the level's scores up on screen and then lets
 * the player pick the next step. Activate works out the total as the game, time and lives scores
 * times the multiplier, and resets the shown counters. Update then counts each shown score up from
 * zero, one after another, while fading in a dark overlay. When counting ends, or a button is
 * pressed early, SetFinalScores shows the exact values, the stars and the input prompts. After
 * that, the key and gamepad handlers raise the menu, replay or next-level event; set the score
 * properties before each Activate.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Shared.GUI2D;
using Shared.Input;
using Shared.Graphics;
using Shared.GameStateMachine;
using Shared.ResourceManagement;

using SyrovioSetupInfo;

namespace SyrovioGame
{
	public class WinGameScreen : Screen
	{
		/// <summary>
		/// Alpha of the overlay as a fraction from 0 to 1, reached over
		/// TimeToReachTargetBackgroundAlpha seconds, so the fade rises by 0.5 / 2 = 0.25 per
		/// second.
		/// </summary>
		public const float TargetBackgroundAlpha = 0.5f;
		public const float TimeToReachTargetBackgroundAlpha = 2f;
		
        /// <summary>
        /// Points added per whole millisecond of frame time to the one score now counting; a 16 ms
        /// frame adds 640 points.
        /// </summary>
        private const int NumPointsAddedPerMSecond = 40;

		private ShadowTextLabel scoreGameTextLabel;
		private ShadowTextLabel scoreTimeTextLabel;
		private ShadowTextLabel scoreLivesTextLabel;
		private ShadowTextLabel difficultyMultiplierTextLabel;
		private ShadowTextLabel scoreTotalTextLabel;

		private ShadowTextLabel scoreGameLabel;
		private ShadowTextLabel scoreTimeLabel;
		private ShadowTextLabel scoreLivesLabel;
		private ShadowTextLabel difficultyMultiplierLabel;
		private ShadowTextLabel scoreTotalLabel;

		private ShadowTextLabel beatenTopScoreLabel;
		private ShadowTextLabel topScoreLabel;

		private ShadowTextLabel pressBToGoBackToMenuLabel;
		private ShadowTextLabel pressXTogoToNextLevelLabel;
		private ShadowTextLabel pressYToPlayAgainLabel;

		private Button backButton;
		private Button retryButton;
		private Button nextButton;

        /// <summary>
        /// Indexes 0 to 2 hold the three star labels, and SetFinalScores sets each from the
        /// matching rating flag.
        /// </summary>
        private Label[] ratingLabels = new Label[4];

		/// <summary>
		/// Target total set in Activate; the curr fields below are the values on screen, which
		/// climb toward their targets in Update.
		/// </summary>
		private int totalScore = 0;
		private int currGameScore = 0;
		private int currTimeScore = 0;
		private int currLivesScore = 0;
		private int currTotalScore = 0;

        /// <summary>
        /// Gates the counting animation and decides whether input skips to the final scores or
        /// raises an event.
        /// </summary>
        private bool finishedUpdatingScores = false;

        private Texture2D starEmpty;
        private Texture2D starFull;

        /// <summary>
        /// Private backing event, so the handlers below can check for no subscribers (null) before
        /// invoking it.
        /// </summary>
        private event InGameScreensDelegate goBackToMenuEvent;
        public event InGameScreensDelegate GoBackToMenuEvent
        {
            add { goBackToMenuEvent += value; }
            remove { goBackToMenuEvent -= value; }
        }

        private event InGameScreensDelegate playAgainEvent;
        public event InGameScreensDelegate PlayAgainEvent
        {
            add { playAgainEvent += value; }
            remove { playAgainEvent -= value; }
        }

        private event InGameScreensDelegate playNextLevelEvent;
        public event InGameScreensDelegate PlayNextLevelEvent
        {
            add { playNextLevelEvent += value; }
            remove { playNextLevelEvent -= value; }
        }

		/// <summary>
		/// The score properties are read by Activate, so the caller must set them before each
		/// showing.
		/// </summary>
		public int GameScore
		{
			get;
			set;
		}

		public int LivesScore
		{
			get;
			set;
		}

		public int TimeScore
		{
			get;
			set;
		}

		public float ScoreMultiplier
		{
			get;
			set;
		}

        /// <summary>
        /// Shown as the high score; the "New High Score!" label appears only when it equals the
        /// computed total exactly.
        /// </summary>
        public int TopScore
        {
            get;
            set;
        }

        public GameRating Rating
        {
            get;
            set;
        }

		public WinGameScreen(GameSetupInfo setupInfo, SpriteBatch spriteBatch, Rectangle windowRect)
			: base(setupInfo.Content, setupInfo.Graphics, spriteBatch, setupInfo.InputManager, windowRect, "Win Screen") 
		{
			// With the default multiplier of 1 the total is just the sum of the three scores.
			ScoreMultiplier = 1;

            string mediumFont   = "Fonts/FrontendMediumFont";
            string bigFont      = "Fonts/FrontendBigFont";
            string veryBigFont  = "Fonts/FrontendVeryBigFont";

            ShadowTextLabel title = new ShadowTextLabel(this, veryBigFont, "You Win!!!", Color.White, Color.Black, 2, new Vector2(0.5f, 0.15f), GUILocation.Center);
            AddControl(title);

            scoreGameTextLabel	= new ShadowTextLabel(this, mediumFont, "Game Score:",		Color.White, Color.Black, 2, new Vector2(0.35f, 0.35f));
			scoreGameLabel		= new ShadowTextLabel(this, mediumFont, "0", Color.White, Color.Black,	2, new Vector2(0.55f, 0.35f));

			scoreTimeTextLabel	= new ShadowTextLabel(this, mediumFont, "Time Score:",		Color.White, Color.Black, 2, new Vector2(0.35f, 0.4f));
			scoreTimeLabel		= new ShadowTextLabel(this, mediumFont, "0", Color.White, Color.Black,	2, new Vector2(0.55f, 0.4f));

			scoreLivesTextLabel		= new ShadowTextLabel(this, mediumFont, "Lives Score:", Color.White, Color.Black, 2, new Vector2(0.35f, 0.45f));
			scoreLivesLabel			= new ShadowTextLabel(this, mediumFont, "0", Color.White, Color.Black,	2, new Vector2(0.55f, 0.45f));

			difficultyMultiplierTextLabel	= new ShadowTextLabel(this, mediumFont, "Difficulty Factor:",		Color.White, Color.Black, 2, new Vector2(0.35f, 0.5f));
			difficultyMultiplierLabel		= new ShadowTextLabel(this, mediumFont, "x1", Color.White, Color.Black,	2, new Vector2(0.55f, 0.5f));

			scoreTotalTextLabel	= new ShadowTextLabel(this, mediumFont, "Total Score:", Color.White, Color.Black, 2, new Vector2(0.35f, 0.55f));
			scoreTotalLabel		= new ShadowTextLabel(this, mediumFont, "0", Color.White, Color.Black, 2, new Vector2(0.55f, 0.55f));

			//Initialise Score Text Labels
			AddControl(scoreGameTextLabel); AddControl(scoreGameLabel);
			AddControl(scoreTimeTextLabel); AddControl(scoreTimeLabel);
			AddControl(scoreLivesTextLabel); AddControl(scoreLivesLabel);
			AddControl(difficultyMultiplierTextLabel); AddControl(difficultyMultiplierLabel);
			AddControl(scoreTotalTextLabel); AddControl(scoreTotalLabel);

            beatenTopScoreLabel = new ShadowTextLabel(this, bigFont, "New High Score!", Color.White, Color.Black, 2, new Vector2(0.5f, 0.25f), GUILocation.Center);
            ShadowTextLabel topScoreTextLabel = new ShadowTextLabel(this, bigFont, "High Score: ", Color.White, Color.Black, 2, new Vector2(0.35f, 0.65f));
            topScoreLabel = new ShadowTextLabel(this, bigFont, "0", Color.White, Color.Black, 2, new Vector2(0.55f, 0.65f));

            AddControl(beatenTopScoreLabel);
            AddControl(topScoreTextLabel);
            AddControl(topScoreLabel);

            // All stars start with the full texture; SetFinalScores swaps each one to full or
            // empty once the textures are loaded.
            ratingLabels[0] = new Label(this, "Frontend/Labels/StarFull", new Vector2(0.7f, 0.5f), GUILocation.Center);
            ratingLabels[1] = new Label(this, "Frontend/Labels/StarFull", new Vector2(0.8f, 0.5f), GUILocation.Center);
            ratingLabels[2] = new Label(this, "Frontend/Labels/StarFull", new Vector2(0.9f, 0.5f), GUILocation.Center);

            AddControl(ratingLabels[0]);
            AddControl(ratingLabels[1]);
            AddControl(ratingLabels[2]);

			// Gamepad prompt texts; Activate rewrites the texts and side positions to suit the
			// current input type.
			pressBToGoBackToMenuLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "B to Go to Menu", Color.White, Color.Black, 2, new Vector2(0.075f, 0.875f));
			pressXTogoToNextLevelLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "A for Next Level", Color.White, Color.Black, 2, new Vector2(0.5f, 0.835f), GUILocation.Center);
			pressYToPlayAgainLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "Y to Play Again", Color.White, Color.Black, 2, new Vector2(0.925f, 0.875f), GUILocation.Right);

            AddControl(pressBToGoBackToMenuLabel);
            AddControl(pressXTogoToNextLevelLabel);
            AddControl(pressYToPlayAgainLabel);
		}

        public override void Activate(InputType inputType)
        {
            finishedUpdatingScores = false;

            // The cast truncates toward zero; e.g. 1.25 * (600 + 300 + 101) = 1251.25 gives 1251.
            totalScore = (int)(ScoreMultiplier * (GameScore + TimeScore + LivesScore));

            topScoreLabel.Text = TopScore.ToString();

			currGameScore = 0;
			currTimeScore = 0;
			currLivesScore = 0;
			currTotalScore = 0;

            // An exact match is needed, so a total that differs from TopScore in either direction
            // hides the label.
            beatenTopScoreLabel.Enabled = TopScore == totalScore;

            //Set Input Methods Labels
            if(inputType == InputType.RECORDED_KEYBOARD)
            {
                this.pressBToGoBackToMenuLabel.Text = "Esc to Go to Menu";
                this.pressXTogoToNextLevelLabel.Text = "Enter for Next Level";
                this.pressYToPlayAgainLabel.Text = "Space to Play Again";
                this.pressBToGoBackToMenuLabel.Pos = new Vector2(0.025f, 0.875f);
                this.pressYToPlayAgainLabel.Pos = new Vector2(0.975f, 0.875f);
            }
            else if (inputType == InputType.KEYBOARD)
            {
                this.pressBToGoBackToMenuLabel.Text = "Esc to Go to Menu";
                this.pressXTogoToNextLevelLabel.Text = "Enter for Next Level";
                this.pressYToPlayAgainLabel.Text = "Space to Play Again";
                this.pressBToGoBackToMenuLabel.Pos = new Vector2(0.025f, 0.875f);
                this.pressYToPlayAgainLabel.Pos = new Vector2(0.975f, 0.875f);
            }
            else
            {
                this.pressBToGoBackToMenuLabel.Text = "B to Go to Menu";
                this.pressXTogoToNextLevelLabel.Text = "A for Next Level";
                this.pressYToPlayAgainLabel.Text = "Y to Play Again";
                this.pressBToGoBackToMenuLabel.Pos = new Vector2(0.075f, 0.875f);
                this.pressYToPlayAgainLabel.Pos = new Vector2(0.925f, 0.875f);
            }

			// Prompts and stars stay hidden until SetFinalScores runs, so they appear only once
			// counting is done or skipped.
			pressBToGoBackToMenuLabel.Enabled = false;
            pressXTogoToNextLevelLabel.Enabled = false;
            pressYToPlayAgainLabel.Enabled = false;

            ratingLabels[0].Visible = false;
            ratingLabels[1].Visible = false;
            ratingLabels[2].Visible = false;

			// Float formatting, e.g. a multiplier of 1.5 shows as "x1.5".
			this.difficultyMultiplierLabel.Text = "x" + ScoreMultiplier.ToString();

            // Starting fully transparent lets Update fade the overlay from alpha 0 up to 0.5 each
            // time the screen is shown; this replaces the mask set in LoadResources.
            BackgroundImageColorMask = new Color(0, 0, 0, 0);

            base.Activate(inputType);
        }

        public override void LoadResources()
        {
            base.LoadResources();

            // A blank texture tinted by BackgroundImageColorMask forms the dark overlay.
            BackgroundImage = BlankTexture.CreateBlankTexture(GraphicsDevice);
            BackgroundImageColorMask = new Color(0, 0, 0, 0.5f);

            // Both star textures are loaded here, so SetFinalScores needs LoadResources to have
            // run first.
            starEmpty = ContentManager.Load<Texture2D>("Frontend/Labels/StarEmpty");
            starFull = ContentManager.Load<Texture2D>("Frontend/Labels/StarFull");
        }

        protected override void RegisterCallbacks()
        {
            base.RegisterCallbacks();

            InputManager.KeyReleasedEvent += OnKeyReleasedEvent;
            // B and Start act on release, while Y and A act on press; all route to the same
            // handlers the keyboard uses.
            InputManager.BGamePadButtonReleasedEvent += new OnGamePadEvent(OnGoBackToMenu);
            InputManager.StartGamePadButtonReleasedEvent += new OnGamePadEvent(OnGoBackToMenu);
            InputManager.YGamePadButtonPressedEvent += new OnGamePadEvent(OnPlayAgain);
            InputManager.AGamePadButtonPressedEvent += new OnGamePadEvent(OnGoToNextLevel);
        }

        protected override void UnregisterCallbacks()
        {
            base.UnregisterCallbacks();

            InputManager.KeyReleasedEvent -= OnKeyReleasedEvent;
            // Removing fresh delegate instances works because delegates compare equal by target
            // and method.
            InputManager.BGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGoBackToMenu);
            InputManager.StartGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGoBackToMenu);
            InputManager.YGamePadButtonPressedEvent -= new OnGamePadEvent(OnPlayAgain);
            InputManager.AGamePadButtonPressedEvent -= new OnGamePadEvent(OnGoToNextLevel);
        }

		public override void Update(float elapsedInSecs)
		{
            if (!finishedUpdatingScores)
            {
                // Elapsed time is cut to whole milliseconds before scaling, so 0.0166 s gives 16
                // ms and 640 points, and a frame under 1 ms adds nothing.
                int tImpulse = (int)(elapsedInSecs * 1000) * NumPointsAddedPerMSecond;

                // Labels are written before the step below, so the screen lags the counters by one
                // frame; SetFinalScores writes the exact values at the end.
                scoreGameLabel.Text = currGameScore.ToString();
                scoreTimeLabel.Text = currTimeScore.ToString();
                scoreLivesLabel.Text = currLivesScore.ToString();
                scoreTotalLabel.Text = currTotalScore.ToString();

                // Only one score advances per frame, in the order game, time, lives, total, and
                // Math.Min keeps each from passing its target. A target of zero or less is skipped
                // at once.
                if (currGameScore < GameScore)
                {
                    currGameScore = Math.Min(GameScore, currGameScore + tImpulse);
                }
                else if (currTimeScore < TimeScore)
                {
                    currTimeScore = Math.Min(TimeScore, currTimeScore + tImpulse);
                }
                else if (currLivesScore < LivesScore)
                {
                    currLivesScore = Math.Min(LivesScore, currLivesScore + tImpulse);
                }
                else if (currTotalScore < totalScore)
                {
                    currTotalScore = Math.Min(totalScore, currTotalScore + tImpulse);
                }
                else
                {
                    // Reached in the first frame after every counter has hit its target.
                    SetFinalScores();
                }
            }

            //Fade in background
            if (BackgroundImageColorMask.A < (TargetBackgroundAlpha * 255f - 1))
            {
                // Scaled by frame time, so a 1/60 s frame adds about 0.0042 to the alpha.
                float increment     = elapsedInSecs * TargetBackgroundAlpha / TimeToReachTargetBackgroundAlpha;
                Vector4 color       = BackgroundImageColorMask.ToVector4();
                color.W = Math.Min(TargetBackgroundAlpha, color.W + increment);
                BackgroundImageColorMask = new Color(color);
            }

			base.Update(elapsedInSecs);
		}

        /// <summary>
        /// Reached either when counting completes or when input skips the count. It writes the
        /// target values, then shows the prompts and stars.
        /// </summary>
        private void SetFinalScores()
        {
            scoreGameLabel.Text     = GameScore.ToString();
            scoreTimeLabel.Text     = TimeScore.ToString();
            scoreLivesLabel.Text    = LivesScore.ToString();
            scoreTotalLabel.Text    = totalScore.ToString();

            pressBToGoBackToMenuLabel.Enabled = true;
            pressXTogoToNextLevelLabel.Enabled = true;
            pressYToPlayAgainLabel.Enabled = true;

            ratingLabels[0].Visible = true;
            ratingLabels[1].Visible = true;
            ratingLabels[2].Visible = true;

            // Each true flag in the returned array gives a full star at that position and each
            // false one an empty star; indexes 0 to 2 are read.
            bool[] ratingStars = GameConstants.ConvertRatingToStars(Rating);
            if (ratingStars[0]) { ratingLabels[0].Texture = starFull; }
            else                { ratingLabels[0].Texture = starEmpty; }

            if (ratingStars[1]) { ratingLabels[1].Texture = starFull; }
            else                { ratingLabels[1].Texture = starEmpty; }

            if (ratingStars[2]) { ratingLabels[2].Texture = starFull; }
            else                { ratingLabels[2].Texture = starEmpty; }

            // Set last, so the next menu, replay or next-level input raises its event instead of
            // skipping again.
            finishedUpdatingScores = true;
        }

        /// <summary>
        /// Maps A to D to colours; any other rating keeps the red default.
        /// </summary>
        Color GetColorForRating(GameRating rating)
        {
            Color color = Color.Red;
            switch (rating)
            {
                case GameRating.A:
                    color = Color.LightGreen;
                    break;
                case GameRating.B :
                    color = Color.Lavender;
                    break;
                case GameRating.C:
                    color = Color.Violet;
                    break;
                case GameRating.D:
                    color = Color.Red;
                    break;
            }
            return color;
        }

        /// <summary>
        /// Enter goes to the next level, Escape to the menu and Space to a replay, each with null
        /// args; other keys are ignored.
        /// </summary>
        public void OnKeyReleasedEvent(object sender, KeyEventArgs args)
        {
            switch (args.key)
            {
                case Microsoft.Xna.Framework.Input.Keys.Enter:
                    OnGoToNextLevel(sender, null);
                    break;
                case Microsoft.Xna.Framework.Input.Keys.Escape:
                    OnGoBackToMenu(sender, null);
                    break;
                case Microsoft.Xna.Framework.Input.Keys.Space:
                    OnPlayAgain(sender, null);
                    break;
            }
        }

        /// <summary>
        /// The first press during counting only shows the final scores; a later press raises the
        /// event, but only if someone has subscribed.
        /// </summary>
        public void OnGoBackToMenu(Object sender, EventArgs args)
        {
            if (!finishedUpdatingScores)
            {
                SetFinalScores();
            }
            else if(this.goBackToMenuEvent != null)
            {
                goBackToMenuEvent();
            }
        }

        /// <summary>
        /// Same two-step behaviour: the first press skips counting, and a later one requests a
        /// replay.
        /// </summary>
        public void OnPlayAgain(Object sender, EventArgs args)
        {
            if (!finishedUpdatingScores)
            {
                SetFinalScores();
            }
            else if (this.playAgainEvent != null)
            {
                playAgainEvent();
            }
        }

        /// <summary>
        /// Same two-step behaviour: the first press skips counting, and a later one requests the
        /// next level.
        /// </summary>
        public void OnGoToNextLevel(Object sender, EventArgs args)
        {
            if (!finishedUpdatingScores)
            {
                SetFinalScores();
            }
            else if (this.playNextLevelEvent != null)
            {
                playNextLevelEvent();
            }
        }
	}
}
