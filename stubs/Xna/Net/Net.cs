// Stand-in for the in-house XNA port: the rest of Microsoft.Xna.Framework.Net that 005's fragment needs
// (NetworkGamer, which its event arguments carry, and the Dispose half of AvailableNetworkSessionCollection).
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public class NetworkGamer : Gamer
    {
        internal NetworkGamer() { }
    }

    public sealed partial class AvailableNetworkSessionCollection
    {
        public void Dispose() { }
    }
}
