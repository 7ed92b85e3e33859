/*
 * Deletes mod files in the "modculler" directory that differ from the bundled example_mod's mod
 * file in at most one shared key. Each file is read into key/value pairs by GetDictionary, and
 * ParseInfo lists the keys whose values differ. Deletion waits until every file has been compared,
 * so a parse failure ends the pass with an error popup and deletes nothing.
 */
using System;
using SFML.Graphics;
using SFML.Window;
using SFML.Audio;

namespace TalnoNo
{
    internal class ModCuller : Screen
    {
        int mouseClickPos;

        public ModCuller() {
            Point p = new Point(Constants.optionsData.VideoWidth - 220, Constants.optionsData.VideoHeight / 2 + 200);
        }

        /// <summary>
        /// Plays the exit sound and closes the screen.
        /// </summary>
        private void OnExit(object sender, EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("whoosh");
            ExitScreen();
        }

        /// <summary>
        /// Runs the whole cull on initialisation. A missing or empty directory shows a popup and
        /// changes nothing.
        /// </summary>
        public override void Initialize()
        {
            bool exists = System.IO.Directory.Exists("modculler");

            if (exists == false) {
                Popup p = new Popup("", "no mod files found.");
                Assets.screenManager.AddScreen(p);
                return;
            }

            String[] dirs = System.IO.Directory.GetFiles("modculler");

            if (dirs.Length <= 0) {
                Popup p = new Popup("", "no mod files found.");
                Assets.screenManager.AddScreen(p);
                return;
            }

            Console.WriteLine("total files: " + dirs.Length);

            System.Collections.Generic.List<String> deletables = new System.Collections.Generic.List<string>();

            for (int i = 0; i < dirs.Length; i++) {
                DisplayValue[] values = ParseInfo(dirs[i]);
                // ParseInfo has already shown an error and exited the screen, so leaving here
                // skips the delete loop entirely.
                if (values == null)
                    return;

                // Files with 0 or 1 differing keys are queued for deletion, and files with 2 or
                // more are kept.
                if (values.Length <= 1) {
                    deletables.Add(dirs[i]);
                }
            }

            Console.WriteLine("Deleting: " + deletables.Count);

            for (int i = 0; i < deletables.Count; i++) {
                Console.WriteLine("     " + deletables[i]);
                System.IO.File.Delete(deletables[i]);
            }

        }
         
        /// <summary>
        /// Lists the keys whose values differ from the example mod. A key missing from the example
        /// is skipped, so only keys both files share are counted.
        /// </summary>
        DisplayValue[] ParseInfo(String currentMod) {
            String originalModPath = System.IO.Path.Combine(StorageManager.GetModFullPath("example_mod"), StorageManager.MODFILE);
            System.Collections.Generic.Dictionary<String, Object> originalDictionary = GetDictionary(originalModPath);

            String modFileName = System.IO.Path.Combine(currentMod, StorageManager.MODFILE);
            System.Collections.Generic.Dictionary<String, Object> newDictionary = GetDictionary(currentMod);

            // If either file fails to parse, an error popup is queued, the screen exits and null
            // is returned. The caller then stops the cull.
            if (originalDictionary == null) {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                Assets.screenManager.AddScreen(new Popup("ERROR", "Failed to load default example_mod."));
                ExitScreen();
                return null;
            }
            if (newDictionary == null) {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                Assets.screenManager.AddScreen(new Popup("ERROR", "Failed to load " + currentMod + " mod."));
                ExitScreen();
                return null;
            }

            System.Collections.Generic.List<DisplayValue> returnList = new System.Collections.Generic.List<DisplayValue>();

            foreach (System.Collections.Generic.KeyValuePair<string, object> kvp in newDictionary)
            {
                Object originalValue;

                if (StringExists(kvp.Key, kvp.Value, originalDictionary, out originalValue) == true)
                {
                    continue;
                }
                else {
                    // TryGetValue leaves originalValue null when the key is absent from the
                    // example, so such keys never count as differences.
                    if (originalValue == null)
                        continue;

                    DisplayValue dv = new DisplayValue();
                    dv.key = kvp.Key;
                    dv.modValue = kvp.Value;
                    dv.originalValue = originalValue;
                    returnList.Add(dv);
                }
            }
            return returnList.ToArray();
        }

