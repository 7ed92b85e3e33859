/*
 * Keeps the list of enemy descriptors in one process-wide instance. Create must be called before
 * Instance returns anything but null, and Destroy clears it again. The list is loaded from and
 * saved to a file through GenericIO, looked up by index or by name, edited through ListEnemies or
 * the remove methods, and seeded by CreateDefaultEnemy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;

using Shared.Input;
using Shared.ResourceManagement;
using Shared.Utils;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

using SyrovioSetupInfo;

namespace SyrovioSetupInfo
{
    public class EnemyDescManager
    {
        public const string DefaultEnemiesFilename = "Content/EnemiesDesc.xml";

        private static EnemyDescManager instance = null;
        List<EnemyDesc> enemies;

        public EnemyDescManager()
        {
            enemies = new List<EnemyDesc>();
        }

        public static EnemyDescManager Instance
        {
            get
            {
                return instance;
            }
        }

        public int NumEnemies
        {
            get
            {
                return enemies.Count;
            }
        }

        /// <summary>
        /// Each call wraps whatever list is current at that moment. The view therefore shows later
        /// adds and removes, but a reload replaces the list and leaves an older view on the old
        /// one.
        /// </summary>
        public ReadOnlyCollection<EnemyDesc> Enemies
        {
            get
            {
                return new ReadOnlyCollection<EnemyDesc>(enemies);
            }
        }

        [XmlIgnore]
        public List<EnemyDesc> ListEnemies
        {
            get
            {
                return enemies;
            }
            set
            {
                enemies = value;
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the index is out of range.
        /// </summary>
        public EnemyDesc GetEnemy(int index)
        {
            if (index >= 0 && index < enemies.Count)
            {
                return enemies[index];
            }
            return null;
        }

        /// <summary>
        /// A linear search that returns the first enemy whose name is equal under ordinal string
        /// comparison, or null if none matches.
        /// </summary>
        public EnemyDesc GetEnemy(string name)
        {
            foreach(EnemyDesc enemy in enemies)
            {
                if (enemy.Name == name)
                {
                    return enemy;
                }
            }
            return null;
        }

        public void RemoveEnemy(EnemyDesc enemy)
        {
            enemies.Remove(enemy);
        }

        /// <summary>
        /// Debug builds assert when the name is missing, while release builds ignore it. Only the
        /// first enemy with that name is removed.
        /// </summary>
        public void RemoveEnemy(string enemyName)
        {
            EnemyDesc enemy = GetEnemy(enemyName);
            Debug.Assert((enemy != null), "Trying to remove enemy with name: " + enemyName + " but it doesn't exist");
            if (enemy != null)
            {
                RemoveEnemy(enemy);
            }
        }

        public void LoadEnemyDescs()
        {
            LoadEnemyDescs(DefaultEnemiesFilename);
        }

        public void SaveEnemyDescs()
        {
            SaveEnemyDescs(DefaultEnemiesFilename);
        }

        /// <summary>
        /// The name is combined with the title's storage location before loading. A null result
        /// from GenericIO becomes an empty list.
        /// </summary>
        public void LoadEnemyDescs(string filename)
        {
            filename = Path.Combine(StorageContainer.TitleLocation, filename);
            enemies = GenericIO<List<EnemyDesc>>.Load(filename);
            if (enemies == null)
            {
                enemies = new List<EnemyDesc>();
            }
        }

        /// <summary>
        /// The filename goes to GenericIO as given, without the TitleLocation prefix that
        /// LoadEnemyDescs adds.
        /// </summary>
        public void SaveEnemyDescs(string filename)
        {
            GenericIO<List<EnemyDesc>>.Save(enemies, filename);
        }

        /// <summary>
        /// Each call appends another entry, so repeated calls leave several enemies named Default,
        /// and GetEnemy by name returns the first of them.
        /// </summary>
        public void CreateDefaultEnemy()
        {
            EnemyDesc item = new EnemyDesc();

            item.Type = EnemyType.PingPong;
            item.Name = "Default";
            item.KillScore = 100.0f;
            item.Speed = 200.0f;
            item.CollisionCircleRadius = 5;
            
            enemies.Add(item);
        }

        /// <summary>
        /// A second call asserts in debug builds and otherwise keeps the existing instance.
        /// </summary>
        public static void Create()
        {
            Debug.Assert((instance == null), "You shouldn't try to initialize a singleton twice");
            if (instance == null)
            {
                instance = new EnemyDescManager();                
            }
        }

        public static void Destroy()
        {
            instance = null;
        }
    }
}
