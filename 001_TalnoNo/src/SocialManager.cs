/*
 * Cycles three link buttons on the left of the screen, one at a time: each rises into view and
 * fades out over its cycle before the next begins. When the social setting is on, construction
 * starts three asynchronous downloads that fill in the button texts. The first button gets a tweet
 * parsed out of XML, the second a plain post, and the third a message of the day whose optional
 * second line can replace its link. UpdateInput advances only the current button's transition and
 * rotates socialIndex. Each button then derives its hover and click from its own transition, and a
 * click logs a telemetry event and opens the button's URL in a browser.
 */
using System;
using System.Drawing;
using System.Net;
using System.Globalization;
using SFML.Graphics;
using Color = SFML.Graphics.Color;

namespace TalnoNo
{
	/// <summary>
	/// Shares news message from various social networks
	/// </summary>
	class SocialManager
	{
		private const float SOCIALTIME = 6;

		private SocialButton[] socialbuttons;
		/// <summary>
		/// Only the button at this index has a nonzero transition, so it is the only one drawn or
		/// clickable.
		/// </summary>
		private int socialIndex = 0;	// Index into the social updator array
		/// <summary>
		/// Records whether the current button was hovered last frame, so the hover sound plays once
		/// each time the pointer enters.
		/// </summary>
		private bool wasHovering = false;

		public SocialManager()
		{
			// Init social news

			// TWITTER
			SocialButton tw = new SocialButton();
			tw.image = Sprites.social.twitter;
			tw.url = "http://twitter.com/blendogames";
			tw.telemetryName = "main_tw";

			// FACEBOOK
			SocialButton fb = new SocialButton();
			fb.image = Sprites.social.facebook;
			fb.url = "http://facebook.com/blendogames";
			fb.telemetryName = "main_fb";

			// TELTAVEL GAMES SITE
			SocialButton bl = new SocialButton();
			bl.image = Sprites.social.teltavel;
			bl.url = "http://blendogames.example";
			bl.telemetryName = "main_bl";

			// The order matters because the download handlers write to slots 0, 1 and 2 by
			// position.
			socialbuttons = new SocialButton[3] { tw, fb, bl };

			// Initialize text from social network sources
			if(Constants.doSocial)
			{
				// Each call starts a download and returns at once; the texts appear whenever their
				// handlers run.
				GetTwitterMsg();
				GetFacebookMsg();
				GetMOTD();
			}
		}

		public void PositionItems()
		{
			for(int i = 0; i < socialbuttons.Length; i++)
			{
				// Every button shares one anchor since only one is visible at a time.
				socialbuttons[i].base_x = 180;
				socialbuttons[i].base_y = (int)Helpers.GetScreenCenter().Y - 15;

				socialbuttons[i].InitText();	// This will adjust for resolution widths automatically
			}
		}

		public void UpdateInput(float elapsedTime, InputManager inputManager)
		{
			// Only the current button is checked; the others sit at transition 0 and never report
			// hover.
			if(socialbuttons[socialIndex].isHover && !wasHovering)
			{
				// Hover over first time
				this.wasHovering = true;
				Assets.screenManager.audiomanager.PlaySound("clicktiny");
			}
			if(!socialbuttons[socialIndex].isHover && this.wasHovering)
			{
				this.wasHovering = false;
			}

			// Social messages
			socialbuttons[socialIndex].transition = Helpers.Transition(elapsedTime, socialbuttons[socialIndex].transition, SOCIALTIME);
			// When the current cycle finishes, the button is reset to 0, which hides it, and the
			// index wraps 0, 1, 2, 0.
			if(socialbuttons[socialIndex].transition >= 1)
			{
				socialbuttons[socialIndex].transition = 0;
				if(socialIndex >= (socialbuttons.Length - 1))
					socialIndex = 0;
				else
					socialIndex++;
			}

			// Check for mouse-over
			for(int i = 0; i < socialbuttons.Length; i++)
				socialbuttons[i].UpdateInput(elapsedTime, inputManager);
		}

		#region Get data from web services

		private void GetMOTD()
		{
			if(!Helpers.IsNetworkAvailable())	// don't load if no internet connection
				return;

			string link = "http://blendogames.example/atomzombiesmasher/motd.txt";
			WebClient client = new WebClient();
			client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(DownloadMOTDDone);
			// The completion is handled in DownloadMOTDDone.
			client.DownloadStringAsync(new Uri(link));
		}

