using Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Shared.GameStateMachine;
using Shared.Input;
using Shared.Particles;
using Shared.ResourceManagement;
using Shared.Utils;
using Shared.Graphics;

namespace Logic
{
    //Delegate that tells an object to increase the time shooting--Used for the player so it gets the shooting time from the enemies

    public delegate void TimeIncreaseDelegate(object sender, float timeInc);

    //Delegate to rebound the player off of a surface..
    public delegate void ThreadReboundDelegate(object sender, Vector2 pos, Vector2 insideDir);

    //Delegate to play a sound
    public delegate void PlayerDelegate(object sender);

    //delegate to retrieve an assets container from the event counter class
    public delegate EventResponseAssets GetFreeResponseAssetsDelegate();


}
