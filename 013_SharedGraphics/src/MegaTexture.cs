/*
 * Packs many textures into one large texture and remaps their UVs into it. The large texture is
 * split into square sectors of sectorSize pixels, and usedSectors records which are taken.
 * AddTexture finds the first free block of whole sectors, copies the source pixels there and
 * stores the block's normalized position and size in infos, keyed by the source texture.
 * TransformUV then uses that entry to turn a 0..1 UV of the source into a UV of the large texture.
 * A null texture stands for a plain white region built on demand. While the static EditorMode is
 * set, AddTexture does nothing and reports success.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Diagnostics;

using Shared.Graphics;
using Shared.Utils;

namespace Shared.Graphics
{
    public class MegaTexture
    {
        /// <summary>
        /// Placement of one packed texture. pos is its top-left corner and size its extent, both as
        /// fractions of the large texture's width and height.
        /// </summary>
        public class TextureInfo
        {
            public Texture2D origTexture;
            public Vector2 pos;
            public Vector2 size;
        }

        /// <summary>
        /// Shared by all instances; MegaTextureBatch reads it too.
        /// </summary>
        public static bool EditorMode = false;

        private GraphicsDevice graphics;
        private Texture2D texture;
        private Texture2D plainColorTexture = null;

        /// <summary>
        /// Keyed by Texture2D object reference, so the same image loaded as two objects is packed
        /// twice.
        /// </summary>
        public Dictionary<Texture2D, TextureInfo> infos;
        /// <summary>
        /// Indexed [sectorX, sectorY]. A sector becomes true once a block covering it is handed
        /// out, and nothing sets it back to false after Init.
        /// </summary>
        private bool[,] usedSectors;

        private int totalSectorsX = 0;
        private int totalSectorsY = 0;
        private int sectorSize = 16;

        #region Properties

        public GraphicsDevice Graphics
        {
            get { return graphics; }
        }

        public Texture2D Texture
        {
            get { return texture; }
        }
        public Texture2D PlainColorTexture
        {
            get { return plainColorTexture; }
        }

        public int Width
        {
            get { return texture.Width; }
        }
        public int Height
        {
            get { return texture.Height; }
        }

        #endregion


        #region Constructors

        public MegaTexture(GraphicsDevice graphics, int width, int height)
        {
            Init(graphics, width, height);
        }

        public MegaTexture(GraphicsDevice graphics, int width, int height, int sectorSize)
        {
            // Requires an even sector size that divides both dimensions; this is only checked in
            // debug builds.
            Debug.Assert(sectorSize % 2 == 0 && width % sectorSize == 0 && height % sectorSize == 0,
                "Invalid sector size!");

            this.sectorSize = sectorSize;
            Init(graphics, width, height);
        }

        private void Init(GraphicsDevice graphics, int width, int height)
        {
            this.graphics = graphics;

            // The sector counts below round down, so if width or height is not a multiple of
            // sectorSize, the rightmost or bottom pixels fall outside every sector.
            Debug.Assert(width % sectorSize == 0 && height % sectorSize == 0, "The dimensions must be multiples of " + sectorSize);

            this.totalSectorsX = (width / sectorSize);
            this.totalSectorsY = (height / sectorSize);
            this.usedSectors = new bool[totalSectorsX, totalSectorsY];
            for (int i = 0; i < totalSectorsX; i++)
            {
                for (int j = 0; j < totalSectorsY; j++)
                {
                    usedSectors[i, j] = false;
                }
            }

            this.infos = new Dictionary<Texture2D, TextureInfo>();

            // The large texture starts fully transparent, so unused areas sample as transparent
            // black.
            texture = new Texture2D(graphics, width, height);
            Color[] colorArray = new Color[width * height];

            for (int i = 0; i < colorArray.Length; i++)
            {
                colorArray[i] = new Color(0, 0, 0, 0);
            }
            texture.SetData<Color>(colorArray);
        }

        #endregion



        #region Logic

        /// <summary>
        /// Checks in order: editor mode; null, meaning the plain colour texture; too large (false);
        /// already present (true, no copy); then first-fit placement. A false result from placement
        /// means no free block was large enough, and nothing was changed.
        /// </summary>
        public bool AddTexture(Texture2D texture)
        {
            if (EditorMode)
                return true;

            if (texture == null)
            {
                return AddPlainColorTexture();
            }

            Debug.Assert(texture.Width <= Width && texture.Height <= Height, "The passed texture can't be bigger than the mega texture");
            if (texture.Width > Width || texture.Height > Height)
                return false;

            if (infos.ContainsKey(texture))
                return true;

            int x, y;
            if (!FindAndMarkEmptyPos(texture, out x, out y))
                return false;

            // The sectors are already marked as used at this point. The copy and the infos entry
            // complete the registration.
            Profiler.Instance.StartProfiling("MegaTexture.AddTexture", Color.LightBlue);

            CopyTexture(texture, x, y);
            AddTextureInfo(texture, x, y);

            Profiler.Instance.EndProfiling("MegaTexture.AddTexture");

            return true;
        }

        /// <summary>
        /// Builds a sectorSize square with a transparent 1-pixel border and an opaque white
        /// interior, then registers it through AddTexture. If the square already exists, this only
        /// reports whether it was registered, because an earlier attempt may have found no room.
        /// </summary>
        private bool AddPlainColorTexture()
        {
            if (plainColorTexture != null)
                return ValidTexture(plainColorTexture);

            plainColorTexture = new Texture2D(graphics, sectorSize, sectorSize);
            Color[] pixels = new Color[sectorSize * sectorSize];
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = new Color(0f, 0f, 0f, 0f);
            }

            for (int y = 1; y < sectorSize - 1; y++)
            {
                for (int x = 1; x < sectorSize - 1; x++)
                {
                    int pos = y * sectorSize + x;
                    pixels[pos] = new Color(1f, 1f, 1f, 1f);
                }
            }

            plainColorTexture.SetData(pixels);
            return AddTexture(plainColorTexture);
        }

        /// <summary>
        /// Converts the pixel position and size to fractions of the large texture. For example,
        /// posX 32 in a 256-wide texture gives 0.125, and a 20-pixel-wide source gives a width of
        /// 0.078125. infos.Add throws on a duplicate key, which AddTexture avoids by checking
        /// ContainsKey first.
        /// </summary>
        private void AddTextureInfo(Texture2D origTexture, int posX, int posY)
        {
            float xNorm = (float)posX / (float)this.texture.Width;
            float yNorm = (float)posY / (float)this.texture.Height;

            float widthRatio = (float)origTexture.Width / (float)this.texture.Width;
            float heightRatio = (float)origTexture.Height / (float)this.texture.Height;

            Debug.Assert(xNorm >= 0 && xNorm <= 1.0f && yNorm >= 0 && yNorm <= 1.0f, "Invalid pos");
            Debug.Assert(xNorm + widthRatio >= 0 && xNorm + widthRatio <= 1.0f && yNorm + heightRatio >= 0 && yNorm + heightRatio <= 1.0f, "Invalid size?!");
            Debug.Assert(widthRatio > 0 && heightRatio > 0, "Invalid size!!!");

            TextureInfo info = new TextureInfo();
            info.origTexture = origTexture;
            info.pos = new Vector2(xNorm, yNorm);
            info.size = new Vector2(widthRatio, heightRatio);

            infos.Add(origTexture, info);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Rounds the source size up to whole sectors: 20 pixels with 16-pixel sectors needs 2. It
        /// scans sector columns left to right, top to bottom within each column, and takes the
        /// first free block; the loop bounds keep the block inside the grid. On success, the block
        /// is marked used and x, y are returned in pixels. On failure, x and y are 0 and nothing is
        /// marked.
        /// </summary>
        private bool FindAndMarkEmptyPos(Texture2D origTexture, out int x, out int y)
        {
            x = 0;
            y = 0;

            int numSectorsX = origTexture.Width % sectorSize != 0 ? origTexture.Width / sectorSize + 1 : origTexture.Width / sectorSize;
            int numSectorsY = origTexture.Height % sectorSize != 0 ? origTexture.Height / sectorSize + 1 : origTexture.Height / sectorSize;

            bool found = false;
            for (int i = 0; !found && i <= totalSectorsX - numSectorsX; i++)
            {
                for (int j = 0; !found && j <= totalSectorsY - numSectorsY; j++)
                {
                    if (IsPlaceEmpty(i, j, numSectorsX, numSectorsY))
                    {
                        found = true;
                        x = i;
                        y = j;
                    }
                }
            }

            if (found)
            {
                MarkPlaceUsed(x, y, numSectorsX, numSectorsY);
            }

            x *= sectorSize;
            y *= sectorSize;

            return found;
        }

        /// <summary>
        /// Returns false both for a block that would run past the grid edge and for one that
        /// overlaps any used sector.
        /// </summary>
        private bool IsPlaceEmpty(int sectorX, int sectorY, int numSectorsX, int numSectorsY)
        {
            if (sectorX + numSectorsX > totalSectorsX || sectorY + numSectorsY > totalSectorsY)
            {
                return false;
            }

            for (int i = sectorX; i < sectorX + numSectorsX; i++)
            {
                for (int j = sectorY; j < sectorY + numSectorsY; j++)
                {
                    if (usedSectors[i, j])
                        return false;
                }
            }
            return true;
        }

        private void MarkPlaceUsed(int sectorX, int sectorY, int numSectorsX, int numSectorsY)
        {
            Debug.Assert(sectorX + numSectorsX <= totalSectorsX && sectorY + numSectorsY <= totalSectorsY, "Invalid position!");

            for (int i = sectorX; i < sectorX + numSectorsX; i++)
            {
                for (int j = sectorY; j < sectorY + numSectorsY; j++)
                {
                    usedSectors[i, j] = true;
                }
            }
        }

        /// <summary>
        /// Reads back the whole large texture, writes the source rows into it at (x, y), and
        /// uploads the whole array again. Each call therefore moves every pixel of the large
        /// texture, whatever the source size.
        /// </summary>
        private void CopyTexture(Texture2D origTexture, int x, int y)
        {
            Profiler.Instance.StartProfiling("MegaTexture.CopyTexture", Color.LightBlue);

            Debug.Assert(x >= 0 && x + origTexture.Width <= texture.Width &&
                         y >= 0 && y + origTexture.Height <= texture.Height, "Invalid position or texture!");

            int origWidth = origTexture.Width;
            int origHeight = origTexture.Height;

            int newWidth = texture.Width;
            int newHeight = texture.Height;

            Color[] origPixels = new Color[origWidth * origHeight];
            Color[] newPixels = new Color[newWidth * newHeight];

            origTexture.GetData<Color>(origPixels);
            texture.GetData<Color>(newPixels);

            // Fuse both textures
            for (int j = 0; j < origHeight; j++)
            {
                for (int i = 0; i < origWidth; i++)
                {
                    int coordInOrig = j * origWidth + i;
                    // Both arrays are row-major. In a 256-wide large texture, source pixel (i=3,
                    // j=2) placed at (32, 16) lands at index (16+2)*256 + 35 = 4643.
                    int coordInNew = ((y + j) * newWidth) + (x + i);
                    newPixels[coordInNew] = origPixels[coordInOrig];
                }
            }

            texture.SetData<Color>(newPixels);

            Profiler.Instance.EndProfiling("MegaTexture.CopyTexture");
        }

        #endregion



        #region External helper methods

        /// <summary>
        /// Returns false for null and for any texture AddTexture has not registered, including
        /// every texture passed while EditorMode was set.
        /// </summary>
        public bool ValidTexture(Texture2D origTexture)
        {
            if (origTexture == null)
                return false;
            
            return infos.ContainsKey(origTexture);
        }
        
        /// <summary>
        /// Null or the plain colour texture maps every UV to the centre of the plain region, away
        /// from its transparent border, so the sample is solid white. A registered texture maps
        /// linearly into its block: pos (0.125, 0.25), size (0.0625, 0.0625) and uv (0.5, 1) give
        /// (0.15625, 0.3125). An unregistered texture, or a missing plain region, returns uv
        /// unchanged.
        /// </summary>
        public Vector2 TransformUV(Texture2D origTexture, Vector2 uv)
        {
            Vector2 newUVs = uv;
            Debug.Assert(uv.X >= 0 && uv.X <= 1 && uv.Y >= 0 && uv.Y <= 1, "UV coordinates must be in the [(0,0)..(1,1)] range");

            TextureInfo info = null;
            if (origTexture == plainColorTexture || origTexture == null)
            {
                // Use the plain color information
                if (infos.TryGetValue(plainColorTexture, out info))
                {
                    newUVs.X = info.pos.X + 0.5f * info.size.X;
                    newUVs.Y = info.pos.Y + 0.5f * info.size.Y;
                }
            }
            else if (infos.TryGetValue(origTexture, out info))
            {
                newUVs.X = info.pos.X + uv.X * info.size.X;
                newUVs.Y = info.pos.Y + uv.Y * info.size.Y;
            }
            else
            {
                Debug.Assert(false, "Texture not found!");
            }

            return newUVs;
        }

        #endregion
    }

}
