/*
 * Works out the source rectangle of every sprite on four texture sheets by packing cells into rows
 * as the types initialize, so no coordinates are stored anywhere. Each SpriteData field calls S,
 * either directly or through W for the world sheet and M for the menu sheet. S places the cell at
 * that sheet's current cursor and then advances the cursor, starting a new row when the next cell
 * would cross the 1024-pixel edge. The per-sheet cursor arrays are the shared state, so a cell's
 * position depends on every cell placed before it on the same sheet. Changing one size moves the
 * cells after it, and the sheet image must match.
 */
using System.Drawing;

namespace TalnoNo
{
    /// <summary>
    /// Where each sprite sits on its texture sheet. Cells are packed left to right in rows on a
    /// 1024 x 1024 sheet, in the order they are listed here.
    /// </summary>
    public static class Sprites
    {
        /// <summary>
        /// Sheet width in pixels. A cell may end exactly at this edge, because the wrap test uses
        /// &gt; rather than &gt;=.
        /// </summary>
        private const int SHEETSIZE = 1024;
        /// <summary>
        /// One packing cursor per sheet, indexed by the sheet's enum value, which must therefore be
        /// below 4. cursorX and cursorY mark where the next cell goes, and rowHeight is the tallest
        /// cell in the current row. These arrays are declared above the sprite fields because
        /// static initializers run in text order and those fields call S.
        /// </summary>
        private static readonly int[] cursorX = new int[4], cursorY = new int[4], rowHeight = new int[4];

        /// <summary>
        /// Returns the cell for the next sprite on the given sheet and moves that sheet's cursor
        /// past it. Within one class, initializers run top to bottom, so inserting, removing or
        /// resizing an entry shifts every later cell of that class on the same sheet.
        /// </summary>
        private static SpriteData S(Assets.Images sheet, int width, int height)
        {
            int i = (int)sheet;
            // Wrap to a new row when this cell would cross the right edge. Only the horizontal
            // position is tested here.
            if (cursorX[i] + width > SHEETSIZE)
            {
                cursorX[i] = 0;
                // The new row starts below the tallest cell of the old row, so shorter cells in a
                // row leave unused space beneath them.
                cursorY[i] += rowHeight[i];
                rowHeight[i] = 0;
            }
            SpriteData sprite = new SpriteData(sheet, new Rectangle(cursorX[i], cursorY[i], width, height));
            cursorX[i] += width;
            // A shorter cell keeps the row height. For example, medal (48 high) in a row holding
            // 64-high cells leaves rowHeight at 64.
            rowHeight[i] = System.Math.Max(rowHeight[i], height);
            return sprite;
        }

        /// <summary>
        /// Shorthands for the world and menu sheets. The geoscape and particles classes call S
        /// directly.
        /// </summary>
        private static SpriteData W(int width, int height) { return S(Assets.Images.world, width, height); }
        private static SpriteData M(int width, int height) { return S(Assets.Images.menu, width, height); }

        /// <summary>
        /// Top-level fields are placed on the world sheet first, since a nested class that calls W
        /// makes this class's initializer finish first. blank therefore sits at (0, 0) and camera
        /// at (8, 0).
        /// </summary>
        public static SpriteData blank = W(8, 8);
        public static SpriteData camera = W(32, 32);
        public static SpriteData cityWood = W(64, 64);
        public static SpriteData cityWoodCorner = W(64, 64);
        public static SpriteData civilianIcon = W(16, 16);
        public static SpriteData divider1 = W(256, 8);
        public static SpriteData divider2 = W(256, 8);
        public static SpriteData flagvictory = W(32, 32);
        public static SpriteData gradient = W(64, 64);
        public static SpriteData line = W(64, 4);
        public static SpriteData loading = W(64, 64);
        public static SpriteData medal = W(32, 48);
        public static SpriteData pencil = W(32, 32);
        public static SpriteData plusSign = W(16, 16);
        /// <summary>
        /// The cells above this one sum to 1000 pixels, so this 32-pixel cell would end at 1032. It
        /// therefore starts the second row at (0, 64), where 64 is the tallest cell in the first
        /// row.
        /// </summary>
        public static SpriteData question = W(32, 32);
        public static SpriteData radiusPoint = W(16, 16);
        public static SpriteData ringBar = W(64, 64);
        public static SpriteData rubble1 = W(64, 64);
        public static SpriteData rubble2 = W(64, 64);
        public static SpriteData scientistIcon = W(16, 16);
        public static SpriteData thumbDn = W(16, 16);
        public static SpriteData thumbUp = W(16, 16);
        public static SpriteData tickerMachine = W(256, 128);
        public static SpriteData trash = W(32, 32);
        public static SpriteData tut_arrow1 = W(64, 64);
        public static SpriteData tut_arrow2 = W(64, 64);
        public static SpriteData tutorialBG = W(256, 128);
        public static SpriteData vignette = W(128, 128);
        public static SpriteData woodFloor = W(64, 64);
        public static SpriteData woodFloorHalf = W(64, 32);

