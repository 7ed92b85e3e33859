/*
 * A text input that edits its text from key-release events while it is focused. LoadResources
 * loads the font and builds a white texture. Activate puts the cursor at the start and subscribes
 * OnKeyReleased, and Deactivate unsubscribes it. Update blinks the cursor and clamps its index
 * into the text. Render draws the tinted background, the text and, during the visible phase, a "|"
 * after the characters before the cursor. A key release that changes the text raises
 * MessageBoxTextChangedEvent.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Shared.Input;
using System.Runtime.InteropServices;

namespace Shared.GUI2D
{
    public partial class TextBox : BasicControl
    {
        private string fontName;
        private SpriteFont font=null;
        private Texture2D background=null;
        private string text="";
        /// <summary>
        /// Insertion stops once the text reaches this length, so the default of 1 allows a single
        /// character.
        /// </summary>
        private int maxSizeText=1;
        private Vector2 pos;
        private Vector2 size;
        private Color backgroundCol= Color.White;
        private Color textCol= Color.Black;

        /// <summary>
        /// Length in seconds of each cursor phase: the cursor shows for 0.5 s and then hides for
        /// 0.5 s.
        /// </summary>
        public const float CursorStatesTime = 0.5f;

        private bool multiline = false;

        /// <summary>
        /// Index the cursor sits before, from 0 to text.Length. Text can be set without moving the
        /// cursor, which is why Update clamps it and Render bounds it with Math.Min.
        /// </summary>
        private int cursorPos = 0;
        private bool drawingCursor = true;
        private float timeInCursorState = 0.0f;

        /// <summary>
        /// Raised with the box as sender and null arguments only when a key release changes the
        /// text; assigning Text directly does not raise it.
        /// </summary>
        public event OnButtonPressed MessageBoxTextChangedEvent;

        /// <summary>
        /// Native Win32 key translation.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ToAscii")]
        public static extern unsafe int ToAscii(
            int VirtualKey,
            int ScanCode,
            byte* lpKeyState,
            ref uint lpChar,
            int uFlags);

        /// <summary>
        /// Win32 call that fills a 256-byte buffer with the pressed and toggle state of every
        /// virtual key, so the pointer must address at least 256 bytes.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetKeyboardState")]
        public static extern unsafe int GetKeyboardState(byte* lpKeyState);

        #region Public methods

        public TextBox(
            Screen screen, 
            string fontName, 
            Vector2 pos, 
            Vector2 size, 
            int maxNumLetters, 
            Color backgroundCol,
            Color textCol):base(screen)
        {
            this.fontName = fontName;
            this.pos = pos;
            this.size = size;
            this.maxSizeText = maxNumLetters;
            this.backgroundCol = backgroundCol;
            this.textCol = textCol;
        }

        public TextBox(Screen screen, string fontName, Vector2 pos, Vector2 size, 
            int maxNumLetters): base(screen)
        {
            this.fontName = fontName;
            this.pos = pos;
            this.size = size;
            maxSizeText = maxNumLetters;
        }
        #endregion

        #region Properties

        public SpriteFont Font
        {
            get {return font;}
        }

        public string Text
        {
            get{return text;}
            set{text = value;}
        }

        public Vector2 Pos
        {
            get{return pos;}
            set{pos = value;}
        }

        public Vector2 Size
        {
            get{return size;}
            set{size=value;}
        }


        public int MaxSizeText
        {
            get{return maxSizeText;}
            set{maxSizeText=value;}
        }

        public Color BackgroundColor
        {
            get {return backgroundCol;}
            set{backgroundCol=value;}
        }

        public Color TextColor
        {
            get{return textCol;}
            set{textCol=value;}
        }


        public bool Multiline
        {
            get{return multiline;}
            set{multiline=value;}
        }

        #endregion

        #region Textbox overring methods

        public override void LoadResources()
        {
            font = screen.ContentManager.Load<SpriteFont>(fontName);
            // A 4×4 white texture that Render stretches over the box and tints with backgroundCol,
            // so any background colour works without a texture asset.
            background = new Texture2D(screen.GraphicsDevice,4,4, false, SurfaceFormat.Color );
            Color[] col=new Color[4*4];
            for(int i=0;i<col.Length;i++)
            {
                col[i]= Color.White;
            }
            background.SetData<Color>(col);
        }

        public override void Activate(InputType inputType)
        {
            active = true;
            this.inputType = inputType;
            // Reactivating puts the cursor at the start and makes it visible, but keeps the
            // existing text.
            cursorPos = 0;
            drawingCursor = true;
            timeInCursorState = 0;
            RegisterCallbacks();
        }

        public override void Deactivate()
        {
            UnregisterCallbacks();
            active = false;
        }

        public override void Render(float elapsedInSecs)
        {
            int x = screen.WindowRect.X +(int)Math.Round(screen.WindowRect.Width * pos.X);
            int y = screen.WindowRect.Y +(int)Math.Round(screen.WindowRect.Height * pos.Y);
            // pos and size are fractions of the window rectangle, so size (0.25, 0.05) in an
            // 800×600 window gives a 200×30 box.
            int w = (int)Math.Round(screen.WindowRect.Width * size.X);
            int h = (int)Math.Round(screen.WindowRect.Height * size.Y);

            // Visualizar fondo y texto
            screen.SpriteBatch.Draw(
                 background,
                 new Rectangle(
                    x,
                    y,
                    w,
                    h),
                    backgroundCol);
 			               
            screen.SpriteBatch.DrawString(
                font,
                text,
                new Vector2(x+5, y+2),
                textCol);

            if (drawingCursor) {
                // Math.Min keeps Substring in range when cursorPos has run past the end before
                // Update clamps it. The cursor's x offset is the measured width of the text before
                // it.
                string strCursor = text.Substring(0, Math.Min(cursorPos, text.Length));
                Vector2 cursorSize = font.MeasureString(strCursor);
                screen.SpriteBatch.DrawString(
                    font,
                    "|",
                    new Vector2(x + cursorSize.X, y),
                    textCol);
            }
        }

        public override void Update(float elapsedInSecs)
        {
            timeInCursorState += elapsedInSecs;

            // Subtracting instead of zeroing keeps the leftover time, so the blink period stays
            // steady when frame times don't divide 0.5 s. A single call toggles at most once.
            if (timeInCursorState > CursorStatesTime) {
                timeInCursorState -= CursorStatesTime;

                drawingCursor = !drawingCursor;
            }

            if (cursorPos < 0) 
            {
                cursorPos = 0;
            }

            if (cursorPos > text.Length)
            {
                cursorPos = text.Length;
            }
        }

        public override void GainFocus()
        {
            focused = true;
        }

        public override void LoseFocus()
        {
            focused = false;
        }

        public override void RegisterCallbacks()
        {
            screen.InputManager.KeyReleasedEvent += OnKeyReleased;
        }

        public override void UnregisterCallbacks()
        {
            screen.InputManager.KeyReleasedEvent -= OnKeyReleased;
        }
        #endregion
        #region Call backs

        /// <summary>
        /// Passes the key code to getAsciiCharacter and returns '\0', meaning "no character", for
        /// any code above 127, so only 7-bit characters get inserted.
        /// </summary>
        protected char CharacterFromKey(KeyEventArgs args)
        {
            char ch = getAsciiCharacter((int)args.key, 0);
            if(ch>127) {
                return '\0';
            }

            return ch;
        }

        public void OnKeyReleased(object sender, KeyEventArgs args)
        {
            // Only the focused text box takes the key.
            if (!focused)
                return;

            bool keyHandled = false;
            // Saved so the event fires only on a real change; string != compares contents, so
            // cursor moves alone never raise it.
            string oldText = text;
            // Editing and arrow keys set keyHandled, so they never fall through to character
            // insertion. Up and Down are swallowed.
            switch(args.key)
            {
                case Keys.Delete:
                {
                    // Delete removes the character after the cursor and leaves the cursor in
                    // place, so "abc" with the cursor at 1 becomes "ac".
                    if (cursorPos < text.Length) 
                    {
                        string before = text.Substring(0, cursorPos);
                        string after = text.Substring(cursorPos+1);
                        text = before + after;
                    }
                    keyHandled = true;
                    break;
                }
                case Keys.Back:
                {
                    // Back removes the character before the cursor and moves it left, so "abc"
                    // with the cursor at 1 becomes "bc" with the cursor at 0.
                    if (cursorPos > 0) 
                    {
                        string before = text.Substring(0, cursorPos - 1);
                        string after = text.Substring(cursorPos);
                        text = before + after;
                        --cursorPos;
                    }
                    keyHandled = true;
                    break;
                }
                case Keys.Up:
                {
                    keyHandled = true;
                    break;
                }
                case Keys.Down:
                {
                    keyHandled = true;
                    break;
                }
                case Keys.Left:
                {
                    cursorPos = Math.Max(0, cursorPos - 1);
                    keyHandled = true;
                    break;
                }
                case Keys.Right:
                {
                    cursorPos = Math.Min(text.Length, cursorPos + 1);
                    keyHandled = true;
                    break;
                }

            }
            // The length limit blocks only insertion, so Delete, Back and the arrow keys still
            // work on a full box.
            if(!keyHandled && text.Length<maxSizeText)
            {
                char ch=CharacterFromKey(args);
                // A newline is accepted only when Multiline is on.
                if(ch!='\0' && (multiline || ch!= '\n'))
                {
                    // Example: "ac" with the cursor at 1 and the key 'b' becomes "abc" with the
                    // cursor at 2.
                    if (cursorPos < text.Length) 
                    {
                        string before = text.Substring(0, cursorPos);
                        string after = text.Substring(cursorPos);
                        text = before + ch + after;
                    } else {
                        text += ch;
                    }
                    // One character has been appended
                    ++cursorPos;
                }
            }

            if (oldText != text && MessageBoxTextChangedEvent != null)
                MessageBoxTextChangedEvent(this, null);

        }

        #endregion
    }
}
