/*
 * Scatters 256 faint sprites across the screen as a film-grain overlay and reshuffles them on a
 * short timer. The constructor fills the fleck array and a fixed sprite pool and then lays out
 * every fleck once. After that, Update counts down fleckTimer and calls GenerateFlecks again, and
 * Draw passes each fleck's stored values to the shared draw manager.
 */
using SFML.Graphics;

namespace TalnoNo
{
    class ScreenGrain
    {
        private const int MAXFLECKS = 256;

        GrainFleck[] flecks;
        float fleckTimer;

        SpriteData[] spritePool;

        public ScreenGrain()
        {
            flecks = new GrainFleck[MAXFLECKS];

            for (int i = 0; i < flecks.Length; i++)
            {
                flecks[i] = new GrainFleck();
            }

            spritePool = new SpriteData[]{
                Sprites.particles.smoke1, Sprites.blood.frame05, Sprites.blood.frame07, Sprites.GrainFleck.fleck1,
                Sprites.GrainFleck.fleck2, Sprites.GrainFleck.fleck3, Sprites.GrainFleck.fleck4,
                Sprites.GrainFleck.fleck5, Sprites.GrainFleck.fleck6, Sprites.GrainFleck.fleck7, Sprites.GrainFleck.fleck8};

            // firstTime sends every fleck through the full randomization branch, so none keep the
            // default zero position.
            GenerateFlecks(true);
        }

        void GenerateFlecks(bool firstTime)
        {
            // One index per pass is picked for the dark shadow color, but it only gets that color
            // if that fleck is re-randomized; a reused fleck keeps its old color.
            int shadowIndex = Helpers.RandInt(0, flecks.Length);

            for (int i = 0; i < flecks.Length; i++)
            {
                // A reused fleck moves up 64–128 pixels each time, so repeated reuse can carry it
                // above the top edge until a later roll re-randomizes it.
                if (Helpers.RandInt(0, 3) <= 0 && !firstTime)
                {
                    // Re-use flecks in their current position a lot
                    flecks[i].positionY -= Helpers.RandInt(64, 128);
                    flecks[i].angle += Helpers.RandFloat(-0.5f, 0.5f);
                }
                else
                {
                    flecks[i].angle = Helpers.RandFloat(-6, 6);
                    flecks[i].positionX = Helpers.RandInt(0, Constants.optionsData.VideoWidth);
                    flecks[i].positionY = Helpers.RandInt(0, Constants.optionsData.VideoHeight);
                    flecks[i].size = Helpers.RandFloat(2,8);
                    flecks[i].sprite = GetSprite();
                    
                    if (shadowIndex == i)
                    {
                        flecks[i].color = new Color(0, 0, 0, 128);
                    }
                    else
                    {
                        // Blends between faint white (alpha 16) and faint black (alpha 24), so
                        // each fleck shifts the scene only slightly.
                        flecks[i].color = Helpers.Lerp(new Color(255, 255, 255, 16), new Color(0, 0, 0, 24), Helpers.RandFloat());
                    }
                }
            }
        }

        SpriteData GetSprite()
        {
            int choice = Helpers.RandInt(0, spritePool.Length);
            return spritePool[choice];
        }

        public void Update(float elapsedTime)
        {
            fleckTimer -= elapsedTime;
            // fleckTimer starts at 0, so the first Update regenerates at once; after that it
            // refires every 0.09 seconds, about every sixth frame at 0.016 seconds per frame.
            if (fleckTimer <= 0)
            {
                fleckTimer = 0.09f;
                GenerateFlecks(false);
            }
        }

        public void Draw()
        {
            for (int i = 0; i < flecks.Length; i++)
            {
                Assets.screenManager.drawmanager.Draw(flecks[i].sprite, new Vector2(flecks[i].positionX, flecks[i].positionY),
                                                                      flecks[i].color, flecks[i].angle, flecks[i].size);
            }
        }
    }

    class GrainFleck
    {
        public int positionX;
        public int positionY;
        public float angle;
        public float size;
        public SpriteData sprite;
        public Color color;
    }
}