        /// <summary>
        /// Shares the menu sheet's cursor with every other class that calls M, so its cell
        /// positions also depend on the cells those classes have already placed.
        /// </summary>
        public static class menu
        {
            public static SpriteData actionButton = M(64, 64);
            public static SpriteData actionButtonFrame = M(64, 64);
            public static SpriteData arrow = M(32, 32);
            public static SpriteData badgeCap30 = M(15, 30);
            public static SpriteData badgeCap40 = M(20, 40);
            public static SpriteData bombIcon = M(32, 32);
            public static SpriteData buttonHighlight = M(64, 64);
            public static SpriteData buttonShadow = M(64, 64);
            public static SpriteData checkbox28Button = M(28, 28);
            public static SpriteData checkbox28Frame = M(28, 28);
            public static SpriteData checkbox32 = M(32, 32);
            public static SpriteData checkboxButton = M(24, 24);
            public static SpriteData checkboxFrame = M(24, 24);
            public static SpriteData checkboxMark = M(24, 24);
            public static SpriteData checkmark = M(24, 24);
            public static SpriteData circle24 = M(24, 24);
            public static SpriteData circle40 = M(40, 40);
            public static SpriteData cursor = M(32, 32);
            public static SpriteData dottedCircle32 = M(32, 32);
            public static SpriteData dottedCircle64 = M(64, 64);
            public static SpriteData fastForward = M(32, 32);
            public static SpriteData fingerCursor = M(32, 32);
            public static SpriteData glowBox = M(64, 64);
            public static SpriteData glowRectangle = M(128, 32);
            public static SpriteData hollowCircle40 = M(40, 40);
            public static SpriteData hoverCircle = M(64, 64);
            public static SpriteData hoverCircle32 = M(32, 32);
            public static SpriteData iconcircle = M(40, 40);
            public static SpriteData magnifyingGlass = M(32, 32);
            public static SpriteData modebutton = M(256, 48);
            public static SpriteData modebuttonMiddle = M(16, 48);
            public static SpriteData modeframe = M(256, 48);
            public static SpriteData modeframeMiddle = M(16, 48);
            public static SpriteData moon = M(32, 32);
            public static SpriteData moveCursor = M(32, 32);
            public static SpriteData nosign32 = M(32, 32);
            public static SpriteData nuevosCrest = M(128, 128);
            public static SpriteData nuevosCrest56x56 = M(56, 56);
            public static SpriteData pause = M(32, 32);
            public static SpriteData photoCorner = M(24, 24);
            public static SpriteData plusButton = M(32, 32);
            public static SpriteData reloadIcon = M(32, 32);
            public static SpriteData roundArrow = M(32, 32);
            public static SpriteData signature = M(256, 64);
            public static SpriteData skull = M(32, 32);
            public static SpriteData sliderBar = M(16, 32);
            public static SpriteData star = M(32, 32);
            public static SpriteData star_five = M(32, 32);
            public static SpriteData sun = M(32, 32);
            public static SpriteData xmark24 = M(24, 24);
        }

        public static class paper
        {
            public static SpriteData cornerNE = M(32, 32);
            public static SpriteData cornerNW = M(32, 32);
            public static SpriteData cornerSE = M(32, 32);
            public static SpriteData cornerSW = M(32, 32);
            public static SpriteData line1 = M(512, 80);
            public static SpriteData paper448x96 = M(448, 96);
            public static SpriteData rip = M(256, 32);
        }

