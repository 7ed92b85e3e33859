/*
 * Lets a property grid edit a SoundFXFilename in a modal dialog. EditValue opens a
 * SoundFXSelectionForm, which works on a copy of the name, and writes the chosen name back into
 * the object it received only when the dialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Shared.ResourceManagement.Editor
{
    public class SoundFXFilenameUIEditor : UITypeEditor
    {
        public SoundFXFilenameUIEditor()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show a button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            SoundFXFilename Filename = value as SoundFXFilename;
            if (Filename == null)
                return value;

            if (SoundFXManager.Instance == null)
                return value;

            if (provider != null)
            {
                IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                if(editorService != null)
                {
                    SoundFXSelectionForm form = new SoundFXSelectionForm(Filename);
                    if (editorService.ShowDialog(form) == DialogResult.OK)
                    {
                        // The object is changed in place and the same reference is returned;
                        // Cancel, a missing editor service or no SoundFXManager leave it as it
                        // was.
                        Filename.Filename = form.Filename.Filename;
                    }
                }
            }

            return value;


        }
    }
}
