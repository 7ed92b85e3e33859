/*
 * Holds the tunable player settings: render descriptor, movement and respawn values, canvas
 * influence and event responses. The Category, Description and Browsable attributes group and
 * describe the properties for a property-grid editor. The static methods load and save the whole
 * object as XML through GenericIO. Loading falls back to a default-constructed instance, so
 * callers always get an object.
 */
using Shared.Utils;
using Shared.Input;
using System.ComponentModel;
using Microsoft.Xna.Framework;

namespace SyrovioSetupInfo
{
    public class PlayerSetupInfo
    {
        #region Fields

        public const string PlayerSetupInfoDefaultFilename = "Content/PlayerSetupInfo.xml";

        #endregion

        #region Properties

        #region Render properties
        [Category("Render")]
        [Description("The render descriptor used to render the player")]
        public CharacterRenderDesc RenderDesc
        {
            get; set;
        }
        #endregion

        #region Logic properties

        /// <summary>
        /// Hidden from the property grid, so the editor never shows it. It keeps the enum's default
        /// value unless loaded.
        /// </summary>
        [Browsable(false)]
        public InputType InputType
        {
            get; set;
        }

        [Category("Logic")]
        [Description("The player speed in units/sec")]
        public float PlayerSpeed
        {
            get; set;
        } 

        [Category("Logic")]
        [Description("If this variable is set to true then the game allows players to create threads both in the already filled area as well as the non-filled")]
        public bool AllowUndoing
        {
            get; set;
        }

        [Category("Logic")]
        [Description("The time that will pass since the player is killed and it's respawned (because he hasn't run out of lives)")]
        public float RespawnTimer
        {
            get; set;
        }

        /// <summary>
        /// The constructor does not set this, so it stays 0 unless a loaded file supplies it.
        /// </summary>
        [Category("Logic")]
        [Description("The radius of the collision circle for the player (for collision detection against enemies)")]
        public float CollisionCircleRadius
        {
            get; set;
        }

        #endregion

        #region Canvas influence properties

        [Category("Canvas Influence")]
        [Description("The force to apply to the canvas graphics elements")]
        public float CanvasForce
        {
            get; set;
        }

        [Category("Canvas Influence")]
        [Description("The radius where to apply the canvas force")]
        public float CanvasForceRadius
        {
            get; set;
        }

        #endregion

        #region Event responses

        [Category("Events")]
        [Description("Response to the event of covering an area")]
        public CharacterEventResponseDesc AreaCoveredEventResponse
        {
            get; set;
        }

        [Category("Events")]
        [Description("Response to the event of dying (the player is killed)")]
        public CharacterEventResponseDesc KilledEventResponse
        {
            get; set;
        }

        [Category("Events")]
        [Description("Response to the event of being respawned (after the player is killed)")]
        public CharacterEventResponseDesc RespawnedEventResponse
        {
            get; set;
        }

        #endregion

        #endregion

        /// <summary>
        /// Defaults for a missing file. At 180 units/sec the player covers 90 units in half a
        /// second, and a killed player reappears after 3 seconds. The three event responses start
        /// as fresh empty descriptors rather than null.
        /// </summary>
        public PlayerSetupInfo()
        {
            RenderDesc = new CharacterRenderDesc();
            PlayerSpeed = 180.0f;
            AllowUndoing = false;
            RespawnTimer = 3.0f;
            CanvasForce = 10.0f;
            CanvasForceRadius = 25.0f;

            AreaCoveredEventResponse = new CharacterEventResponseDesc();
            KilledEventResponse = new CharacterEventResponseDesc();
            RespawnedEventResponse = new CharacterEventResponseDesc();
        }

        #region Load/Save functionality

        public static PlayerSetupInfo LoadPlayerInfo()
        {
            return LoadPlayerInfo(PlayerSetupInfoDefaultFilename);
        }

        /// <summary>
        /// The filename is resolved against the title's install location. Whenever GenericIO
        /// returns null, a new default instance is returned instead.
        /// </summary>
        public static PlayerSetupInfo LoadPlayerInfo(string filename)
        {
            filename = System.IO.Path.Combine(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation, filename);
            PlayerSetupInfo data = GenericIO<PlayerSetupInfo>.Load(filename);
            if (data == null)
            {
                data = new PlayerSetupInfo();
            }
            
            return data;
        }

        public static bool SavePlayerInfo(PlayerSetupInfo setupInfo)
        {
            return SavePlayerInfo(setupInfo, PlayerSetupInfoDefaultFilename);
        }

        /// <summary>
        /// The filename is passed on as given, without the TitleLocation prefix that LoadPlayerInfo
        /// adds. A failure is logged and reported as false rather than thrown.
        /// </summary>
        public static bool SavePlayerInfo(PlayerSetupInfo setupInfo, string filename)
        {
            bool success = GenericIO<PlayerSetupInfo>.Save(setupInfo, filename);
            if (!success)
            {
                Log.WriteLine("Error saving Player Setup Info to file: " + filename);
            }

            return success;
        }

        #endregion
    }
}
