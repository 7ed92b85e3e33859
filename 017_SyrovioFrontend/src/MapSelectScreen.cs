/*
 * Shows a 3×3 grid of level buttons for one level set, lets the player move focus between them by
 * keyboard, gamepad or mouse, and passes the chosen level on through a shared GameSetupInfo.
 * Activate reloads button images, unlock state and ratings from the LevelManager and the user's
 * records, sets the hint labels for the active input type and picks a starting button.
 * RegisterCallbacks and UnregisterCallbacks attach and detach the navigation, back, leaderboard
 * and level-press handlers as a matched pair. Each Update copies the focused button's map name and
 * best result into labels. Choosing a level writes the level name and player count into setupInfo
 * and raises StartGame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Shared.GUI2D;
using Shared.Input;
using Shared.Graphics;

using GameType = SyrovioSetupInfo.GameType;
using SyrovioSetupInfo;
using Shared;

namespace SyrovioFrontend
{
  //--------------------------------------------------------------------------------
  public class MapSelectScreen : SyrovioScreen
  {
    /// <summary>
    /// Shared with the caller and written here: LevelSet and GameType are read to build the grid,
    /// and LevelName, NumPlayers and the player input type are set when a level is picked.
    /// </summary>
    GameSetupInfo setupInfo;

    /// <summary>
    /// The grid holds one level set, so a set's size equals the button count; global level index =
    /// LevelSet * 9 + button index.
    /// </summary>
    public const int NumButtonsPerSet = 9;
    /// <summary>
    /// Three buttons per row, so button i sits in column i % 3 and row i / 3, and the nine buttons
    /// form three rows.
    /// </summary>
    public const int NumButtonsPerRow = 3;

    ShadowTextLabel mapNameLabel;
    ShadowTextLabel leftRightLabel;
    ShadowTextLabel leaderboardsLabel;
    ShadowTextLabel topScoreLabel;
    ShadowTextLabel backLabel;
    ShadowTextLabel startLabel;

    Button backButton;
    Button startButton;

    /// <summary>
    /// Always nine buttons; SetLevelButtonImages hides and disables the ones past the end of the
    /// level list.
    /// </summary>
    LevelButton[] levelButtons;

    /// <summary>
    /// Gives the directional-input callbacks used by the OnSelect*Control handlers below.
    /// </summary>
    FocusManagement focusManagement;

    public event ScreenEventDelegate GoBackToLevelSelect;
    public event ScreenEventDelegate GoToLeaderboards;
    public event ScreenEventDelegate StartGame;

    //--------------------------------------------------------------------------------
    public MapSelectScreen(ContentManager content, GraphicsDevice graphics, SpriteBatch spriteBatch, Shared.Input.InputManager inputManager,
      Rectangle windowRect, GameSetupInfo setupInfo, BackgroundScene backgroundScene)
      : base(content, graphics, spriteBatch, inputManager, windowRect, "Map Selection", backgroundScene)
    {
      this.setupInfo = setupInfo;

      mapNameLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "Map Selection", Color.White, Color.Black, 2, new Vector2(0.5f, 0.07f), GUILocation.Center);
      AddControl(mapNameLabel);

      leaderboardsLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "Y for Leaderboards", Color.White, Color.Black, 2, new Vector2(0.8f, 0.125f), GUILocation.Center);

      leftRightLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "Left and Right to Change the Level", Color.White, Color.Black, 2, new Vector2(0.5f, 0.875f), GUILocation.Center);
      AddControl(leftRightLabel);

      backLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "B to Go Back", Color.White, Color.Black, 2, new Vector2(0.75f, 0.925f), GUILocation.Center);

      startLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "A to Start", Color.White, Color.Black, 2, new Vector2(0.25f, 0.925f), GUILocation.Center);

      AddControl(backLabel);
      AddControl(startLabel);

      // No GUILocation is passed here, unlike the centred labels, so this label uses the
      // constructor's default anchoring.
      topScoreLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "Best Rating: D  High Score: 0", Color.White, Color.Black, 2, new Vector2(0.075f, 0.1f));
      AddControl(topScoreLabel);

      // The same scale table and font are passed to every LevelButton.
      float[] starScales = new float[] { 1f, 2, 1.5f };
      string font = "Fonts/RatingFont";

      levelButtons = new LevelButton[NumButtonsPerSet];
      for (int i = 0; i < levelButtons.Length; i++)
      {
        // These paths are placeholders that SetLevelButtonImages replaces with each level's
        // FrontendImage on activation.
        string[] images = new string[] { "Frontend/LevelImages/WP7_LevelImage", "Frontend/LevelImages/WP7_LevelImage", "Frontend/LevelImages/WP7_LevelImage" };
        // Column and row are shifted by −1 so the middle button lands at the centre and neighbours
        // are 0.2 apart: i = 0 gives (0.3, 0.3), i = 4 gives (0.5, 0.5) and i = 8 gives (0.7,
        // 0.7).
        Vector2 location = new Vector2(0.5f + (i % NumButtonsPerRow - 1) * 0.2f, 0.5f + (i / NumButtonsPerRow - 1) * 0.2f);
        levelButtons[i] = new LevelButton(this, images, location, GUILocation.Center, starScales, font);
        AddControl(levelButtons[i]);
      }

      focusManagement = new FocusManagement(inputManager);
    }

    //--------------------------------------------------------------------------------
    public override void Activate(Shared.Input.InputType inputType)
    {
      // Buttons are refreshed before anything else so their Visible and Enabled states match the
      // current level set for the base activation and the focus search below.
      SetLevelButtonImages();

      base.Activate(inputType);

      // Navigation input is limited to the input type that activated the screen.
      focusManagement.RestrictInputType(true, inputType);
      if (inputType == InputType.Keyboard)
      {
        leaderboardsLabel.Text = "Space for Leaderboards";
        leftRightLabel.Text = "Use the Arrow Keys to Change the Map";
        backLabel.Text = "Esc to Go Back";
        startLabel.Text = "Enter to Start";
      }
      else if (inputType == InputType.Mouse)
      {
        leaderboardsLabel.Text = "Press Here for Leaderboards";
        // With a mouse the player clicks a button directly, so the arrow hint is cleared.
        leftRightLabel.Text = "";
        backLabel.Text = "Press Here to Go Back";
        startLabel.Text = "Select a Level to Start";
      }

      else
      {
        leaderboardsLabel.Text = "Y for Leaderboards";
        leftRightLabel.Text = "Left ThumbStick to Change the Level";
        backLabel.Text = "B to Go Back";
        startLabel.Text = "A to Start";
      }

      // Searches from the last button backwards and focuses the highest enabled button that is
      // either the first or follows a level with a best score above zero. Example: buttons 0–3
      // enabled and scores on 0 and 1 only: i = 3 fails because level 2 has score 0, and i = 2 is
      // focused. If button 0 is disabled and nothing else qualifies, no button gets focus.
      for (int i = levelButtons.Length - 1; i >= 0; i--)
      {
        if (levelButtons[i].Enabled)
        {
          if (i == 0 || GetBestScoreLevel(i - 1) > 0)
          {
            levelButtons[i].GainFocus();
            break;
          }
        }
      }
    }

    //--------------------------------------------------------------------------------
    public override void Deactivate()
    {
      base.Deactivate();
      // Clears focus on every button so the next Activate starts from its own focus choice and not
      // from stale state.
      for (int i = 0; i < levelButtons.Length; ++i)
      {
        levelButtons[i].LoseFocus();
      }
    }

    //--------------------------------------------------------------------------------
    protected override void RegisterCallbacks()
    {
      // The true flag registers; UnregisterCallbacks passes false with matching delegates to undo
      // exactly this setup.
      focusManagement.UseUpAndDownControls(true, new FocusManagementDelegate(OnSelectUpControl), new FocusManagementDelegate(OnSelectDownControl));
      focusManagement.UseLeftAndRightControls(true, new FocusManagementDelegate(OnSelectLeftControl), new FocusManagementDelegate(OnSelectRightControl));
      focusManagement.RegisterCallbacks(true);

      InputManager.KeyReleasedEvent += new OnKeyEvent(OnKeyReleased);
      // B and Back share one handler, so both leave the screen.
      InputManager.BGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadGoBackEvent);
      InputManager.BackGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadGoBackEvent);
      InputManager.YGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadGoToLeaderboards);


      // Only visible buttons are subscribed, and UnregisterCallbacks only unsubscribes visible
      // ones, so Visible must not change between the two calls or the subscriptions will not
      // match.
      for (int i = 0; i < levelButtons.Length; i++)
      {
        if (levelButtons[i].Visible)
        {
          levelButtons[i].ButtonPressedEvent += new OnButtonPressed(OnLevelSelected);
        }
      }
    }

    //--------------------------------------------------------------------------------
    protected override void UnregisterCallbacks()
    {
      focusManagement.UseUpAndDownControls(false, new FocusManagementDelegate(OnSelectUpControl), new FocusManagementDelegate(OnSelectDownControl));
      focusManagement.UseLeftAndRightControls(false, new FocusManagementDelegate(OnSelectLeftControl), new FocusManagementDelegate(OnSelectRightControl));
      focusManagement.RegisterCallbacks(false);

      // Removal works with a fresh delegate because C# delegates compare equal when the target and
      // method match.
      InputManager.KeyReleasedEvent -= new OnKeyEvent(OnKeyReleased);
      InputManager.BGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadGoBackEvent);
      InputManager.BackGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadGoBackEvent);
      InputManager.YGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadGoToLeaderboards);

      for (int i = 0; i < levelButtons.Length; i++)
      {
        if (levelButtons[i].Visible)
        {
          levelButtons[i].ButtonPressedEvent -= new OnButtonPressed(OnLevelSelected);
        }
      }
    }

    //--------------------------------------------------------------------------------
    public override void Update(float elapsedInSecs)
    {
      // Labels are updated from the current focus before the base update runs.
      UpdateSelectedLevel();
      base.Update(elapsedInSecs);
    }

    //--------------------------------------------------------------------------------
    protected override void RenderBackground(float elapsedInSecs)
    {
      base.RenderBackground(elapsedInSecs);


      Texture2D backgroundTexture = PlainColorTexture.PlainTexture;
      // Draws a translucent dark-blue panel over the middle of the window, from 17.5% to 82.5% of
      // each dimension, behind the button grid that spans 0.3 to 0.7.
      Rectangle targetRect = new Rectangle((int)(0.175f * WindowRect.Width), (int)(0.175f * WindowRect.Height),
                                             (int)(0.65f * WindowRect.Width), (int)(0.65f * WindowRect.Height));
      SpriteBatch.Draw(backgroundTexture, targetRect, new Color(0.1f, 0.16f, 0.37f, 0.75f));
    }

    //--------------------------------------------------------------------------------
    private void FillSetupInfo(int levelIndex)
    {
      // levelIndex is a global index into the level list, as made by GetLevelIndex, not a button
      // index.
      setupInfo.LevelName = LevelManager.Instance.GetGameLevel(levelIndex).Name;
      // Both branches copy the user's input type; only the player count differs, 2 for co-op and 1
      // for every other game type.
      if (setupInfo.GameType != GameType.CoopGame)
      {
        setupInfo.PlayerSetupInfo.InputType = setupInfo.User.InputType;
        setupInfo.NumPlayers = 1;
      }
      else
      {
        setupInfo.NumPlayers = 2;
        setupInfo.PlayerSetupInfo.InputType = setupInfo.User.InputType;
      }
    }

    //--------------------------------------------------------------------------------
    public void SetLevelButtonImages()
    {
      int levelSet = setupInfo.LevelSet;
      // Example: level set 1 shows levels 9–17; if only 13 levels exist, buttons 0–3 are filled
      // and buttons 4–8 are hidden by the second loop.
      int indexOffset = levelSet * NumButtonsPerSet;

      LevelManager lm = LevelManager.Instance;
      int i = 0;
      // i is declared outside the loop so the second loop can continue from the first unfilled
      // button.
      for (; i < levelButtons.Length && indexOffset + i < lm.GameLevels.Count; i++)
      {
        LevelDesc levelDesc = lm.GetGameLevel(indexOffset + i);
        // All three image slots get the same level image, so the button looks the same in every
        // state.
        levelButtons[i].Images[0] = levelDesc.FrontendImage;
        levelButtons[i].Images[1] = levelDesc.FrontendImage;
        levelButtons[i].Images[2] = levelDesc.FrontendImage;
        levelButtons[i].Visible = true;

        // A locked level stays visible but disabled, which keeps it out of focus navigation and
        // makes GetLevelIndex return -1 for it.
        levelButtons[i].Enabled = setupInfo.User.IsLevelUnlocked(levelDesc.Name, setupInfo.GameType);

        int bestScore;
        GameRating rating;

        GetBestScoreLevel(i, out bestScore, out rating);
        // The rating badge appears only after the level has a positive best score in the current
        // game type.
        levelButtons[i].ShowRating = bestScore > 0;
        levelButtons[i].Rating = rating;
      }

      for (; i < levelButtons.Length; ++i)
      {
        levelButtons[i].Visible = false;
        levelButtons[i].Enabled = false;
      }
    }

    //--------------------------------------------------------------------------------
    private int GetLevelIndex(LevelButton button)
    {
      // Disabled (locked or hidden) buttons map to no level.
      if (!button.Enabled)
      {
        return -1;
      }

      // Finds the button's slot by reference comparison against the grid.
      int buttonIndex = -1;
      int i;
      for (i = 0; i < levelButtons.Length; i++)
      {
        if (levelButtons[i] == button)
        {
          buttonIndex = i;
          break;
        }
      }

      System.Diagnostics.Debug.Assert(buttonIndex >= 0 && buttonIndex < levelButtons.Length, "Where does this button come from?!");
      if (buttonIndex < 0 && buttonIndex >= levelButtons.Length)
        return -1;

      // Converts the slot to a global index, e.g. set 2, slot 4 gives 9 * 2 + 4 = 22.
      int level = NumButtonsPerSet * setupInfo.LevelSet + buttonIndex;
      return level;
    }

    //--------------------------------------------------------------------------------
    private int FindFocusedButton()
    {
      // Returns the first focused button, or -1 when none has focus, which the navigation handlers
      // and UpdateSelectedLevel treat as "no selection".
      for (int i = 0; i < levelButtons.Length; i++)
      {
        if (levelButtons[i].Focus)
        {
          return i;
        }
      }
      return -1;
    }

    //--------------------------------------------------------------------------------
    private void GetRatingAndTopScore(LevelUserRecords records, out GameRating rating, out int topScore)
    {
      // Only Normal and TimeTrial are handled. CoOperative falls into the default branch, which
      // reports rating D and score 0 in the label.
      switch (setupInfo.GameType)
      {
        // Feeds topScoreLabel; the per-mode fields are picked to match the current game type.
        case GameType.NormalGame:
          rating = records.RatingNormal;
          topScore = records.BestScoreNormal;
          break;
        case GameType.TimeTrial:
          rating = records.RatingTimeTrial;
          topScore = records.BestScoreTimeTrial;
          break;
        default:
          System.Diagnostics.Debug.Assert(false, "Invalid or unknown game type: " + setupInfo.GameType + "!");
          rating = GameRating.D;
          topScore = 0;
          break;
      }
    }

    //--------------------------------------------------------------------------------
    private void DoGoToLeaderboards()
    {
      // Raising the event is optional; with no subscriber the request is ignored.
      if (GoToLeaderboards != null)
        GoToLeaderboards(this);
    }

    //--------------------------------------------------------------------------------
    private int GetBestScoreLevel(int buttonIndex)
    {
      // Returns 0 for an unknown game type, so callers treat it as "not yet scored".
      int bestScore = 0;
      // Same global index formula as GetLevelIndex; buttonIndex may be -1 here only through
      // Activate's i - 1, which is reached only for i > 0.
      int level = NumButtonsPerSet * setupInfo.LevelSet + buttonIndex;
      if (level >= 0)
      {
        // Indexes GameLevels directly, so the computed level must be within the list.
        LevelUserRecords records = setupInfo.User.GetLevelInfo(LevelManager.Instance.GameLevels[level].Name);
        switch (setupInfo.GameType)
        {
          case GameType.NormalGame:
            bestScore = records.BestScoreNormal;
            break;
          case GameType.TimeTrial:
            bestScore = records.BestScoreTimeTrial;
            break;
          case GameType.CoopGame:
            bestScore = records.BestScoreCoop;
            break;
          default:
            System.Diagnostics.Debug.Assert(false, "Unknown game type " + setupInfo.GameType + "!");
            break;
        }
      }

      return bestScore;
    }

    //--------------------------------------------------------------------------------
    private void GetBestScoreLevel(int buttonIndex, out int bestScore, out GameRating rating)
    {
      // Defaults of score 0 and rating D stand for an unplayed level and stay in place for an
      // unknown game type.
      bestScore = 0;
      rating = GameRating.D;

      int level = NumButtonsPerSet * setupInfo.LevelSet + buttonIndex;
      if (level >= 0)
      {
        LevelUserRecords records = setupInfo.User.GetLevelInfo(LevelManager.Instance.GameLevels[level].Name);
        switch (setupInfo.GameType)
        {
          case GameType.NormalGame:
            bestScore = records.BestScoreNormal;
            rating = records.RatingNormal;
            break;
          case GameType.TimeTrial:
            bestScore = records.BestScoreTimeTrial;
            rating = records.RatingTimeTrial;
            break;
          // Unlike GetRatingAndTopScore, this overload also covers co-op, so button badges show
          // co-op ratings.
          case GameType.CoopGame:
            bestScore = records.BestScoreCoop;
            rating = records.RatingCoop;
            break;
          default:
            System.Diagnostics.Debug.Assert(false, "Unknown game type " + setupInfo.GameType + "!");
            break;
        }
      }
    }

    //--------------------------------------------------------------------------------
    public void OnKeyReleased(object sender, KeyEventArgs args)
    {
      // Keys are ignored unless the keyboard is the input type this screen was activated with.
      if (activeInputType != InputType.Keyboard)
      {
        return;
      }

      if (args.key == Keys.Escape)
      {
        if (GoBackToLevelSelect != null)
          GoBackToLevelSelect(this);
      }
      else if (args.key == Keys.Space)
      {
        DoGoToLeaderboards();
      }
    }

    //--------------------------------------------------------------------------------
    public void OnGamePadGoBackEvent(object sender, GamePadEventArgs args)
    {
      // Only reacts when the numeric value of the active input type equals the pad's player index,
      // so other pads cannot leave the screen.
      if ((int)activeInputType != (int)args.playerIndex)
      {
        return;
      }

      if (GoBackToLevelSelect != null)
        GoBackToLevelSelect(this);
    }

    //--------------------------------------------------------------------------------
    public void OnGamePadGoToLeaderboards(object sender, GamePadEventArgs args)
    {
      // No player index check is made here, so a Y release from any pad opens the leaderboards.
      DoGoToLeaderboards();
    }

    //--------------------------------------------------------------------------------
    public void OnLevelSelected(object sender, EventArgs args)
    {
      LevelButton levelButton = sender as LevelButton;
      // Only LevelButton instances are expected to raise this event; any other sender is ignored
      // after the assert.
      System.Diagnostics.Debug.Assert(levelButton != null, "Who the hell called this function then?!");
      if (levelButton == null)
        return;

      // Converts the pressed button to a global level index before it is written into setupInfo
      // and StartGame is raised.
      int level = GetLevelIndex(levelButton);
      FillSetupInfo(level);

      if (StartGame != null)
        StartGame(this);
    }

    //--------------------------------------------------------------------------------
    public void OnGoBackButtonPressed(object sender, EventArgs args)
    {
      // Raises the same event as Escape, B and Back.
      if (GoBackToLevelSelect != null)
        GoBackToLevelSelect(this);
    }

#region focus management

    public void OnSelectUpControl()
    {
      // The current button loses focus first; if the target is disabled, focus goes back to the
      // current button.
      int nextSelect = -1;

      int currentButton = FindFocusedButton();
      if (currentButton >= 0)
      {
        levelButtons[currentButton].LoseFocus();
      }
      // Moves one row up and wraps from the top row to the bottom: 1 → -2 → 7. With no focus (-1)
      // the target is -4 + 9 = 5.
      nextSelect = currentButton - NumButtonsPerRow;
      if (nextSelect < 0)
      {
        nextSelect = nextSelect + NumButtonsPerSet;
      }

      // If the target is disabled, the current button is chosen again; if nothing had focus this
      // yields -1 and no button is focused.
      if (nextSelect >= 0 && !levelButtons[nextSelect].Enabled)
      {
        nextSelect = currentButton;
      }

      if (nextSelect >= 0 && nextSelect < levelButtons.Length && levelButtons[nextSelect].Enabled)
      {
        levelButtons[nextSelect].GainFocus();
      }
    }

    public void OnSelectDownControl()
    {
      int nextSelect = -1;

      int currentButton = FindFocusedButton();
      if (currentButton >= 0)
      {
        levelButtons[currentButton].LoseFocus();
      }
      // Moves one row down and wraps from the bottom row to the top: 7 → 10 % 9 = 1. With no focus
      // (-1) the target is 2.
      nextSelect = (currentButton + NumButtonsPerRow) % NumButtonsPerSet;
      if (nextSelect >= 0 && !levelButtons[nextSelect].Enabled)
      {
        nextSelect = currentButton;
      }

      if (nextSelect >= 0 && nextSelect < levelButtons.Length && levelButtons[nextSelect].Enabled)
      {
        levelButtons[nextSelect].GainFocus();
      }
    }

    public void OnSelectLeftControl()
    {
      int nextSelect = -1;

      int currentButton = FindFocusedButton();
      if (currentButton >= 0)
      {
        levelButtons[currentButton].LoseFocus();
      }

      // Splits the index into row start and column: button 5 gives column 2 and row start 3.
      int relativeButton = currentButton % NumButtonsPerRow;
      int rowStart = currentButton - relativeButton;

      // Steps one column left and wraps within the row: column 0 becomes 2, so button 3 → 5. With
      // no focus, -1 % 3 is -1 in C#, giving row start 0 and column 1.
      relativeButton--;
      if (relativeButton < 0)
      {
        relativeButton += NumButtonsPerRow;
      }

      nextSelect = rowStart + relativeButton;
      // Focus never leaves the row through left and right; a disabled target keeps focus on the
      // current button.
      if (nextSelect >= 0 && !levelButtons[nextSelect].Enabled)
      {
        nextSelect = currentButton;
      }


      if (nextSelect >= 0 && nextSelect < levelButtons.Length && levelButtons[nextSelect].Enabled)
      {
        levelButtons[nextSelect].GainFocus();
      }
    }

    public void OnSelectRightControl()
    {
      int nextSelect = -1;

      int currentButton = FindFocusedButton();
      if (currentButton >= 0)
      {
        levelButtons[currentButton].LoseFocus();
      }

      int relativeButton = currentButton % NumButtonsPerRow;
      int rowStart = currentButton - relativeButton;

      // Steps one column right and wraps within the row: button 5 → column 0 → button 3. With no
      // focus this yields button 0.
      relativeButton = (relativeButton + 1) % NumButtonsPerRow;

      nextSelect = rowStart + relativeButton;
      if (nextSelect >= 0 && !levelButtons[nextSelect].Enabled)
      {
        nextSelect = currentButton;
      }

      if (nextSelect >= 0 && nextSelect < levelButtons.Length && levelButtons[nextSelect].Enabled)
      {
        levelButtons[nextSelect].GainFocus();
      }
    }

    private void UpdateSelectedLevel()
    {
      // With no focused button both labels are blanked, for example when every reachable button is
      // disabled.
      if (FindFocusedButton() < 0)
      {
        topScoreLabel.Text = "";
        mapNameLabel.Text = "";
      }
      else
      {
        // FindFocusedButton is called again here; focus does not change between the two calls
        // within this method.
        int level = GetLevelIndex(levelButtons[FindFocusedButton()]);

        LevelDesc levelDesc = LevelManager.Instance.GetGameLevel(level);
        // Records are looked up by level name; a missing level descriptor leaves records null and
        // clears the score label.
        LevelUserRecords records = (levelDesc == null) ? null : (LevelUserRecords)setupInfo.User.GetLevelInfo(levelDesc.Name);

        if (records == null)
        {
          topScoreLabel.Text = "";
        }
        else
        {
          GameRating bestRating;
          int bestScore;
          GetRatingAndTopScore(records, out bestRating, out bestScore);

          // The rating enum is printed by name through string concatenation, e.g. "Best Rating: D
          // High Score: 0".
          topScoreLabel.Text = "Best Rating: " + bestRating + "  High Score: " + bestScore;
        }

        if (levelDesc != null)
        {
          mapNameLabel.Text = levelDesc.Name;
        }
        else
        {
          mapNameLabel.Text = "";
        }
      }
    }

#endregion
  }
}
