using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Kiosk start for shows (the title screen's demo button when the ShowDemo option is on, or
    /// Tab held 1.5 s anywhere): shows the loading card for a moment while the old screens go,
    /// then starts a fresh campaign with the default settings for the next visitor. Without a
    /// profile it asks for one first (NewGameScreen, whose Start leads into the campaign).
    /// </summary>
    class PAXLoading : Screen
    {
        const float LOADINGTIME = 1.0f;
        private float timer;

        public PAXLoading()
        {
            transitionOnTime = 0.2f;
            transitionOffTime = 0.2f;
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
            if (State != ScreenState.Active)
                return;
            timer += elapsedTime;
            if (timer < LOADINGTIME)
                return;

            ExitScreen();
            if (Constants.profileData == null)
                Constants.profileData = StorageManager.LoadLatestProfile();
            if (Constants.profileData == null)
                ScreenManager.AddScreen(new NewGameScreen(Constants.DEFAULTVICTORYPOINTS, new bool[Constants.MAXMODIFIERS]));
            else
                ScreenManager.AddScreen(new GeoScape(null, Constants.DEFAULTVICTORYPOINTS, new bool[Constants.MAXMODIFIERS]));
        }

        public override void Draw(float elapsedTime)
        {
            ScreenManager.drawmanager.DrawFade(Helpers.fadeColor(Color.Black, Transition));
            Vector2 center = Helpers.GetScreenCenter();
            ScreenManager.drawmanager.Draw(Sprites.loading, center, Helpers.fadeColor(Color.White, Transition), 0, 1);
            ScreenManager.drawmanager.DrawString(Assets.Fonts.accid036, "LOADING", center + new Vector2(0, 80), Helpers.fadeColor(Constants.UICOLOR, Transition), 0, TextAlign.CenterCenter, 1.2f);
        }
    }
}