        public static class social
        {
            public static SpriteData facebook = M(32, 32);
            public static SpriteData teltavel = M(32, 32);
            public static SpriteData twitter = M(32, 32);
            public static SpriteData youtube = M(32, 32);
        }

        public static class GrainFleck
        {
            public static SpriteData fleck1 = M(16, 16);
            public static SpriteData fleck2 = M(16, 16);
            public static SpriteData fleck3 = M(16, 16);
            public static SpriteData fleck4 = M(16, 16);
            public static SpriteData fleck5 = M(32, 32);
            public static SpriteData fleck6 = M(32, 32);
            public static SpriteData fleck7 = M(64, 64);
            public static SpriteData fleck8 = M(64, 64);
        }

        public static class Photos
        {
            /// <summary>
            /// These 200-pixel-tall cells raise the height of their row to 200, which pushes the
            /// next row of the menu sheet down.
            /// </summary>
            public static SpriteData barrier = M(160, 200);
            public static SpriteData zed = M(160, 200);
        }

        /// <summary>
        /// Only this class packs the geoscape sheet. Its widths sum to 256, so all eight cells sit
        /// in one row at y = 0, from artillery at x = 0 to supplyIcon at x = 224.
        /// </summary>
        public static class geoscape
        {
            public static SpriteData artillery = S(Assets.Images.geoscape, 32, 32);
            public static SpriteData blimpBig = S(Assets.Images.geoscape, 64, 32);
            public static SpriteData blimpSmall = S(Assets.Images.geoscape, 32, 16);
            public static SpriteData city = S(Assets.Images.geoscape, 32, 32);
            public static SpriteData outbreakIcon = S(Assets.Images.geoscape, 16, 16);
            public static SpriteData outbreakIconEmpty = S(Assets.Images.geoscape, 16, 16);
            public static SpriteData star = S(Assets.Images.geoscape, 32, 32);
            public static SpriteData supplyIcon = S(Assets.Images.geoscape, 32, 32);
        }

        /// <summary>
        /// Only this class packs the particles sheet. Its widths sum to 224, giving one row at y =
        /// 0.
        /// </summary>
        public static class particles
        {
            public static SpriteData circle16 = S(Assets.Images.particles, 16, 16);
            public static SpriteData glow16 = S(Assets.Images.particles, 16, 16);
            public static SpriteData lightFlare = S(Assets.Images.particles, 64, 64);
            public static SpriteData lightdonut64 = S(Assets.Images.particles, 64, 64);
            public static SpriteData smoke1 = S(Assets.Images.particles, 64, 64);
        }

        public static class helicopter
        {
            /// <summary>
            /// Continues the world sheet after the top-level cells and after any other world
            /// classes already initialized.
            /// </summary>
            public static SpriteData hull = W(64, 64);
            public static SpriteData icon = W(32, 32);
            public static SpriteData landingPad = W(64, 64);
            public static SpriteData rotor = W(64, 64);
            public static SpriteData selector = W(64, 64);
            public static SpriteData takeoff = W(32, 32);
        }

        public static class bomb
        {
            public static SpriteData beacon = W(16, 16);
            public static SpriteData beaconlight = W(16, 16);
            public static SpriteData cannon = W(32, 32);
            public static SpriteData cursorCircle = W(64, 64);
            public static SpriteData cursorDots = W(64, 64);
            public static SpriteData feet = W(32, 32);
        }

        public static class infantry
        {
            public static SpriteData visCap = W(16, 16);
            public static SpriteData visCorner = W(16, 16);
            public static SpriteData visSide = W(16, 16);
            public static SpriteData visStraight = W(16, 16);
        }

        public static class Bird
        {
            public static SpriteData bird1 = W(16, 16);
            public static SpriteData bird2 = W(16, 16);
            public static SpriteData bird3 = W(16, 16);
            public static SpriteData bird4 = W(16, 16);
            public static SpriteData bird5 = W(16, 16);
        }

        public static class blood
        {
            public static SpriteData frame05 = W(32, 32);
            public static SpriteData frame07 = W(32, 32);
        }

        public static class Barricade
        {
            public static SpriteData icon = W(32, 32);
        }

        public static class sniper
        {
            public static SpriteData laser = W(64, 4);
        }
    }
}