		/// <summary>
		/// Received message of the day
		/// </summary>
		private void DownloadMOTDDone(object sender, DownloadStringCompletedEventArgs e)
		{
			try
			{
				if(e.Error != null)
					return;
				if(string.IsNullOrEmpty(e.Result))
					return;
			}
			catch
			{ }

			string data = e.Result;
			// Splitting on CRLF and LF with empty entries removed yields lines: the first is the
			// message, and an optional second is the link.
			string[] parts = data.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			if(parts.Length <= 0)
				return;
			socialbuttons[2].SetText((parts[0]).Trim());

			// Optional: adjust URL
			if(parts.Length < 2)
				return;
			string motdUrl = (parts[1]).Trim();
			Uri motdUri;
			// The link is kept only if it parses as an absolute http or https address; otherwise
			// the URL set in the constructor stays.
			if(!Uri.TryCreate(motdUrl, UriKind.Absolute, out motdUri))
				return;
			if(motdUri.Scheme != Uri.UriSchemeHttp && motdUri.Scheme != Uri.UriSchemeHttps)
				return;
			socialbuttons[2].url = motdUri.AbsoluteUri;
		}

		private void GetTwitterMsg()
		{
			if(!Helpers.IsNetworkAvailable())	// don't load if no internet connection
				return;

			string link = "http://twitter.com/statuses/user_timeline/blendogames.xml";
			WebClient client = new WebClient();
			client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(DownloadTwitterDone);
			client.DownloadStringAsync(new Uri(link));
		}

		/// <summary>
		/// Received tweet
		/// </summary>
		private void DownloadTwitterDone(object sender, DownloadStringCompletedEventArgs e)
		{
			try
			{
				if(e.Error != null)
					return;
				if(string.IsNullOrEmpty(e.Result))
					return;
			}
			catch
			{ }

			string data = e.Result;
			
			// Grab the first tweet that does not start with a "@"
			string newsitem = ParseTweet(true, data);
			if(!string.IsNullOrEmpty(newsitem))
			{
				socialbuttons[0].SetText(newsitem);
				return;
			}

			// Otherwise, just grab the first tweet
			newsitem = ParseTweet(false, data);
			if(!string.IsNullOrEmpty(newsitem))
			{
				socialbuttons[0].SetText(newsitem);
				return;
			}
		}

		/// <summary>
		/// Tweets are returned in xml format, so we need to parse that.
		/// </summary>
		private string ParseTweet(bool ignoreReplies, string raw)
		{
			string tweetRaw = string.Empty;
			try
			{
				// Each pass cuts raw up to and including the next "<text>" tag, so later searches
				// find later tweets; at most 1024 tags are examined.
				for(int tries = 0; tries < 1024; tries++)	// arbitrary limit on searching for strings
				{
					int nStartText = raw.IndexOf("<text>", StringComparison.CurrentCultureIgnoreCase);
					if(nStartText < 0)
						return string.Empty;
					// 6 is the length of "<text>", so raw now starts at the tweet body.
					raw = raw.Remove(0, nStartText + 6);

					if(ignoreReplies)
					{
						bool startsWith = raw.StartsWith("@", true, CultureInfo.InvariantCulture);
						if(startsWith)
							continue;
					}

					// The body ends at the next "</text>", and a missing close tag returns empty.
					// For example, "<text> hi </text>" returns "hi".
					int nEndText = raw.IndexOf("</text>", StringComparison.CurrentCultureIgnoreCase);
					if(nEndText < 0)
						return string.Empty;
					tweetRaw = raw.Substring(0, nEndText);
					tweetRaw = tweetRaw.Trim();
					return tweetRaw;
				}
			}
			catch
			{
				return string.Empty;
			}
			return string.Empty;
		}

		/// <summary>
		/// Ask for a post from facebook content from the teltavel website
		/// </summary>
		private void GetFacebookMsg()
		{
			if(!Helpers.IsNetworkAvailable())	// don't load if no internet connection
				return;

			string link = "http://blendogames.example/atomzombiesmasher/fb.php";
			WebClient client = new WebClient();
			client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(DownloadFBDone);
			client.DownloadStringAsync(new Uri(link));
		}

		/// <summary>
		/// Received facebook latest post
		/// </summary>
		private void DownloadFBDone(object sender, DownloadStringCompletedEventArgs e)
		{
			try
			{
				if(e.Error != null)
					return;
				if(string.IsNullOrEmpty(e.Result))
					return;
			}
			catch
			{ }

			// The whole trimmed response body becomes the second button's text.
			socialbuttons[1].SetText(e.Result.Trim());
		}


		#endregion

		#region Drawing

		public void Draw(float elapsedTime)
		{
			for(int i = 0; i < socialbuttons.Length; i++)
				socialbuttons[i].Draw(elapsedTime);
		}

		#endregion
	}

	/// <summary>
	/// Button that shows news from an external source.
	/// </summary>
	class SocialButton
	{
		public int base_x = 0;
		public int base_y = 0;
		public SpriteData image = null;
		private string text_raw;
		private string text_display;
		public string telemetryName;
		public float transition = 0;
		public bool isHover = false;
		public string url;