        /// <summary>
        /// True only when the key exists in the base dictionary and the string forms match
        /// case-insensitively under the invariant culture. For example, "True" matches "true".
        /// </summary>
        bool StringExists(String textkey, Object value, System.Collections.Generic.Dictionary<String, Object> baseDictionary, out Object originalValue) {
            originalValue = null;

            if (baseDictionary.TryGetValue(textkey, out originalValue) == false) {
                return false;
            }

            String newValue = value.ToString();
            String oldValue = originalValue.ToString();

            if (string.Compare(newValue, oldValue, true, System.Globalization.CultureInfo.InvariantCulture) == 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cuts out the span from the first "{" to the first "}", inclusive. A "}" that comes
        /// before the "{", or a missing brace, leaves the text unchanged.
        /// </summary>
        string removeDescription(string rawString) {
            //   desc {mod description}
            int index = rawString.IndexOf("{", StringComparison.CurrentCultureIgnoreCase);
            if (index < 0)
                return rawString;

            var lastIndex = rawString.IndexOf("}", StringComparison.CurrentCultureIgnoreCase);
            if (lastIndex < 0)
                return rawString;

            if (lastIndex <= index)
                return rawString;

            // Example: in "desc {abc}" the index is 5 and lastIndex is 9, so the length is 4 and 5
            // characters, "{abc}", are removed. That leaves "desc ", which has too few tokens to
            // become a pair.
            int length = (lastIndex) - index;
            rawString = rawString.Remove(index, length + 1);
            return rawString;
        }

        /// <summary>
        /// Parses text into key/value string pairs. It returns null for an empty file or when no
        /// valid pair is found.
        /// </summary>
        System.Collections.Generic.Dictionary<String, Object> GetDictionary(String fullPath) {
            String rawString = Helpers.io.GetFileContents(fullPath);

            if (String.IsNullOrEmpty(rawString)) {
                return null;
            }

            rawString = Helpers.io.RemoveEmptyLines(rawString);

            rawString = removeDescription(rawString);

            string[] rawStringArray = rawString.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < rawStringArray.Length; i++) {
                rawStringArray[i] = rawStringArray[i].Trim();
                // Any line containing "//" is blanked completely, not just from the marker onward.
                var found = rawStringArray[i].Contains("//");
                if (found) {
                    rawStringArray[i] = string.Empty;
                }
            }

            System.Collections.Generic.Dictionary<String, Object> newDictionary = new System.Collections.Generic.Dictionary<string, object>();

            for (int i = 0; i < rawStringArray.Length; i++)
            {
                if (String.IsNullOrEmpty(rawStringArray[i]))
                    continue;

                String[] array = rawStringArray[i].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // Only lines with exactly two whitespace-separated tokens become pairs, and the
                // others are ignored.
                if (array.Length < 2 || array.Length > 2)
                {
                    continue;
                }

                for (int j = 0; j < array.Length; j++) {
                    array[j] = array[j].Trim();
                }

                // The first occurrence of a key wins, and later duplicates are dropped.
                if (newDictionary.ContainsKey(array[0]))
                    continue;

                newDictionary.Add(array[0], array[1]);
            }

            if (newDictionary.Count <= 0) {
                return null;
            }

            return newDictionary;
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {  
            // Stores the Y position of a left click in mouseClickPos.
            if (inputManager.MouseLeftClick)
            {
                mouseClickPos = inputManager.MousePos.Y;
            }

            if (inputManager.PressEsc)
            {
                ExitScreen();
            }
            
            if (inputManager.PressEsc) {
                 OnExit(null, null);
            }
        }

        /// <summary>
        /// Fills the screen with the paper background, faded by the screen's Transition value.
        /// </summary>
        public override void Draw(float elapsedTime)
        {
            // Draw the background
            Assets.screenManager.drawmanager.DrawPaper(0f, 0f, Constants.optionsData.VideoWidth, Constants.optionsData.VideoHeight, Helpers.fadeColor(Constants.PAPERCOLOR, Transition));
           
            Color titleColor = Helpers.fadeColor(Color.Black, Transition);
            Color valueColor = Helpers.fadeColor(new Color(0, 0, 0, 112), Transition);
          
            Vector2 p = new Vector2(30, 30);
        }
    }
}
