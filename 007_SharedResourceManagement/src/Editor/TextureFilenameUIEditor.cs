/*
 * Lets a property grid edit a TextureFilename in a modal TextureSelectionForm. The dialog works on
 * its own copy, and only an OK result copies the chosen name back into the original object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.Xna.Framework.Graphics;
using System.Drawing.Design;

namespace Shared.ResourceManagement.Editor
{
    public class TextureFilenameUIEditor : UITypeEditor
    {
        public TextureFilenameUIEditor()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            TextureFilename Filename = value as TextureFilename;
            if (Filename == null)
                return value;

            // Without a TexturesManager there are no names to offer, so the value is returned
            // unchanged.
            if (TexturesManager.Instance == null)
                return value;

            if (provider != null)
            {
                IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                if(editorService != null)
                {
                    TextureSelectionForm form = new TextureSelectionForm(Filename);
                    if (editorService.ShowDialog(form) == DialogResult.OK)
                    {
                        // The original object is updated in place and returned, so the grid
                        // receives the same reference it passed in.
                        Filename.Filename = form.Filename.Filename;
                    }
                }
            }

            return value;
        }
    }
}
