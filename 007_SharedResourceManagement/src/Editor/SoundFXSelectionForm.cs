/*
 * Modal dialog for picking a sound effect by name. It lists every name the SoundFXManager holds
 * under a leading blank entry, can preview the highlighted sound, and on Accept stores the
 * selection in its own copy of the SoundFXFilename for the caller to read. At most one preview
 * instance is kept, and every button handler stops it first, so a preview does not keep playing
 * once the dialog closes through its buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Audio;

namespace Shared.ResourceManagement.Editor
{
    public class SoundFXSelectionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The single preview instance; null when nothing is playing.
        /// </summary>
        private SoundEffectInstance effectPlaying = null;

    #region Editor code

        public SoundFXFilename Filename { get; private set; }

        public SoundFXSelectionForm(SoundFXFilename filename)
        {
            // Works on a copy so the caller's object stays untouched if the dialog is cancelled.
            Filename = new SoundFXFilename(filename.Filename);

            InitializeComponent();
            FillListBox();
        }

        public void FillListBox()
        {
            listBoxSounds.Items.Clear();
            // Index 0 is the blank choice, so each manager name sits one slot later here than in
            // SoundFXNames.
            listBoxSounds.Items.Add("");

            if (SoundFXManager.Instance == null)
                return;

            IList<string> SoundNames = SoundFXManager.Instance.SoundFXNames;

            int index = 0;
            for (int i = 0; i < SoundNames.Count; i++)
            {
                listBoxSounds.Items.Add(SoundNames[i]);
                // With names ["boom", "hit"] and a current name of "hit", the match at i = 1
                // selects item 2; a name not in the list leaves the blank item selected.
                if (SoundNames[i] == Filename.Filename)
                    index = i + 1;
            }
            listBoxSounds.SelectedIndex = index;
        }

        private void Stop()
        {
            if (effectPlaying != null)
            {
                effectPlaying.Stop();
                effectPlaying = null;
            }
        }
        private void buttonPlay_Click(object sender, EventArgs e)
        {
            Stop();

            string name = listBoxSounds.Items[listBoxSounds.SelectedIndex] as string;
            // If the manager has no sound under this name the indexer returns null and nothing
            // plays.
            SoundEffect effect = SoundFXManager.Instance[name];
            if (effect != null)
            {
                effectPlaying = effect.CreateInstance();
                effectPlaying.Play();
            }
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            Stop();
        }
        
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Stop();

            string name = listBoxSounds.Items[listBoxSounds.SelectedIndex] as string;

            // SetFilename may refuse a name the manager does not know and keep the previous one;
            // the dialog still closes with OK because the button's DialogResult is set.
            Filename.SetFilename(name);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Stop();
        }

    #endregion

    #region Windows code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.listBoxSounds = new System.Windows.Forms.ListBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonPlay = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxSounds
            // 
            this.listBoxSounds.FormattingEnabled = true;
            this.listBoxSounds.Location = new System.Drawing.Point(12, 41);
            this.listBoxSounds.Name = "listBoxSounds";
            this.listBoxSounds.Size = new System.Drawing.Size(239, 290);
            this.listBoxSounds.TabIndex = 5;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(134, 357);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(53, 357);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "Accept";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonPlay
            // 
            this.buttonPlay.Location = new System.Drawing.Point(53, 12);
            this.buttonPlay.Name = "buttonPlay";
            this.buttonPlay.Size = new System.Drawing.Size(75, 23);
            this.buttonPlay.TabIndex = 6;
            this.buttonPlay.Text = "Play";
            this.buttonPlay.UseVisualStyleBackColor = true;
            this.buttonPlay.Click += new System.EventHandler(this.buttonPlay_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new System.Drawing.Point(134, 12);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(75, 23);
            this.buttonStop.TabIndex = 6;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // SoundFXSelectionForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(263, 390);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.buttonPlay);
            this.Controls.Add(this.listBoxSounds);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "SoundFXSelectionForm";
            this.Text = "SoundFXSelectionForm";
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.ListBox listBoxSounds;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonPlay;
        private System.Windows.Forms.Button buttonStop;
    #endregion

    
    }
}
