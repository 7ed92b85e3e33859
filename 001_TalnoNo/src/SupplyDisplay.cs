using System;
using System.Linq;
using SFML.Graphics;

namespace TalnoNo
{
  //if we choose not to use this, we will have to implement an update pattern inside geoscape.cs
  class SupplyDisplay
  {
    /// <summary>
    /// Each value is seconds for a transition to go from 0 to 1.
    /// </summary>
    const float TICKUPTIME = 0.30f; //can vary
    const float SPAWNANIMTIME = 0.30f; //grows from small size to regular size
    const float MOVETIME = 0.50f;
    const float PAUSETIME = 0.30f; //tracks how long to pause during movement

    Vector2 destinationPosition;

    int tileX;
    int tileY;
    float displayValue;
    float tickTransition = 0;
    float spawnTransition = 0;
    float stateTransition = 0;
    float moveTransition = 0;
    Color fontColor;

    /// <summary>
    /// Moves forward only: inactive, tickingup, pause, moving, done. Pause has no timer and waits
    /// for StartMoving.
    /// </summary>
    enum SupplyDisplayState { inactive, tickingup, pause, moving, done };
    SupplyDisplayState supplyDisplayState = SupplyDisplayState.inactive;

    event EventHandler<GenericArgs> onAddSupply;

    public SupplyDisplay(int posX, int posY, Vector2 endPos, float supplyAmount, Color color, EventHandler<GenericArgs> doneEvent)
    {
      tileX = posX;
      tileY = posY;
      displayValue = supplyAmount;
      destinationPosition = endPos;
      onAddSupply = doneEvent;
      fontColor = color;
    }

    public float DisplayValue
    {
      get { return displayValue; }
    }

    //Designed to outlast the super. Sub must call "Update" periodically to work.
    public void Activate()
    {
      supplyDisplayState = SupplyDisplayState.tickingup;
    }

    /// <summary>
    /// Calling this before the tick-up finishes skips the rest of it; spawn and tick transitions
    /// then stay where they stopped.
    /// </summary>
    public void StartMoving()
    {
      supplyDisplayState = SupplyDisplayState.moving;
    }

    public void Update(float elapsedTime)
    {
      if(supplyDisplayState == SupplyDisplayState.tickingup)
      {
        spawnTransition = Helpers.Clamp(spawnTransition + Helpers.GetDelta(elapsedTime, SPAWNANIMTIME));
        stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, TICKUPTIME));
        tickTransition = Helpers.Clamp(tickTransition + Helpers.GetDelta(elapsedTime, TICKUPTIME));

        //drop
        if(stateTransition >= 1.0f)
        {
          supplyDisplayState = SupplyDisplayState.pause;
          stateTransition = 0;
        }
      }
      else if(supplyDisplayState == SupplyDisplayState.moving)
      {
        stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, MOVETIME));
        moveTransition = Helpers.Clamp(moveTransition + Helpers.GetDelta(elapsedTime, MOVETIME));
        // Fires the callback exactly once, because done is never left again.
        if(stateTransition >= 1.0f)
        {
          supplyDisplayState = SupplyDisplayState.done;
          stateTransition = 0;

          //OnDeath Event
          if(onAddSupply != null)
          {
            GenericArgs args = new GenericArgs();
            // int01 is truncated; listeners needing the exact value read DisplayValue.
            args.int01 = (int)displayValue;
            onAddSupply(this, args);
          }
        }
      }

    }

    public void Draw()
    {
      // Nothing is drawn before Activate or after arrival, so the counter vanishes when its points
      // are applied.
      if(supplyDisplayState == SupplyDisplayState.inactive || supplyDisplayState == SupplyDisplayState.done)
        return;

      ScreenManager screenManager = Assets.screenManager;
      //This will be obscured by fluid, but that's ok.

      float scale = Helpers.PopLerp(0, 1.2f, 0.9f, spawnTransition);
      // Start point is recomputed from the world tile each frame, so a counter that has not left
      // yet follows the camera.
      Vector2 startPos = Helpers.GetCoordsFromWorld(tileX * Constants.TILESIZE, tileY * Constants.TILESIZE);
      startPos.Y += Helpers.PopLerp(50, -20, 0, tickTransition);

      //mod end position
      float t = Helpers.smoothstep(moveTransition);
      // Smoothstep eases the flight in and out along a straight line to the button.
      Vector2 middlePos = Helpers.Lerp(startPos, destinationPosition, t);

      //new glow on white
      //new 2d drawing system, should be much easier to draw glows and such (size variation not optmized atm)
      float glowScale = Helpers.PopLerp(0, 6, 5, spawnTransition);
      glowScale += Helpers.Pulse(0.30f, 16);

      screenManager.drawmanager.Draw(Sprites.particles.glow16, middlePos, Color.White, 0, glowScale);

      screenManager.drawmanager.DrawString(Assets.Fonts.din027, "+" + displayValue, middlePos + new Vector2(0, -3), fontColor, 0, TextAlign.CenterCenter, scale);
    }
  } //class SupplyDisplay

}
