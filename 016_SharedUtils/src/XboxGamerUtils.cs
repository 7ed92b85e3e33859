/*
 * Finds the signed-in gamer whose PlayerIndex matches the given one. It scans Gamer.SignedInGamers
 * in order, returns the first match, and returns null when none matches.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace Shared.Utils
{
    public class XboxGamerUtils
    {
        public static SignedInGamer FindSignedInGamer(PlayerIndex index)
        {
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                if (gamer.PlayerIndex == index)
                {
                    return gamer;
                }
            }
            return null;
        }
    }
}
