/*
 * A modal picker that lists researchable items as rows with a checkbox, contract name, name,
 * percent progress and estimated time at the given speed. Hovering a row and clicking marks it as
 * selected. The signature button starts a signing animation, then a short pause, after which the
 * chosen index goes to onSelectItem in GenericArgs.int01 and the screen exits. The close button
 * exits without calling back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
  class ResearchScreen : Screen
  {
    /// <summary>
    /// Time base for the pause between finishing the signature and sending the selection.
    /// </summary>
    const float SIGNDELAYTIME = 0.2f;
    const int WIDTH = 900;
    const int HEIGHT = 600;
    const int ITEMWIDTH = 800;
    /// <summary>
    /// Horizontal offsets from the screen centre for the progress and time columns. Draw also uses
    /// TIMEREMAININGOFFSET to compute where the pop-in animation starts.
    /// </summary>
    const int PROGRESSOFFSET = 160;
    const int TIMEREMAININGOFFSET = 300;

    /// <summary>
    /// States advance from orders to signing, then signDelay, then done. Only orders reads input.
    /// </summary>
    enum ResearchScreenState { orders, signing, signDelay, done };

    ResearchScreenState researchScreenState;
    /// <summary>
    /// Row index under the cursor, recomputed each frame by UpdateOrders, with -1 meaning none.
    /// OnClickItem selects from this value rather than from the sender.
    /// </summary>
    int hoverItem = -1;
    /// <summary>
    /// Starts from the caller's current choice, so an existing project already shows its X mark.
    /// </summary>
    int selectedItem = -1;

    /// <summary>
    /// Drives how much of the signature line is drawn. It is never reset, so the line stays fully
    /// signed during signDelay.
    /// </summary>
    float signTransition = 0;
    float stateTransition = 0;

    MenuButton[] itemButtons;
    MenuButton[] bottomButtons;

    //research items
    ResearchItem[] researchItems;

    //current speed
    float researchSpeed;

    event EventHandler<GenericArgs> onSelectItem;

    public ResearchScreen(List<ResearchItem> researchableItems, int curItem, float researchspeed, EventHandler<GenericArgs> onSelect)
    {
      researchSpeed = researchspeed;
      onSelectItem = onSelect;

      //get the current items
      selectedItem = curItem;
      // The rows come from a new array built at construction, so items added to or removed from
      // the caller's list afterwards do not change the rows. Progress is still read live from the
      // same item objects.
      researchItems = researchableItems.ToArray();

      //generate buttons
      Vector2 centerScreen = Helpers.GetScreenCenter();
      Vector2 startPosition = centerScreen + new Vector2(0, -120);

      itemButtons = new MenuButton[researchableItems.Count];

      for(int i = 0;i < itemButtons.Length;i++)
      {
        itemButtons[i] = new MenuButton((int)startPosition.X, (int)startPosition.Y, ITEMWIDTH, 40, OnClickItem);
        // Rows start 120 pixels above centre and step down 30 pixels while each is 40 pixels tall,
        // so neighbouring hit areas overlap by 10. With a centre y of 360, rows sit at 240, 270
        // and 300.
        startPosition.Y += 30;
      }

      bottomButtons = new MenuButton[2];
      // The signature button sits 130 right and 210 below centre. The close button sits 475 right
      // of and 290 above centre.
      bottomButtons[0] = new MenuButton((int)centerScreen.X + 130, (int)centerScreen.Y + 210, 280, 60, OnSignature);
      bottomButtons[1] = new MenuButton((int)centerScreen.X + 500 - 25, (int)centerScreen.Y - 300 + 10, 32, 32, OnCancel);
    }

    void OnSignature(Object sender, EventArgs e)
    {
      //no research items to sign up for
      if(selectedItem < 0 && researchItems != null && researchItems.Length > 0)
        return;

      Assets.screenManager.audiomanager.PlaySound("signature");
      researchScreenState = ResearchScreenState.signing;
      // Hover is cleared because UpdateOrders stops running once signing begins, and a stale row
      // would otherwise stay highlighted.
      hoverItem = -1;
    }

    void OnCancel(Object sender, EventArgs e)
    {
      // Only the screen's own copy is reset. No callback fires, so the caller keeps its previous
      // selection.
      selectedItem = -1;
      ExitScreen();
    }

    void OnClickItem(Object sender, EventArgs e)
    {
      if(hoverItem < 0 || hoverItem > itemButtons.Length - 1)
        return;

      // Clicking the selected row again neither deselects it nor replays the sound.
      if(hoverItem == selectedItem)
        return;

      selectedItem = hoverItem;
      Assets.screenManager.audiomanager.PlaySound("write", Helpers.RandFloat(0.9f, 1.1f));
    }

    public override void UpdateInput(float elapsedTime, InputManager inputManager)
    {
      UpdateOrders(elapsedTime, inputManager);
      UpdateSignature(elapsedTime);
    }

    private void UpdateSignature(float elapsedTime)
    {
      if(researchScreenState == ResearchScreenState.signing)
      {
        // Both transitions grow at the same rate. stateTransition is reset for the delay phase,
        // while signTransition stays at 1.
        signTransition = Helpers.Clamp(signTransition + Helpers.GetDelta(elapsedTime, Constants.GAME_SIGNATURETIME));
        stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, Constants.GAME_SIGNATURETIME));

        if(stateTransition >= 1.0f)
        {
          stateTransition = 0;
          researchScreenState = ResearchScreenState.signDelay;
        }
      }

      if(researchScreenState == ResearchScreenState.signDelay)
      {
        stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, SIGNDELAYTIME));
        if(stateTransition >= 1.0f)
        {
          // Setting done first stops this branch from running again, so the callback fires only
          // once before the screen exits.
          researchScreenState = ResearchScreenState.done;

          //fire off the export current selected item
          if(onSelectItem != null)
          {
            GenericArgs args = new GenericArgs();
            args.int01 = selectedItem;
            onSelectItem(this, args);
          }

          ExitScreen();

          Assets.screenManager.audiomanager.PlaySound("whoosh");
        }
      }
    }

    private void UpdateOrders(float elapsedTime, InputManager inputManager)
    {
      if(researchScreenState != ResearchScreenState.orders)
        return;

      int hover = -1;
      for(int i = 0;i < itemButtons.Length;i++)
      {
        itemButtons[i].UpdateInput(elapsedTime, inputManager);
        // When overlapping rows are both hovered, the later index wins because it is assigned
        // last.
        if(itemButtons[i].IsHovering == true)
          hover = i;
      }
      hoverItem = hover;

      for(int i = 0;i < bottomButtons.Length;i++)
      {
        bottomButtons[i].UpdateInput(elapsedTime, inputManager);
      }
    }

    public override void Draw(float elapsedTime)
    {
      //backdrop
      ScreenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 224), this.Transition));

      Vector2 centerScreen = Helpers.GetScreenCenter();
      // With a 720-pixel-high screen and centre y of 360, POPSTARTPOS is 720 - (360 - 300) = 660.
      // PopLerp turns Transition into a vertical offset that is added to the centre and passed to
      // every row.
      int POPSTARTPOS = Constants.optionsData.VideoHeight - ((int)centerScreen.Y - TIMEREMAININGOFFSET);
      Vector2 popOffset = new Vector2(0, Helpers.PopLerp(POPSTARTPOS, -40, 0, this.Transition));
      centerScreen += popOffset;

      Color lightcolor = Helpers.fadeColor(Color.White, this.Transition);
      Color darkcolor = Helpers.fadeColor(Color.Black, this.Transition);

      FontManager font = new FontManager();

      //paper
      ScreenManager.drawmanager.DrawPaper(centerScreen.X - (WIDTH / 2), centerScreen.Y - (HEIGHT / 2), WIDTH, HEIGHT, Constants.PAPERCOLOR);

      //header
      Vector2 textpos = new Vector2(centerScreen.X, centerScreen.Y - (HEIGHT / 2));
      textpos.Y += 40;

      ScreenManager.drawmanager.Draw(Sprites.menu.nuevosCrest, textpos, lightcolor, 0, 0.6f);

      textpos.Y += 32;
      ScreenManager.drawmanager.DrawString(font.din018, "NUEVOS AIRES RESEARCH & DEVELOPMENT", textpos, darkcolor, 0, TextAlign.CenterBottom, 0.6f);
      textpos.Y += 15;
      ScreenManager.drawmanager.DrawString(font.din015, "DEPARTMENT OF RETRIBUTION", textpos, darkcolor, 0, TextAlign.CenterBottom, 0.5f);
      textpos.Y += 40;
      ScreenManager.drawmanager.DrawString(font.veteran018, "Select one (1) research proposal:", textpos, darkcolor, 0, TextAlign.CenterBottom, 0.6f);

      //column headers
      ScreenManager.drawmanager.DrawString(font.veteran018, "PROGRESS", new Vector2(centerScreen.X + PROGRESSOFFSET, textpos.Y + 40), darkcolor, 0, TextAlign.CenterBottom, 0.6f);
      ScreenManager.drawmanager.DrawString(font.veteran018, "EST. TIME", new Vector2(centerScreen.X + TIMEREMAININGOFFSET, textpos.Y + 40), darkcolor, 0, TextAlign.CenterBottom, 0.6f);

      //The following text should appear as a noteblock at the base of the note.
      //Note that this text is aligned to the baseline of the text itself

      const int BONUSHEIGHT = 120;

      // The signature note sits 120 pixels above the paper's bottom edge: with a centre y of 360
      // that is 360 + 300 - 120 = 540, before the pop offset.
      textpos.Y = centerScreen.Y + (HEIGHT / 2) - BONUSHEIGHT; //bottom of note
      ScreenManager.drawmanager.DrawString(font.veteran018, "Sign here to confirm selection:", textpos, darkcolor, 0, TextAlign.leftBottom, 0.6f);
      textpos.Y += 5; //line on bottom of text
      ScreenManager.drawmanager.DrawSignatureLine(textpos, bottomButtons[0].IsHovering, signTransition, this.Transition);


      //close button
      ScreenManager.drawmanager.DrawCloseButton(new Vector2(bottomButtons[1].PositionX, bottomButtons[1].PositionY), bottomButtons[1].IsHovering, bottomButtons[1].HoverTransition, this.Transition);

      //items
      for(int i = 0;i < itemButtons.Length;i++)
      {
        DrawResearchItem(i, popOffset);
      }
    }

    /// <summary>
    /// Rows are highlighted only on hover, and the selected row gets the blue X over its checkbox.
    /// The progress and time columns use the unshifted screen centre for X but the row's shifted Y.
    /// </summary>
    private void DrawResearchItem(int index, Vector2 offset)
    {

      Vector2 centerScreen = Helpers.GetScreenCenter();

      //Selected/hover yellow, everything else black
      //Selected means it's a real thing, like approved supply contracts.
      Color itemcolor = (index != hoverItem) ? Color.Black : Constants.RESEARCHCOLOR;
      itemcolor = Helpers.fadeColor(itemcolor, this.Transition);

      MenuButton itembutton = itemButtons[index];

      //dot
      Vector2 pos = new Vector2(itembutton.PositionX, itembutton.PositionY);
      pos += offset;
      // The row is centred on its button, so 400 pixels back is its left edge. The checkbox sits
      // 24 pixels in, the contract name 20 further, and the Name 230 beyond that.
      Vector2 startpos = pos + new Vector2(400 * -1f, 0);

      startpos.X += 24;
      Assets.screenManager.drawmanager.Draw(Sprites.menu.checkbox32, startpos, itemcolor, 0, 0.7f);

      //dot
      if(index == selectedItem)
      {
        Color markcolor = Helpers.fadeColor(new Color(0, 0, 192), this.Transition);
        Assets.screenManager.drawmanager.Draw(Sprites.menu.xmark24, startpos, markcolor, 0, 1.2f);
      }

      startpos.X += 20;

      //name of item (first name?)
      Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, researchItems[index].ContractName, startpos, itemcolor, 0, TextAlign.leftCenter, 0.6f);

      //long description of item
      startpos.X += 230;
      Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, researchItems[index].Name, startpos, itemcolor, 0, TextAlign.leftCenter, 0.6f);

      //research progress column
      startpos.X += 230;
      // The percent drives both the progress column and whether "remaining" is appended to the
      // time text.
      int pct = Helpers.GetPercentile(researchItems[index].Progress, researchItems[index].TimeRequired);
      Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, pct + "%", new Vector2(centerScreen.X + PROGRESSOFFSET, startpos.Y), itemcolor, 0, TextAlign.CenterCenter, 0.6f);

      //time remaining column
      startpos.X += 130;
      string timeremaining = Helpers.GetTimeRemaining(researchSpeed, researchItems[index].Progress, researchItems[index].TimeRequired);
      //only add "remaining" if the pct is greater than 0
      if(pct > 0)
        timeremaining += " remaining";

      Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, timeremaining, new Vector2(centerScreen.X + TIMEREMAININGOFFSET, startpos.Y), itemcolor, 0, TextAlign.CenterCenter, 0.6f);
    }
  } //class ResearchScreen

}