		/// <summary>
		/// Width the text was last wrapped to; UpdateInput also uses it to size the hover
		/// rectangle.
		/// </summary>
		private int boxwidth = 0;

		public SocialButton()
		{
		}

		public void SetText(string text)
		{
			this.text_raw = text;
			InitText();
		}

		public void InitText()
		{
			// With no text, nothing is wrapped and boxwidth keeps its old value, which is 0 if
			// never set.
			if(string.IsNullOrEmpty(text_raw))
				return;
			// Half the video width minus 290, limited to 10..460. For example, width 1280 gives
			// 350, and 1920 gives 670, which is capped to 460.
			int boxwidth = Constants.optionsData.VideoWidth / 2 - 200 - 90;
			boxwidth = Math.Max(boxwidth, 10);
			boxwidth = Math.Min(boxwidth, 460);	// room for buttons, large title
			text_display = Assets.screenManager.drawmanager.StringWrap(text_raw, boxwidth, Assets.Fonts.typolatin027, 0.7f);
			this.boxwidth = boxwidth;
		}

		public void UpdateInput(float elapsedTime, InputManager inputManager)
		{
			// A hidden button cannot be hovered or clicked.
			if(transition <= 0)
			{
				isHover = false;
				return;
			}

			// Mouse is hovering
			Rectangle rectangle = new Rectangle(base_x - 110, base_y - 30, boxwidth + 65, 125);
			if(rectangle.Contains(inputManager.MousePos.X, inputManager.MousePos.Y))
			{
				isHover = true;

				if(inputManager.MouseLeftClick)
				{
					Assets.screenManager.audiomanager.PlaySound("cheering");
					OnClick();
				}
				// The wheel moves this button's cycle forward or back by 0.1, limited by
				// Helpers.Clamp.
				if(inputManager.MouseWheelDown)
					transition = Helpers.Clamp(transition + 0.1f);
				if(inputManager.MouseWheelUp)
					transition = Helpers.Clamp(transition - 0.1f);
			}
			else
				isHover = false;
		}

		/// <summary>
		/// User clicked this button
		/// </summary>
		private void OnClick()
		{
			TelemetryManager.Generic(telemetryName);

			Helpers.OpenBrowser(url, true);
		}

		public void Draw(float elapsedTime)
		{
			if(transition <= 0)
				return;

			// The button slides down 70 pixels over its cycle; at transition 0.5 it sits 35 below
			// base_y.
			float drawOffY = base_y + 70 * transition;

			Color colorText = Color.White;
			if(isHover)
				colorText = new Color(255, 224, 0);	// corporate gold

			colorText = GetAdjustedColor(colorText);

			// The pop scale follows the faded transition; hovering adds 0.1 to the scale and a
			// pulsing rotation.
			float scale = Helpers.PopLerp(0.5f, 1.2f, 1.0f, GetAdjustedTransition());
			Assets.screenManager.drawmanager.Draw(image, new Vector2(base_x - 80, drawOffY),
				GetAdjustedColor(Color.White), (isHover ? Helpers.Pulse(0.1f, 6) : 0), (isHover ? (scale + 0.1f) : scale));

			if(string.IsNullOrEmpty(text_display))
				return;

			// The text is drawn twice: a black copy offset by 2 pixels as a shadow, then the main
			// colour on top.
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.typolatin027, text_display,
				new Vector2(base_x - 37 + 2, drawOffY - 36 + 2),
				GetAdjustedColor(Color.Black), 0, TextAlign.leftTop, 0.7f);
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.typolatin027, text_display,
				new Vector2(base_x - 37, drawOffY - 36), colorText, 0, TextAlign.leftTop, 0.7f);
		}

		/// <summary>
		/// Opacity (Less fancy than GetAdjustedColor
		/// </summary>
		private float GetAdjustedTransition()
		{
			// Fades in over the first 10% of the cycle and out over the last 10%. For example,
			// transition 0.05 gives 0.5, 0.55 gives 4.5 before Helpers.Clamp, and 0.95 gives 0.5.
			float buffer = 0.1f;
			float multiplier = 1.0f / buffer;
			if(transition < buffer)
				return Helpers.Clamp(transition * multiplier);
			else if(transition > buffer)
			{
				float hold = transition - (1 - buffer);
				hold = Helpers.Clamp((1 - transition) * multiplier);
				return hold;
			}
			return transition;
		}

		/// <summary>
		/// Stalling at the beginning and the end
		/// </summary>
		private Color GetAdjustedColor(Color itemcolor)
		{
			float alpha = (this.GetAdjustedTransition());
			// Keeps the RGB values and sets alpha to the faded transition scaled to 0..255.
			Color color = new Color(itemcolor.R, itemcolor.G, itemcolor.B, (byte)(255 * alpha));
			return color;
		}
	}
}
