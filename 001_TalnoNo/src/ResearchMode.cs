/*
 * Runs the research phase. On entry it counts human-owned territories that have labs, and with
 * none it goes straight to the done callback. Otherwise it plays a fanfare and moves the camera.
 * When orders start, it builds one SupplyDisplay per lab territory and, if a project is chosen,
 * times a sequence that reveals them and flies each to the research button. Each arrival adds its
 * value to the chosen item's progress, and completion moves the item out and can unlock pooled
 * items. The project is picked in a ResearchScreen whose callback writes selectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SFML.Graphics;
using SFML.Window;
using SFML.Audio;

namespace TalnoNo
{
  class ResearchMode : GeoControlMode
  {
    /// <summary>
    /// Ticking runs tickReveal, tickRevealWait, tickMoving, tickMovingWait and then orders. Only
    /// the orders state lets the menu buttons take input, and StartOrders goes straight to orders
    /// when there is nothing to tick.
    /// </summary>
    public enum ResearchModeState {fanfare, tickReveal, tickRevealWait, tickMoving, tickMovingWait, orders};

    // variables
    const int DONEBUTTONWIDTH = 150;
    const int DONEBUTTONHEIGHT = 50;

    /// <summary>
    /// Each tick constant is the time base given to Helpers.GetDelta for one phase. The DELAY
    /// values space out successive displays, and the WAIT values hold after the last display before
    /// the next phase begins.
    /// </summary>
    const float TICKREVEALDELAY = 0.1f;
    const float TICKREVEALWAIT = 1.0f;

    const float TICKMOVEDELAY = 0.08f;
    const float TICKMOVEWAIT = 0.7f;

    /// <summary>
    /// Index into researchableItems of the active project, or -1 for none. ResearchCompleted resets
    /// it to -1 because the item is removed, and the old index would then point at a different
    /// item.
    /// </summary>
    int selectedItem = -1;

    GeoScape ownerGeoscape;
    MenuButton[] menuButtons;
    /// <summary>
    /// Locked items wait here until DoUnlockKey moves them into researchableItems. completedItems
    /// only collects finished items.
    /// </summary>
    List<ResearchItem> researchPool;
    List<ResearchItem> researchableItems;
    List<ResearchItem> completedItems;
    /// <summary>
    /// Rebuilt on every StartOrders with one entry per human lab territory. tickingIndex walks
    /// through it during the reveal and move phases.
    /// </summary>
    SupplyDisplay[] researchDisplays;

    int tickingIndex = 0;
    float stateTransition = 0;
    float currentResearchSpeed = 0;

    ResearchModeState researchModeState;

    event EventHandler<EventArgs> onDoneEvent;

    // interface
    public ResearchMode(GeoScape geoscape, EventHandler<EventArgs> doneEvent)
    {
      ownerGeoscape = geoscape;
      onDoneEvent = doneEvent;
      completedItems = new List<ResearchItem>();

      AddInitialResearchItems();
      CreateMenuButtons();
    }

    private void CreateMenuButtons()
    {
      int screenx = Constants.optionsData.VideoWidth;
      int screeny = Constants.optionsData.VideoHeight;

      MenuButton doneButton = new MenuButton(screenx - 120, screeny - 100, DONEBUTTONWIDTH, DONEBUTTONHEIGHT, OnDone);
      MenuButton newResearchButton = new MenuButton(screenx / 2, screeny - 100, 400, 90, OnNewResearch);

      // Other methods reach these buttons by index. Index 0 is the Done button drawn by
      // DrawExitButton. Index 1's position is both the target each SupplyDisplay flies to and
      // where DrawResearchButton draws the project panel.
      menuButtons = new MenuButton[]{ doneButton, newResearchButton };
    }

    /// <summary>
    /// Counts territories rather than lab locations, so a territory with several LabLocations still
    /// counts once. A null LabLocations means the territory has no lab.
    /// </summary>
    private int GetLabAmount()
    {
      int counter = 0;

      for(int i = 0;i < ownerGeoscape.Territories.Length;i++)
      {
        if(ownerGeoscape.Territories[i].Owner == Faction.human && ownerGeoscape.Territories[i].LabLocations != null)
          counter++;
      }

      return counter;
    }

    private void AddInitialResearchItems()
    {
      researchableItems = new List<ResearchItem>();
      researchableItems.Add(new RI_ZombieCorpse());
      researchableItems.Add(new RI_SiegeArtillery());

      researchPool = new List<ResearchItem>();
      researchPool.Add(new RI_SuperArtillery());
      researchPool.Add(new RI_ScorchedEarth());
    }

    private void OnDone(Object sender, EventArgs e)
    {
      // Without a handler there is no next phase to hand over to, so pressing Done does nothing.
      if(onDoneEvent == null)
        return;

      //if we have research items available make users choose one
      //bypass this if no labs
      //if we're in the middle of choosing an item, don't double up
      if(selectedItem < 0 && researchableItems.Count > 0 && GetLabAmount() > 0 && researchModeState == ResearchModeState.orders)
      {
        // Reached only when no project is chosen, items exist, labs exist and the mode is taking
        // orders. It opens the picker, then adds a popup, and returns without firing onDoneEvent.
        // The player must press Done again after choosing.
        Screen screen = new ResearchScreen(researchableItems, selectedItem, currentResearchSpeed, OnResearchScreenSelectedItem);
        Assets.screenManager.AddScreen(screen);

        //research lab sound
        Assets.screenManager.audiomanager.PlaySound("lab");


        //popup asking for a research selection
        screen = new Popup("SELECT RESEARCH PROJECT", "The Department of Retribution requests you select their next research project.");
        Assets.screenManager.AddScreen(screen);
      }
      else
      {
        //turn off hover image
        ownerGeoscape.SetHoverDraw(false);
        //move on to organize (or whatever the next phase is)
        onDoneEvent(this, new EventArgs());
      }
    }

    /// <summary>
    /// Always opens the picker with the current selection pre-checked. The button itself is only
    /// polled in the orders state.
    /// </summary>
    void OnNewResearch(object sender, EventArgs e)
    {
      Screen screen = new ResearchScreen(researchableItems, selectedItem, currentResearchSpeed, OnResearchScreenSelectedItem);
      Assets.screenManager.AddScreen(screen);
    }

    /// <summary>
    /// e.int01 is the picker's selected index. It can be -1 when signing happened with an empty
    /// list. Cancelling the picker never calls this, so the previous choice stays.
    /// </summary>
    void OnResearchScreenSelectedItem(object sender, GenericArgs e)
    {
      if(e == null)
        return;

      selectedItem = e.int01;
    }

    public override void Activate(int playerIndex, GenericArgs e)
    {
      // With no labs, OnDone cannot take its picker branch because GetLabAmount is 0. onDoneEvent
      // fires at once, and base.Activate and the camera move are skipped.
      if(GetLabAmount() <= 0)
      {
        OnDone(this, new EventArgs());
      }
      else
      {
        tickingIndex = 0;
        researchModeState = ResearchModeState.fanfare;

        Assets.screenManager.audiomanager.PlaySound("fanfare");

        //do some animations here
        base.Activate(playerIndex, e);

        // Targets the horizontal middle of the region grid and 40% of its height, in world units.
        // With 41 columns and 30 rows, x is 41/2 = 20 (integer division) times TILESIZE, and y is
        // 12 times TILESIZE.
        ownerGeoscape.camera1.ChoreoMoveTo(ownerGeoscape.Regions.GetLength(0)/2 * Constants.TILESIZE, ownerGeoscape.Regions.GetLength(1) * 0.40f * Constants.TILESIZE, 1, 1);
        GenerateDarkTiles_Friendly(ownerGeoscape);
      }
    }

    public override void StartOrders()
    {
      // Speed is recomputed before the displays are built so that the panel's time estimate
      // matches the current lab holdings.
      currentResearchSpeed = GenerateResearchSpeed();

      // Displays are built even without a chosen project. In that case they stay inactive and are
      // not drawn, and the mode goes straight to orders.
      if(GenerateResearchDisplays() && selectedItem >= 0)
        researchModeState = ResearchModeState.tickReveal;
      else
        GotoOrdersMode();
    }

    void GotoOrdersMode()
    {
      ownerGeoscape.SetHoverDraw(true);
      // Only GotoOrdersMode turns hover drawing back on; OnDone turns it off again when leaving.
      researchModeState = ResearchModeState.orders;

      List<int> displayAmounts = new List<int>();

      //store off which territories to animate moving
      for(int i = 0;i < ownerGeoscape.Territories.Length;i++)
      {
        if(ownerGeoscape.Territories[i].Owner != Faction.human)
          continue;

        displayAmounts.Add(i);
      }
    }

    /// <summary>
    /// Sums ResearchFactor over human territories with labs. Factors of 1.5 and 2 give 3.5, and no
    /// labs give 0.
    /// </summary>
    float GenerateResearchSpeed()
    {
      float amount = 0;

      for(int i = 0;i < ownerGeoscape.Territories.Length;i++)
      {
        if(ownerGeoscape.Territories[i].Owner == Faction.human && ownerGeoscape.Territories[i].LabLocations != null)
          amount += ownerGeoscape.Territories[i].ResearchFactor;
        
      }

      return amount;
    }

    bool GenerateResearchDisplays()
    {
      List<SupplyDisplay> displays = new List<SupplyDisplay>();

      for(int i = 0;i < ownerGeoscape.Territories.Length;i++)
      {
        if(ownerGeoscape.Territories[i].Owner == Faction.human && ownerGeoscape.Territories[i].LabLocations != null)
        {
          // Only the first lab location of a territory is used as the display's start tile.
          int tilex = ownerGeoscape.Territories[i].LabLocations[0].X;
          int tiley = ownerGeoscape.Territories[i].LabLocations[0].Y;
          Vector2 destPos = new Vector2(menuButtons[1].PositionX, menuButtons[1].PositionY);

          SupplyDisplay supplyDisplay = new SupplyDisplay(tilex, tiley, destPos, ownerGeoscape.Territories[i].ResearchFactor, Constants.RESEARCHCOLOR, OnTickMoveDone);
          displays.Add(supplyDisplay);
        }
      }

      researchDisplays = displays.ToArray();
      if(researchDisplays == null)
        return false;

      if(researchDisplays.Length <= 0)
        return false;

      return true;
    }

    /// <summary>
    /// The sender is the SupplyDisplay that arrived, and its float DisplayValue is used rather than
    /// the truncated int01 in the args. If an earlier arrival already completed the item,
    /// selectedItem is -1 and any later amounts are dropped.
    /// </summary>
    void OnTickMoveDone(Object sender, GenericArgs e)
    {
      if(selectedItem < 0 || selectedItem > researchableItems.Count - 1)
        return;

      float amount = ((SupplyDisplay)sender).DisplayValue;
      researchableItems[selectedItem].AdvanceProgress(amount);

      if(researchableItems[selectedItem].Progress >= researchableItems[selectedItem].TimeRequired)
      {
        ResearchCompleted();
      }

    }

    void ResearchCompleted()
    {
      // OnComplete and the unlock loop both read the item at selectedItem before RemoveAt.
      // DoUnlockKey only appends to researchableItems, so the index still points at the completed
      // item when it is removed.
      researchableItems[selectedItem].OnComplete(ownerGeoscape.player1);

      //unlock additional items
      if(researchableItems[selectedItem].UnlockItems != null)
      {
        for(int i = 0;i < researchableItems[selectedItem].UnlockItems.Length;i++)
        {
          DoUnlockKey(researchableItems[selectedItem].UnlockItems[i]);
        }
      }

      completedItems.Add(researchableItems[selectedItem]);
      researchableItems.RemoveAt(selectedItem);
      selectedItem = -1;
    }

    public void DoUnlockKey(Type ev)
    {
      // Searches backwards for the first pool entry whose exact runtime type matches ev. It
      // applies ModifyKeys(-1) to that single entry and stops. If UnlockKeys is then 0 or less,
      // the entry moves to researchableItems. Breaking right after RemoveAt keeps the backward
      // loop valid.
      for(int i = researchPool.Count-1;i >= 0;i--)
      {
        if(researchPool[i].GetType() != ev)
          continue;

        researchPool[i].ModifyKeys(-1);

        if(researchPool[i].UnlockKeys <= 0)
        {
          researchableItems.Add(researchPool[i]);
          researchPool.RemoveAt(i);
        }

        break;
      }
    }

    /// <summary>
    /// All three run every frame, and each checks the state itself, so only one of orders or
    /// ticking acts at a time.
    /// </summary>
    protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
    {
      UpdateFanfare(elapsedTime, inputManager);
      UpdateOrders(elapsedTime, inputManager, cursorX, cursorY, world);
      UpdateTicking(elapsedTime);
    }

    private void UpdateTicking(float elapsedTime)
    {
      //mostly for cleanup
      if(researchDisplays != null)
      {
        // Displays are updated in every state so that ones already moving finish their flight
        // during tickMovingWait and orders.
        for(int i = 0;i < researchDisplays.Length;i++)
          researchDisplays[i].Update(elapsedTime);
      }

      //wait  until the start button is pressed to begin the tick moving stuff
      if(researchModeState == ResearchModeState.tickReveal)
      {
        // Each time stateTransition fills, the next display is activated and the timer restarts.
        // tickingIndex is zero here because Activate and the tickMovingWait phase reset it.
        stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, TICKREVEALDELAY));
        if(stateTransition >= 1.0f)
        {
          researchDisplays[tickingIndex].Activate();
          stateTransition = 0;
          tickingIndex++;

          // Pitch is computed after the increment, so the first click plays at 0.5 and the second
          // at 0.7.
          float pitch = 0.30f + (tickingIndex * 0.20f);
          Assets.screenManager.audiomanager.PlaySound("click", pitch);

          if(tickingIndex > researchDisplays.Length - 1)
          {
            researchModeState = ResearchModeState.tickRevealWait;
          }
        }
      }
      else if(researchModeState == ResearchModeState.tickRevealWait)
      {
        stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, TICKREVEALWAIT));
        if(stateTransition >= 1.0f)
        {
          stateTransition = 0;
          tickingIndex = 0;
          researchModeState = ResearchModeState.tickMoving;
        }
      }
      else if(researchModeState == ResearchModeState.tickMoving)
      {
        stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, TICKMOVEDELAY));

        if(stateTransition >= 1.0f)
        {
          researchDisplays[tickingIndex].StartMoving();
          float basePitch = 0.30f;
          // Here pitch is computed before the increment, so the first display's click plays at 0.3
          // and the second at 0.6.
          float pitch = basePitch + (tickingIndex * 0.30f);
          Assets.screenManager.audiomanager.PlaySound("click", pitch);

          stateTransition = 0;
          tickingIndex++;

          if(tickingIndex > researchDisplays.Length - 1)
          {
            researchModeState = ResearchModeState.tickMovingWait;
          }
        }
      }
      else if(researchModeState == ResearchModeState.tickMovingWait)
      {
        stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, TICKMOVEWAIT));
        if(stateTransition >= 1.0f)
        {
          stateTransition = 0;
          tickingIndex = 0;
          // The state is set directly, without GotoOrdersMode, so the hover drawing flag is left
          // unchanged here.
          researchModeState = ResearchModeState.orders;
        }
      }
    }

    private void UpdateOrders(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
    {
      // Buttons are only polled while taking orders, which keeps Done and New Research unclickable
      // during the tick animation.
      if(researchModeState != ResearchModeState.orders)
        return;

      for(int i = 0;i < menuButtons.Length;i++)
        menuButtons[i].UpdateInput(elapsedTime, inputManager);
    }

    void ExitMode(Object sender, EventArgs e)
    {
      // The message goes to the console, and OnDone is not called when there is no handler.
      if(onDoneEvent == null)
      {
        Assets.screenManager.console.AddMessage("sci mode: missing exit event handler");
        return;
      }

      OnDone(this, new EventArgs());
    }

    public override void Draw(float elapsedTime)
    {
      // Buttons are drawn first so the displays flying to the research panel appear over it, and
      // the fanfare is drawn last.
      DrawExitButton();
      DrawResearchButton();

      if(researchDisplays != null)
      {
        for(int i = 0;i < researchDisplays.Length;i++)
          researchDisplays[i].Draw();
      }

      DrawFanfare("RESEARCH", "Games & Theory. Retribution in the air.", Constants.RESEARCHCOLOR);
    }

    private void DrawExitButton()
    {
      // The button colour switches to the hover colour while the cursor is over it.
      Assets.screenManager.drawmanager.DrawFramedButton(menuButtons[0].PositionX, menuButtons[0].PositionY, DONEBUTTONWIDTH, (menuButtons[0].IsHovering) ? Constants.DONECOLORHOVER : Constants.DONECOLOR);
      Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid036, "Done", new Vector2(menuButtons[0].PositionX, menuButtons[0].PositionY - 7), Color.White, 0, TextAlign.CenterCenter, 1.2f);
    }

    public override void Draw3D()
    {
      base.Draw3D();
      DrawDarkenedTiles();
    }

    private void DrawResearchButton()
    {
      int PROGRESSBARWIDTH = 350;
      int PROGRESSBARHEIGHT = 40;

      int NEWRESEARCHINDEX = 1;

      FontManager font = new FontManager();

      // The panel is centred on the button position: half the width and height is subtracted, so a
      // 400-pixel-wide button starts 200 pixels left of PositionX.
      Assets.screenManager.drawmanager.DrawPaper(menuButtons[NEWRESEARCHINDEX].PositionX + (menuButtons[NEWRESEARCHINDEX].Width / -2), menuButtons[NEWRESEARCHINDEX].PositionY + (menuButtons[NEWRESEARCHINDEX].Height / -2), menuButtons[NEWRESEARCHINDEX].Width, menuButtons[NEWRESEARCHINDEX].Height, Constants.PAPERCOLOR);

      Vector2 textpos = new Vector2(menuButtons[NEWRESEARCHINDEX].PositionX, menuButtons[NEWRESEARCHINDEX].PositionY);

      //research name
      textpos.Y -= 30;
      // The project name sits 30 pixels above the panel centre. The progress bar below sits 10
      // pixels below the centre after the +40 step.
      Assets.screenManager.drawmanager.DrawString(font.din018, GetProjectName().ToUpper(), textpos, Color.Black, 0, TextAlign.CenterCenter, 0.6f);

      //progress bar
      textpos.Y += 40;
      Assets.screenManager.drawmanager.Draw(Sprites.blank, textpos + new Vector2(PROGRESSBARWIDTH / -2, PROGRESSBARHEIGHT / -2), new Color(0, 0, 0, 128), 0, new Vector2(0, 0), new Vector2(PROGRESSBARWIDTH, PROGRESSBARHEIGHT));

      if(selectedItem >= 0)
      {
        //fill
        float pct = (researchableItems[selectedItem].Progress / researchableItems[selectedItem].TimeRequired);
        if(pct > 0)
        {

          // The fill is the bar width scaled by Progress/TimeRequired, so half done gives 175 of
          // 350 pixels. A finished item is removed and the selection cleared, so the bar is then
          // hidden.
          float progress = Helpers.Lerp(0, PROGRESSBARWIDTH, pct);
          Assets.screenManager.drawmanager.Draw(Sprites.blank, textpos + new Vector2(PROGRESSBARWIDTH / -2, PROGRESSBARHEIGHT / -2), Constants.RESEARCHCOLOR, 0, new Vector2(0, 0), new Vector2(progress, PROGRESSBARHEIGHT));
        }

        string barString = string.Format("{0} remaining", Helpers.GetTimeRemaining(currentResearchSpeed, researchableItems[selectedItem].Progress, researchableItems[selectedItem].TimeRequired));
        Assets.screenManager.drawmanager.DrawStringOutline(font.share027, barString, textpos, Color.White, new Color(0, 0, 0, 128), 0f, TextAlign.CenterCenter, 0.9f);
      }
    }

    private string GetProjectName()
    {
      // The index is range-checked because the panel is drawn every frame while selectedItem can
      // change through the picker or through completion.
      if(selectedItem < 0 || selectedItem > researchableItems.Count - 1)
        return "SELECT RESEARCH PROJECT";
      return researchableItems[selectedItem].Name;
    }
  }
}
