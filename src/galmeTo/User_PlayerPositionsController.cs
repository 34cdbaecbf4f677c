/*
 * Tracks a rating for each player position on a pitch diagram and exposes each position's icon as
 * a key-value-coded image for Cocoa bindings. Clicking a button whose Tag holds a position's enum
 * value cycles that rating through 0, 5, 10, 15, 20 and back to 0. It then updates the button's
 * tooltip and signals a change under the key named after the position, so a bound view rereads
 * that image property. The dictionary filled in the constructor is the shared state:
 * GetImageForPos maps its values to icon files, and GetPositionValue lets other code read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ZalsaTia.GameObjects;
using MonoMac.Foundation;
using MonoMac.AppKit;
using System.Drawing;

namespace galmeTo
{
    [Register("User_PlayerPositionsController")]
    public class User_PlayerPositionsController : NSObjectController
    {
        #region Constructors

        /// <summary>
        /// Current rating per position, keyed by enum value; only the fifteen keys added in the
        /// constructor exist.
        /// </summary>
        private Dictionary<EnumPlayerPositions, int> playerPositions;

        // Called when created from unmanaged code
        public User_PlayerPositionsController(IntPtr handle)
            : base(handle)
        {
            // Making the controller its own content lets key paths through the controller's
            // content reach the properties exported below.
            Content = this;
            playerPositions = new Dictionary<EnumPlayerPositions, int>();
            // Every position starts at 0, which GetImageForPos maps to the Off icon; a position
            // absent from this dictionary gets a null image and its clicks are ignored.
            playerPositions.Add(EnumPlayerPositions.GK, 0);
            playerPositions.Add(EnumPlayerPositions.SW, 0);
            playerPositions.Add(EnumPlayerPositions.DL, 0);
            playerPositions.Add(EnumPlayerPositions.DC, 0);
            playerPositions.Add(EnumPlayerPositions.DR, 0);
            playerPositions.Add(EnumPlayerPositions.WBL, 0);
            playerPositions.Add(EnumPlayerPositions.DMC, 0);
            playerPositions.Add(EnumPlayerPositions.WBR, 0);
            playerPositions.Add(EnumPlayerPositions.ML, 0);
            playerPositions.Add(EnumPlayerPositions.MR, 0);
            playerPositions.Add(EnumPlayerPositions.MC, 0);
            playerPositions.Add(EnumPlayerPositions.AML, 0);
            playerPositions.Add(EnumPlayerPositions.AMC, 0);
            playerPositions.Add(EnumPlayerPositions.AMR, 0);
            playerPositions.Add(EnumPlayerPositions.FS, 0);
        }

        #endregion


        [Export("AtLeast")]
        public bool AtLeast
        {
            get { return _atLeast; }
            set
            {
                _atLeast = value;
                // Notifies observers bound to the AtLeast key after the new value is stored.
                DidChangeValue("AtLeast");
            }
        }

        [Export("Pitch")]
        public NSImage Pitch
        {
            get
            {
                // A new image is loaded from the bundle's resources on every read, not cached.
                string imagePath = Path.Combine(NSBundle.MainBundle.ResourcePath,"Images","Icons","Default","PlayerPosition.png");
                return new NSImage(imagePath);
            }
        }

        /// <summary>
        /// Each position getter passes its enum value to GetImageForPos at the default 16-point
        /// size; the Export key must equal the enum name because the click handler raises the
        /// change notification under that name.
        /// </summary>
        [Export("GK")]
        public NSImage GoalkeeperImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.GK);
            }
        }

        [Export("SW")]
        public NSImage SweeperImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.SW);
            }
        }

        [Export("DL")]
        public NSImage DefenderLeftImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.DL);
            }
        }

        [Export("DC")]
        public NSImage DefenderCentreImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.DC);
            }
        }

        [Export("DR")]
        public NSImage DefenderRightImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.DR);
            }
        }

        [Export("WBL")]
        public NSImage WingBackLeftImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.WBL);
            }
        }

        [Export("DMC")]
        public NSImage DefensiveMidfielderImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.DMC);
            }
        }

        [Export("WBR")]
        public NSImage WingBackRightImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.WBR);
            }
        }

        [Export("ML")]
        public NSImage MidfielderLeftImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.ML);
            }
        }

        [Export("MC")]
        public NSImage MidfielderCentreImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.MC);
            }
        }

        [Export("MR")]
        public NSImage MidfielderRightImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.MR);
            }
        }

        [Export("AML")]
        public NSImage AttackingMidfielderLeftImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.AML);
            }
        }

        [Export("AMC")]
        public NSImage AttackingMidfielderCentreImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.AMC);
            }
        }
        [Export("AMR")]
        public NSImage AttackingMidfielderRightImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.AMR);
            }
        }
        [Export("FS")]
        public NSImage StrikerImage
        {
            get
            {
                return GetImageForPos(EnumPlayerPositions.FS);
            }
        }

        /// <summary>
        /// Builds the icon path from the position's current rating and loads it at size by size
        /// points.
        /// </summary>
        private NSImage GetImageForPos(EnumPlayerPositions position, float size = 16.0f)
        {
            try
            {
                int positionValue = 0;
                if (playerPositions != null && playerPositions.TryGetValue(position, out positionValue))
                {
                    string imagePath = Path.Combine(NSBundle.MainBundle.ResourcePath, "Images", "Icons", "Default");
                    // Only the five values the click handler produces select a file; any other
                    // value, such as 7, leaves imagePath as the Default folder path.
                    if (positionValue == 0)
                        imagePath = Path.Combine(imagePath, "PlayerPosition_Off.png");
                    else if (positionValue == 5)
                        imagePath = Path.Combine(imagePath, "PlayerPosition_1.png");
                    else if (positionValue == 10)
                        imagePath = Path.Combine(imagePath, "PlayerPosition_2.png");
                    else if (positionValue == 15)
                        imagePath = Path.Combine(imagePath, "PlayerPosition_3.png");
                    else if (positionValue == 20)
                        imagePath = Path.Combine(imagePath, "PlayerPosition_Full.png");
                    NSImage image = new NSImage(imagePath);
                    // Setting Size fixes the drawn size regardless of the file's pixel dimensions.
                    image.Size = new SizeF(size,size);
                    return image;
                }
                // Reached when the position has no entry in the dictionary.
                return null;
            }
            catch (Exception ex)
            {
                // The error is logged and null returned, so the bound view shows no image instead
                // of receiving an exception.
                ErrorLogger.createErrorLog(ex);
                return null;
            }
        }

        [Action("btnPosition_Clicked:")]
        void btnPosition_Clicked(NSObject sender)
        {
            try
            {
                // The button's Tag must hold the numeric value of an EnumPlayerPositions member;
                // other tags find no dictionary entry and nothing changes.
                if (sender != null && sender is NSButton)
                {
                    var btn = (NSButton)sender;
                    int value = 0;
                    if (playerPositions.TryGetValue((EnumPlayerPositions)btn.Tag, out value))
                    {
                        // Steps by 5 up to 20, then wraps: for example 15 becomes 20, and 20
                        // becomes 0.
                        if (value < 20)
                            value += 5;
                        else
                            value = 0;

                        playerPositions[(EnumPlayerPositions)btn.Tag] = value;
                        // The tooltip shows the position name and new rating, for example "DC:
                        // 10".
                        btn.ToolTip = ((EnumPlayerPositions)btn.Tag).ToString() + ": " + value;
                        // The key is the enum name, which matches the Export key of that
                        // position's image property, so bindings re-query it and show the new
                        // icon.
                        DidChangeValue(((EnumPlayerPositions)btn.Tag).ToString());
                    }
                }   
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
            }
        }

        /// <summary>
        /// Backing field for AtLeast, false until the property is set.
        /// </summary>
        private bool _atLeast = false;
        /// <summary>
        /// Returns the stored rating, or 0 when the position is missing, because TryGetValue leaves
        /// result at its default on a miss.
        /// </summary>
        internal int GetPositionValue(EnumPlayerPositions pos)
        {
            try
            {
                int result = 0;
                playerPositions.TryGetValue(pos, out result);
                return result;
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                return 0;
            }
        }
        void ReleaseDesignerOutlets()
        {
        }
    }
}
