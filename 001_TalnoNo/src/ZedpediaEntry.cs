/*
 * Holds one parsed encyclopedia entry: title, heading, sort index, wrapped text with its measured
 * height, header flag and image name, plus a sprite whose image is assigned later by SetImage.
 */
using System;
using SFML.Audio;
using SFML.Window;
using SFML.Graphics;

namespace TalnoNo
{
    class ZedpediaEntry
    {
        /// <summary>
        /// Orders the entry within its heading; a negative value also marks a header row.
        /// </summary>
        private Int32 placementIndex;
        private String title;
        private String displaytext;
        private String heading;
        private String filename;
        private Boolean isHeader;
        private Int32 textboxHeight;
        private String imageName;
        private Sprite spriteImage;
        private Int32 imageX;
        private Int32 imageY;

        public ZedpediaEntry(
            String entryname, String head, Int32 index, String text,
            Int32 txtboxheight, Boolean header, String imgname, 
            Int32 imgx, Int32 imgy, String fileName)
        {
            title = entryname;
            heading = head;
            placementIndex = index;
            displaytext = text;
            isHeader = header;
            textboxHeight =  txtboxheight;  
            imageName = imgname;
            // The sprite is created empty, so SpriteImage is never null, even before SetImage runs
            // or when an image fails to load.
            spriteImage = new Sprite();
            imageX = imgx;
            imageY = imgy;
            filename = fileName;
        }
        //direct access {
        public Int32 PlacementIndex { get { return placementIndex; } }
        public String Title { get { return title; } }
        public String DisplayText { get { return displaytext; } }
        public String Heading { get { return heading; } }
        public String FileName { get { return filename; } }
        public Boolean IsHeader { get { return isHeader; } }
        public Int32 TextboxHeight { get { return textboxHeight; } }
        public String ImageName { get { return imageName; } }
        public Sprite SpriteImage { get { return spriteImage; } }
        public void SetImage(Image img)
        {
            spriteImage.Image = img;
            // Each entry has its own sprite and offsets, so entries sharing one image can show
            // different regions of it, starting at the imageX and imageY from their file.
            spriteImage.SubRect = new IntRect(imageX, imageY, imageX + 512, imageY + 256);
        }
        //}
    }
}
