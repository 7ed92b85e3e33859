/*
 * Modal dialog that lists every texture name in the TexturesManager below a blank entry and
 * previews the highlighted texture in a picture box. Unlike the sound dialog, each selection
 * change immediately writes the name into the form's copy of the TextureFilename and redraws the
 * preview, so the value read after OK is the last selection. The XNA texture is copied pixel by
 * pixel into a GDI+ Bitmap for display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Graphics;

namespace Shared.ResourceManagement.Editor
{
    public class TextureSelectionForm : System.Windows.Forms.Form
    {

    #region Editor code

        public TextureFilename Filename { get; private set; }

        public TextureSelectionForm(TextureFilename filename)
        {
            // A copy, so cancelling leaves the caller's object unchanged.
            Filename = new TextureFilename(filename.Filename);
            
            InitializeComponent();
            // InitializeComponent has already attached the selection handler, so setting
            // SelectedIndex here also sets Filename and draws the first preview.
            FillListBox();
        }

        public void FillListBox()
        {
            listBoxTextures.Items.Clear();
            listBoxTextures.Items.Add("");

            if (TexturesManager.Instance == null)
                return;

            IList<string> TextureNames = TexturesManager.Instance.TextureNames;

            int index = 0;
            for(int i=0; i<TextureNames.Count; i++)
            {
                listBoxTextures.Items.Add(TextureNames[i]);
                // Offset by one for the blank entry at index 0; a name that is not found keeps the
                // blank item selected.
                if (TextureNames[i] == Filename.Filename)
                    index = i + 1;
            }
            listBoxTextures.SelectedIndex = index;
        }

        private void UpdateTexturePicture()
        {
            if (TexturesManager.Instance == null)
                return;

            // The TextureFilename converts implicitly to its string, which is used as an exact key
            // with no separator conversion.
            Texture2D texture = TexturesManager.Instance[Filename];
            Bitmap img = null;
            if (texture != null)
            {
                img = new Bitmap(texture.Width, texture.Height);
                Microsoft.Xna.Framework.Color[] xnaColors = new Microsoft.Xna.Framework.Color[texture.Width*texture.Height];
                texture.GetData(xnaColors);
                for (int y = 0; y < texture.Height; y++)
                {
                    for (int x = 0; x < texture.Width; x++)
                    {
                        // Row-major layout: in a texture 4 pixels wide, x = 1, y = 2 reads element
                        // 2 * 4 + 1 = 9.
                        int offset = y * texture.Width + x;
                        Color c = Color.FromArgb(xnaColors[offset].A, xnaColors[offset].R, xnaColors[offset].G, xnaColors[offset].B);
                        img.SetPixel(x, y, c);
                    }
                }
            }
            // A null image clears the preview when the name has no texture, such as for the blank
            // entry.
            pictureBox1.Image = img;
        }

        private void listBoxTextures_SelectedIndexChanged(object sender, EventArgs e)
        {
           string textureName = listBoxTextures.SelectedItem as string;
            if(textureName == null)
            {
                // No selection maps to the empty name, which SetFilename accepts in every case.
                Filename.Filename = "";
            }
            else
            {
                Filename.Filename = textureName;
            }
            UpdateTexturePicture();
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
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.listBoxTextures = new System.Windows.Forms.ListBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(224, 359);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "Accept";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(305, 359);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // listBoxTextures
            // 
            this.listBoxTextures.FormattingEnabled = true;
            this.listBoxTextures.Location = new System.Drawing.Point(398, 12);
            this.listBoxTextures.Name = "listBoxTextures";
            this.listBoxTextures.Size = new System.Drawing.Size(194, 342);
            this.listBoxTextures.TabIndex = 2;
            this.listBoxTextures.SelectedIndexChanged += new System.EventHandler(this.listBoxTextures_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Desktop;
            this.pictureBox1.Location = new System.Drawing.Point(25, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(340, 340);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // TextureSelectionForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(604, 385);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.listBoxTextures);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "TextureSelectionForm";
            this.Text = "TextureSelectionForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ListBox listBoxTextures;
        private System.Windows.Forms.PictureBox pictureBox1;

    }
}
