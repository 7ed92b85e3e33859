// Example of the property editors in Shared.ResourceManagement.Editor: a PropertyGrid over an object
// holding a TextureFilename and a SoundFXFilename. Their "..." buttons open TextureSelectionForm and
// SoundFXSelectionForm, which list the names TexturesManager and SoundFXManager loaded from Content/.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Shared.ResourceManagement;

namespace EditorExample
{
    public class EffectDesc
    {
        [Description("The texture the effect draws")]
        public TextureFilename Texture { get; set; } = new TextureFilename();

        [Description("The sound the effect plays")]
        public SoundFXFilename Sound { get; set; } = new SoundFXFilename();
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            ContentManager content = new ContentManager(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Content"));
            TexturesManager.Create(content);
            TexturesManager.Instance.LoadTextures("Textures");
            SoundFXManager.Create(content);
            SoundFXManager.Instance.LoadSounds("Sounds");

            Form form = new Form();
            form.Text = "Editor example";
            form.ClientSize = new System.Drawing.Size(420, 240);
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.SelectedObject = new EffectDesc();
            form.Controls.Add(grid);
            Application.Run(form);
        }
    }
}
