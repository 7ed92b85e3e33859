/*
 * Runs the mercenary hiring screen. The constructor builds parallel arrays of hireable goodies
 * from human-owned territories plus squads already contracted by player1's control modes. Each
 * frame UpdateInput advances animations and then either runs the signing countdown or handles
 * hover, scrolling, selection and the hire and done buttons. A successful hire takes supplies,
 * marks the goodie purchased and enters the signing state. When the signature time ends,
 * DoneSigning either opens a NameSelector or hands the items over. selectedIndex is the shared
 * state that links buying, naming and giving. Draw renders the list, the sliding description
 * papers, the done button and the supplies counter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
	class MercsScreen : Screen
	{
		const int ITEMWIDTH = 300;
		const int ITEMHEIGHT = 60;
		const int ITEMGAP = 4;
		const float DESC_TRANS_ONTIME = 0.3f;
		const float DESC_TRANS_OFFTIME = 0.5f;
		/// <summary>
		/// -1 means nothing is selected; otherwise this indexes purchaseables and every array that
		/// runs parallel to it.
		/// </summary>
		int selectedIndex = -1;
		int hoverIndex = -1;
		const int HIREWIDTH = 250;
		const int HIREHEIGHT = 70;
		const int DONEWIDTH = 120;
		const int DONEHEIGHT = 50;
		const int LIST_X = -470;
		/// <summary>
		/// listOffset is the vertical scroll, added to item Y at hit-test and draw time. It is
		/// tweened from listOffsetOrigin to listOffsetTarget as listTransition runs from 0 to 1.
		/// </summary>
		float listOffset;
		float listTransition;
		float listOffsetOrigin;
		float listOffsetTarget;
		float[] signatureTransition;
		/// <summary>
		/// Holds a random vertical start offset per item, from which its description paper slides
		/// to rest.
		/// </summary>
		int[] purchaeableOffset;
		Goodie[] purchaseables;
		Vector2[] purchaseablePositions;
		float[] purchaseableTransition;
		GeoScape ownerGeoscape;
		bool hireHover;
		Vector2 hirePos;
		Vector2 donePos;
		
		enum MercsScreenState
		{
			normal,
			signing
		}
		
		/// <summary>
		/// While this is signing, UpdateInput skips all mouse and keyboard handling. That keeps
		/// selectedIndex fixed until DoneSigning reads it.
		/// </summary>
		MercsScreenState mercsScreenState;
		float stateTransition;
		
		public MercsScreen(GeoScape geoscape, EventHandler<EventArgs> doneEvent)
			:base()
		{
			this.ownerGeoscape = geoscape;
			this.onDone += doneEvent;
			ParseItems(geoscape);
		}
		
		private event EventHandler<EventArgs> onDone;
		
		public override void Initialize()
		{
			Vector2 centerPos = Helpers.GetScreenCenter();
			// Each is the centre of a button hit box; the hire position also anchors the signature
			// line.
			hirePos = centerPos + new Vector2(165, 190);
			donePos = centerPos + new Vector2(400, 300);
		}
		
		void ParseItems(GeoScape ownerGeoscape)
		{
			List<Goodie> goodies = new List<Goodie>();
			for (int i = 0; i < ownerGeoscape.Territories.Length; i++) {
				// Only human-owned territories holding a goodie are listed. originTerritory is
				// stored so BuyItem can clear that territory afterwards.
				if (ownerGeoscape.Territories[i].Owner == Faction.human && ownerGeoscape.Territories[i].goodie1 != null) {
					ownerGeoscape.Territories[i].goodie1.originTerritory = i;
					goodies.Add(ownerGeoscape.Territories[i].goodie1);
				}
			}
			AddExistingModes(goodies);
			// Sorts by Name, and for equal names by isPurchased. Because false sorts before true,
			// unhired entries come before hired ones of the same name.
			goodies.Sort(delegate(Goodie p1, Goodie p2) {
							return p1.Name.CompareTo(p2.Name) == 0 ? p1.isPurchased.CompareTo(p2.isPurchased) : p1.Name.CompareTo(p2.Name);
							} );
			purchaseables = goodies.ToArray();
			purchaseablePositions = new Vector2[purchaseables.Length];
			// Positions start 200 above the screen centre and step by 64 (ITEMHEIGHT plus 4). For
			// example, item 2 sits 72 above centre. Scroll is not included here.
			Vector2 itemPos = Helpers.GetScreenCenter() + new Vector2(LIST_X, -200);
			for (int i = 0; i < purchaseablePositions.Length; i++) {
				purchaseablePositions[i] = new Vector2(itemPos.X, itemPos.Y);
				itemPos.Y += ITEMHEIGHT + 4;
			}
			purchaseableTransition = new float[purchaseables.Length];
			purchaeableOffset = new int[purchaseables.Length];
			for (int i = 0; i < purchaeableOffset.Length; i++) {
				purchaeableOffset[i] = Helpers.RandInt(-48, 48);
			}
			signatureTransition = new float[purchaseables.Length];
		}

		void AddExistingModes(List<Goodie> goodieList)
		{
			// look for squads that are already contracted
			for (int i = 0; i < ownerGeoscape.player1.controlmodes.Length; i++) {
				Goodie pmg = null;
				// A control mode with an associated goodie counts as an already-contracted squad.
				// Its info and squad name are refreshed from the mode before it is listed as
				// purchased.
				if ((pmg = ownerGeoscape.player1.controlmodes[i].AssociatedGoodie) != null) {
					pmg.SetInfo(ownerGeoscape.player1.controlmodes[i]);
					pmg.SetSquadName(ownerGeoscape.player1.controlmodes[i].SquadName);
					pmg.isPurchased = true;
					goodieList.Add(pmg);
				}
			}
		}
		
		void BuyItem(int index)
		{
			// An out-of-range index is ignored.
			if (index < 0 || index > purchaseables.Length - 1) {
				return;
			}
			int sum = ownerGeoscape.player1.Supplies;
			int cost = purchaseables[index].Cost;
			// Supplies equal to the cost are enough; only a higher cost plays the error sound and
			// aborts.
			if (cost > sum) {
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				return;
			}
			Assets.screenManager.audiomanager.PlaySound("signature", Helpers.RandFloat(0.91f, 1.09f));
			ownerGeoscape.player1.AddSupplies(-cost);
			// Starting the signing state with the transition at 0 lets UpdateInput count up to
			// DoneSigning.
			mercsScreenState = MercsScreenState.signing;
			stateTransition = 0;
			int ot = purchaseables[index].originTerritory;
			// Clearing the territory's goodie keeps it out of a later ParseItems. This screen
			// still shows the entry, now marked hired.
			ownerGeoscape.Territories[ot].ClearGoodie();
			purchaseables[index].isPurchased = true;
		}
		
		/// <summary>
		/// Acts as the NameSelector callback. A null argument or an empty name gives nothing, so
		/// the hire stays paid for but unfulfilled.
		/// </summary>
		void OnSelectName(object sender, GenericArgs e)
		{
			if (e == null) {
				return;
			}
			if (string.IsNullOrEmpty(e.string01)) {
				return;
			}
			purchaseables[selectedIndex].SetSquadName(e.string01);
			GiveItems(e.string01);
		}

		void GiveItems(string squadName)
		{
			// squadName is null when DoneSigning found that no naming is required.
			purchaseables[selectedIndex].OnPurchase(squadName, ownerGeoscape.player1);
			Assets.screenManager.audiomanager.PlaySound("fanfareitem");
		}
		
		/// <summary>
		/// Called after signature complete.
		/// </summary>
		void DoneSigning()
		{
			bool requiresNaming = purchaseables[selectedIndex].RequiresNaming(ownerGeoscape.player1);
			if (requiresNaming) {
				string defaultName = purchaseables[selectedIndex].shortname;
				this.ScreenManager.AddScreen(new NameSelector(defaultName, new EventHandler<GenericArgs>(OnSelectName)));
			} else {
				GiveItems(null);
			}
		}
		
		public override void UpdateInput(float elapsedTime, InputManager inputManager)
		{
			UpdateItemTransitions(elapsedTime);
			if (mercsScreenState == MercsScreenState.signing) {
				// The signature takes about GAME_SIGNATURETIME to complete. Once it reaches 1 the
				// state returns to normal before DoneSigning runs.
				stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, Constants.GAME_SIGNATURETIME));
				if (stateTransition >= 1) {
					mercsScreenState = MercsScreenState.normal;
					DoneSigning();
				}
				// Returning here means hover, scrolling and both buttons are inactive for the
				// whole signature.
				return;
			}
			hoverIndex = UpdateHover(inputManager);
			UpdateScrolling(elapsedTime, inputManager);
			UpdateItemSelection(inputManager);
			UpdateBuyButton(inputManager);
			UpdateDoneButton(inputManager);
		}
		
		void UpdateBuyButton(InputManager inputManager)
		{
			// The hire button does not respond with no selection or with an already hired item.
			if (selectedIndex < 0 || purchaseables[selectedIndex].isPurchased) {
				hireHover = false;
				return;
			}
			int x = inputManager.MousePos.X;
			int y = inputManager.MousePos.Y;
			// The hit box is centred on hirePos, reaching 125 either side and 35 above and below,
			// with the edges excluded.
			if (x > hirePos.X - HIREWIDTH/2 && x < hirePos.X + HIREWIDTH/2 && y > hirePos.Y - HIREHEIGHT/2 && y < hirePos.Y + HIREHEIGHT/2) {
				hireHover = true;
				if (inputManager.MouseLeftClick) {
					BuyItem(selectedIndex);
				}
				return;
			}
			hireHover = false;
		}

		void UpdateDoneButton(InputManager inputManager)
		{
			int x = inputManager.MousePos.X;
			int y = inputManager.MousePos.Y;
			if (x > donePos.X - DONEWIDTH/2 && x < donePos.X + DONEWIDTH/2 && y > donePos.Y - DONEHEIGHT/2 && y < donePos.Y + DONEHEIGHT/2) {
				if (inputManager.MouseLeftClick) {
					// onDone is MercsMode.ExitMode when this screen was opened by that mode.
					ExitScreen();
					if (onDone != null) {
						onDone(this, new EventArgs());
					}
				}
			}
		}
		
		void UpdateScrolling(float elapsedTime, InputManager inputManager)
		{
			if (listTransition < 1) {
				// The scroll tween takes about 0.2 seconds. Each new scroll request resets
				// listTransition and restarts from the current listOffset.
				listTransition = Helpers.Clamp(listTransition + Helpers.GetDelta(elapsedTime, 0.2f));
				listOffset = Helpers.Lerp(listOffsetOrigin, listOffsetTarget, listTransition);
			}
			// int.MaxValue makes Home and End jump to the ends, since both scroll methods clamp
			// the target.
			if (inputManager.PressHome) {
				ScrollUp(int.MaxValue);
			} else if (inputManager.PressEnd) {
				ScrollDown(int.MaxValue);
			}
			if (inputManager.MouseWheelDown) {
				ScrollDown(150);
			} else if (inputManager.MouseWheelUp) {
				ScrollUp(150);
			}
		}
		
		void ScrollDown(int distance)
		{
			// minOffset starts as minus the full list height. For example, 8 items give -512,
			// which is above -540 at a video height of 720, so no scrolling happens. 10 items give
			// -640, which allows scrolling, and the lower limit becomes -640 + 360 = -280.
			int minOffset = purchaseables.Length * (ITEMHEIGHT + ITEMGAP) * -1;
			if (minOffset > Constants.optionsData.VideoHeight * -0.75f) {
				return;
			}
			minOffset += Constants.optionsData.VideoHeight/2;
			listTransition = 0;
			listOffsetOrigin = listOffset;
			listOffsetTarget = listOffset - distance;
			if (listOffsetTarget < minOffset) {
				listOffsetTarget = minOffset;
			}
		}
		
		void ScrollUp(int distance)
		{
			listTransition = 0;
			listOffsetOrigin = listOffset;
			listOffsetTarget = listOffset + distance;
			// An offset of 0 is the unscrolled top, so scrolling up never passes it.
			if (listOffsetTarget > 0) {
				listOffsetTarget = 0;
			}
		}
		
		void UpdateItemSelection(InputManager inputManager)
		{
			// Clicking off the items does not clear the selection, and clicking the selected item
			// changes nothing.
			if (hoverIndex >= 0 && inputManager.MouseLeftClick) {
				if (hoverIndex == selectedIndex) {
					return;
				}
				selectedIndex = hoverIndex;
			}
		}
		
		void UpdateItemTransitions(float elapsedTime)
		{
			for (int i = 0; i < purchaseables.Length; i++) {
				if (i == selectedIndex) {
					// The selected item's description fades in over DESC_TRANS_ONTIME, and every
					// other item fades out over DESC_TRANS_OFFTIME.
					purchaseableTransition[i] = Helpers.Clamp(purchaseableTransition[i] + Helpers.GetDelta(elapsedTime, DESC_TRANS_ONTIME));
				} else {
					purchaseableTransition[i] = Helpers.Clamp(purchaseableTransition[i] - Helpers.GetDelta(elapsedTime, DESC_TRANS_OFFTIME));
				}
				if (purchaseables[i].isPurchased) {
					// Signature progress grows for every purchased item, so items listed as
					// already hired animate their signature in after the screen opens.
					signatureTransition[i] = Helpers.Clamp(signatureTransition[i] + Helpers.GetDelta(elapsedTime, Constants.GAME_SIGNATURETIME));
				}
			}
		}
		
		int UpdateHover(InputManager inputManager)
		{
			int x = inputManager.MousePos.X;
			int y = inputManager.MousePos.Y;
			for (int i = 0; i < purchaseables.Length; i++) {
				// The test uses the stored positions plus listOffset and ignores the slide-in
				// shift. When boxes overlap, the lowest index wins.
				if (x > purchaseablePositions[i].X && x < purchaseablePositions[i].X + ITEMWIDTH && y > purchaseablePositions[i].Y + listOffset && y < purchaseablePositions[i].Y + ITEMHEIGHT + listOffset) {
					return i;
				}
			}
			return -1;
		}
		
		public override void Draw(float elapsedTime)
		{
			Assets.screenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 160), Transition));
			DrawList();
			// Every item is visited because DrawDescription returns early at zero transition. This
			// lets a deselected paper slide out while the new one slides in.
			for (int i = 0; i < purchaseables.Length; i++) {
				DrawDescription(i);
			}
			DrawDoneButton();
			Assets.screenManager.drawmanager.DrawSupplies(ownerGeoscape.player1.DisplaySupplies, Transition);
		}
		
		void DrawDoneButton()
		{
			Vector2 pos = donePos + new Vector2(-DONEWIDTH/2, -DONEHEIGHT/2);
			Assets.screenManager.drawmanager.Draw(Sprites.blank, pos, Color.Red, 0, new Vector2(0, 0), new Vector2(DONEWIDTH, DONEHEIGHT));
		}
		
		void DrawDescription(int index)
		{
			if (purchaseableTransition[index] <= 0) {
				return;
			}
			Vector2 centerPos = Helpers.GetScreenCenter();
			const int boxw = 600;
			const int boxh = 560;
			Vector2 drawPos = centerPos + new Vector2(-130, -310);
			// This local shadows the field. The paper follows whichever is lower, its own
			// transition or the screen Transition, smoothed.
			float stateTransition = Helpers.smoothstep(Math.Min(purchaseableTransition[index], Transition));
			int width = Constants.optionsData.VideoWidth - (int)drawPos.X;
			// At transition 0 the paper sits fully off the right edge and shifted by its random
			// offset. At 1 both shifts are 0.
			Vector2 transitionDiff = new Vector2(Helpers.Lerp(width, 0, stateTransition), Helpers.Lerp(purchaeableOffset[index], 0, stateTransition));
			drawPos += transitionDiff;
			Assets.screenManager.drawmanager.DrawPaper(drawPos.X, drawPos.Y, boxw, boxh, Constants.PAPERCOLOR);
			
			Vector2 textPos = drawPos + new Vector2(boxw/2, 325);
			string squadName;
			// A hired squad shows its chosen name; otherwise the goodie name is shown.
			if (purchaseables[index].isPurchased && purchaseables[index].SquadName != null) {
				squadName = purchaseables[index].SquadName;
			} else {
				squadName = purchaseables[index].Name;
			}
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, squadName, textPos, Color.Black, 0, TextAlign.CenterTop, 0.6f);
			textPos.Y += 25;
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, purchaseables[index].Description, textPos, Color.Black, 0, TextAlign.CenterTop, 0.6f);
			Color costColor = Color.Black;
			// The cost turns dark red only for an unhired item that player1 cannot afford.
			if (!purchaseables[index].isPurchased && ownerGeoscape.player1.Supplies < purchaseables[index].Cost) {
				costColor = new Color(160, 0, 0);
			}
			textPos.Y += 23;
			if (purchaseables[index].isPurchased) {
				Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, "HIRED", textPos, costColor, 0, TextAlign.CenterTop, 0.6f);
			} else {
				Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, "Cost:", textPos + new Vector2(-10, 0), costColor, 0, TextAlign.RightTop, 0.6f);
				Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, purchaseables[index].Cost.ToString(CultureInfo.InvariantCulture), textPos + new Vector2(15, 0), costColor, 0, TextAlign.leftTop, 0.6f);
				Vector2 coinPos = textPos + new Vector2(4, 11);
				Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, coinPos, costColor, 0, 0.7f);
				Assets.screenManager.drawmanager.Draw(Sprites.geoscape.supplyIcon, coinPos + new Vector2(0, 0), Color.White, 0, 1.0f);
			}
			textPos.Y += 45;
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, "IN WITNESS WHEREOF, the parties hereto have executed", textPos, Color.Black, 0, TextAlign.CenterTop, 0.6f);
			textPos.Y += 20;
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, "this Contract to the Agreement for mercenary services.", textPos, Color.Black, 0, TextAlign.CenterTop, 0.6f);
			Vector2 lineStart = hirePos + new Vector2(-HIREWIDTH/2, -HIREHEIGHT/2);
			// The signature line starts at the hire button's top-left corner and moves with the
			// paper, so it slides in with the description.
			lineStart += transitionDiff;
			Assets.screenManager.drawmanager.DrawSignatureLine(lineStart, hireHover, signatureTransition[index], Transition, null);
		}
		
		void DrawList()
		{
			Vector2 colPos = Helpers.GetScreenCenter() + new Vector2(-495, -310 + listOffset);
			float modTrans = 0;
			// While the screen is transitioning, the list slides in from the left. modTrans goes
			// from -(VideoWidth + LIST_X) to 0 and is passed on to each item.
			if (Transition < 1.0f) {
				float outPos = Constants.optionsData.VideoWidth + LIST_X;
				float diff = Helpers.smoothstep(Transition);
				modTrans = Helpers.Lerp((outPos * -1), 0, diff);
				colPos.X += modTrans;
			}
			const int LISTWIDTH = 340;
			// The paper height is the item rows plus DONEWIDTH. For example, 5 items give 5 × 64 +
			// 120 = 440.
			int LISTHEIGHT = purchaseables.Length * (ITEMHEIGHT + ITEMGAP);
			LISTHEIGHT += DONEWIDTH;
			
			Assets.screenManager.drawmanager.DrawPaper(colPos.X, colPos.Y, LISTWIDTH, LISTHEIGHT, Constants.PAPERCOLOR);
			Assets.screenManager.drawmanager.Draw(Sprites.menu.nuevosCrest, colPos + new Vector2((float)(LISTWIDTH/2), 36), Color.White, 0, 0.65f);
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismo018, "Nuevos Aires Private Contractors", colPos + new Vector2((float)(LISTWIDTH/2), 55), Color.Black, 0, TextAlign.CenterTop, 0.6f);
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi015, "Hearts & Minds Division", colPos + new Vector2((float)(LISTWIDTH/2), 78), Color.Black, 0, TextAlign.CenterTop, 0.5f);
			
			for (int i = 0; i < purchaseables.Length; i++) {
				DrawListItem(i, modTrans);
			}
		}
		
		void DrawListItem(int index, float transitionPos)
		{
			Color lc;
			// Colour priority is selected, then purchased in grey, then black.
			if (selectedIndex == index) {
				lc = Constants.RESEARCHCOLOR;
			} else if (purchaseables[index].isPurchased) {
				lc = new Color(112, 112, 112);
			} else {
				lc = Color.Black;
			}
			Vector2 pos = purchaseablePositions[index] + new Vector2(0, listOffset);
			pos.X += transitionPos;
			Color boxColor = purchaseables[index].isPurchased ? new Color(0, 0, 0, 32) : new Color(255, 255, 255, 64);
			Assets.screenManager.drawmanager.Draw(Sprites.blank, pos, boxColor, 0, new Vector2(0, 0), new Vector2(ITEMWIDTH, ITEMHEIGHT));
			if (hoverIndex == index) {
				// The hover arrow is rotated about 180 degrees, and its horizontal offset pulses.
				float scrollOffset = -5 + Helpers.Pulse(2, 8);
				Assets.screenManager.drawmanager.Draw(Sprites.menu.arrow, pos + new Vector2(scrollOffset, ITEMHEIGHT/2), new Color(0, 0, 0, 128), 3.14f, 0.9f);
			}
			Vector2 iconPos = pos + new Vector2(25, ITEMHEIGHT/2);
			Assets.screenManager.drawmanager.Draw(Sprites.menu.hollowCircle40, iconPos, lc, 0, 1.0f);
			Assets.screenManager.drawmanager.Draw(purchaseables[index].iconimage, iconPos, lc, 0, 1.0f);
			Vector2 txtPos = new Vector2(iconPos.X + 23, iconPos.Y - 14);
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, purchaseables[index].Name.ToUpper(), txtPos, lc, 0, TextAlign.leftCenter, 0.6f);
			if (purchaseables[index].SquadName != null) {
				Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, purchaseables[index].SquadName, txtPos + new Vector2(0, 23), lc, 0, TextAlign.leftCenter, 0.6f);
			}
			// The cost is right-aligned 4 pixels inside the item's right edge. Moving left by the
			// measured text width then places the coin icon just before the number.
			txtPos.X = purchaseablePositions[index].X + ITEMWIDTH;
			txtPos.X -= 4;
			txtPos.X += transitionPos;
			if (purchaseables[index].isPurchased) {
				Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, "HIRED", txtPos, lc, 0, TextAlign.RightCenter, 0.6f);
			} else {
				string txt = purchaseables[index].Cost.ToString(CultureInfo.InvariantCulture);
				Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, txt, txtPos, lc, 0, TextAlign.RightCenter, 0.6f);
				float txw = Assets.screenManager.drawmanager.GetStringWidth(txt, Assets.Fonts.din018, 0.6f);
				txtPos.X -= txw;
				Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, txtPos + new Vector2(-10, 3), lc, 0, 0.7f);
				Assets.screenManager.drawmanager.Draw(Sprites.geoscape.supplyIcon, txtPos + new Vector2(-10, 2), Color.White, 0, 1.0f);
			}
		}
	}
}
