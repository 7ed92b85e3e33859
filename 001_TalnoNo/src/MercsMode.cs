/*
 * Provides a geoscape control mode that plays a "fanfare" sound when activated and draws a
 * "MERCENARIES" fanfare banner. When orders start, it pushes a MercsScreen and passes ExitMode as
 * that screen's done callback, so closing the screen reaches the handler given to the constructor.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
	class MercsMode : GeoControlMode
	{
		GeoScape ownerGeoscape;
		
		public MercsMode(GeoScape geoscape, EventHandler<EventArgs> doneEvent)
		{
			fanfareFontSize = 3.4f;
			this.ownerGeoscape = geoscape;
			this.onDone += doneEvent;
		}
		
		public override void Activate(int playerIndex, GenericArgs e)
		{
			Assets.screenManager.audiomanager.PlaySound("fanfare");
			base.Activate(playerIndex, e);
		}
		
		public override void StartOrders()
		{
			Assets.screenManager.AddScreen(new MercsScreen(ownerGeoscape, ExitMode));
		}
		
		protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
		{
			UpdateFanfare(elapsedTime, inputManager);
		}
		
		void ExitMode(object sender, EventArgs e)
		{
			// With no handler attached, a console message is logged and nothing else happens.
			if (onDone == null) {
				Assets.screenManager.console.AddMessage("mercs mode: missing exit event handler");
				return;
			}
			onDone(this, new EventArgs());
		}
		
		public override void Draw(float elapsedTime)
		{
			DrawFanfare("MERCENARIES", "Hearts & minds. Blood & thunder.", Constants.MERCSCOLOR);
		}
		
		private event EventHandler<EventArgs> onDone;
	}
}
