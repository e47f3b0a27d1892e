/*
 * Builds, shows and disposes one shared popup menu for ProEssentials chart controls, all held in
 * static fields. Create discards any earlier menu and builds a FlatPopupMenu from a list of
 * strings. It wires each item's Click to the delegate in MenuItemClickHandler, so that handler
 * must be set before Create is called. Show then displays the current menu at a point, and Dispose
 * releases it. GetPeObject turns a click's sender back into a chart handle by matching the
 * sender's exact runtime type name.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using Gigasoft.ProEssentials;
using MenuControls;

namespace EvvaVel
{
	/// <summary>
	/// Summary description for PopupMenus.
    /// For now, this is coded up as a singleton.  If these items need to be coded for different
    /// C# child apps, then code is needed to select the right instance.  Currently there is no
    /// need.
	/// </summary>
	public class PopupMenus
	{
        /// <summary>
        /// Marked volatile so a thread that skips the lock in Instance still sees a fully
        /// constructed object once the field is non-null.
        /// </summary>
        private static volatile PopupMenus _Instance;

        #region PopupSenderObject

        /// <summary>
        /// Static storage for a sender object that callers can set and read; it is shared by every
        /// user of this class.
        /// </summary>
        static object m_oPopupSenderObject = null;
        public static object PopupSenderObject
        {
            get
            {
                return m_oPopupSenderObject;
            }
            set
            {
                m_oPopupSenderObject = value;
            }
        }

        #endregion

        #region MenuItemClickHandler

        /// <summary>
        /// The delegate attached to every item built by Create; its signature must fit
        /// EventHandler, because AssociateHandlerWithItem_I wraps it in one.
        /// </summary>
        private static MyDelegator_PopupMenuItemClick m_itemclick_handler = null;
        public static MyDelegator_PopupMenuItemClick MenuItemClickHandler
        {
            get
            {
                return m_itemclick_handler;
            }
            set
            {
                m_itemclick_handler = value;
            }
        }

        #endregion
        
        /// <summary>
		/// Call this function to get the PopupMenus instance.
		/// </summary>
        /// <returns>The PopupMenus instance</returns>
        public static PopupMenus Instance
        {
            get
            {
                // Double-checked locking: the outer test avoids taking the lock after the first
                // creation, and the inner test stops two threads that both passed the outer test
                // from each creating an instance.
                if (_Instance == null)
                {
                    // syncRoot is a static field with an initializer, so it is set before any
                    // static member runs, even though it is declared at the end of the class.
                    lock (syncRoot)
                    {
                        if (_Instance == null)
                        {
                            _Instance = new PopupMenus();
                        }
                    }
                }

                return _Instance;
            }
        }

        /// <summary>
        /// Because the sender and menu fields are static, the first access to Instance runs this
        /// constructor and clears any sender or menu set before that access.
        /// </summary>
        private PopupMenus()
		{
            m_oPopupSenderObject = null;
            m_PopupMenu = null;
		}
        
        /// <summary>
        /// Return the HObject of the Pe to which we're attached.
        /// </summary>
        /// <returns>The Pe's HObject</returns>
        public static int GetPeObject(object sender)
        {
            // Returned unchanged when no case matches, so -1 signals an unknown sender type.
            int rv = -1;

            // A null sender throws NullReferenceException here, before any type matching.
            Type t = sender.GetType();
            // Matching is on the exact full type name, so a subclass not listed falls to the
            // default case even if it derives from a listed chart class.
            switch (t.FullName)
            {
                case "Gigasoft.ProEssentials.Pe3do":
                    rv = ((Pe3do)sender).PeSpecial.HObject;
                    break;
                case "Gigasoft.ProEssentials.Pego":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "Gigasoft.ProEssentials.Pepco":
                    rv = ((Pepco)sender).PeSpecial.HObject;
                    break;
                case "Gigasoft.ProEssentials.Pepso":
                    rv = ((Pepso)sender).PeSpecial.HObject;
                    break;
                case "Gigasoft.ProEssentials.Pesgo":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                // Each application chart type is cast to the ProEssentials class it must derive
                // from; for example, RaldaVan.BasicPieChart is read as a Pepco. A type listed
                // under the wrong base class throws InvalidCastException at the cast.
                case "RaldaVan.BasicAPTimecourse":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicChannelHeatmap":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicChannelTimecourse":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicHeatmap":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicTopographicChannels":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicTopographicSpectrum":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicTraces":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.MonitoredFrequencies":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Scanner_BssidTimecourses":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Scanner_BssidParabolas":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Scanner_ChannelHeatmap":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Scanner_ChannelTimecourse":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Sleuth_BestChannelHeatmap2":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Sleuth_ChannelTimecourse2":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Sleuth_CollectiveRfSingleTimecourse2":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Sleuth_SpectrumHeatmap2":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Sleuth_TopographicChannels2":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Sleuth_TopographicSpectrum2":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicDifferentialSpectrum":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicFullSpectrum":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicBars":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicChannelSpectrogram":
                    rv = ((Pe3do)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicDifferentialBars":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicHighLoClose":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicPieChart":
                    rv = ((Pepco)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.BasicStackedBars":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Playback_BssidTimecourses":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Playback_ChannelHeatmap":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Playback_ChannelTimecourse":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Playback_FullSpectrum2":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Playback_SpectrumHeatmap2":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Scanner_ChannelSpectrogram":
                    rv = ((Pe3do)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Scanner_ChannelUsage":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Scanner_DifferentialBssids":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Sleuth_ChannelSpectrogram2":
                    rv = ((Pe3do)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Sleuth_DifferentialChannels2":
                    rv = ((Pego)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Sleuth_DifferentialSpectrum2":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Sleuth_FullSpectrum2":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Sleuth_Piechart2":
                    rv = ((Pepco)sender).PeSpecial.HObject;
                    break;
                case "RaldaVan.Sleuth_SelectSpectrum2":
                    rv = ((Pesgo)sender).PeSpecial.HObject;
                    break;
                default:
                    // Reports an assertion failure when TRACE is defined; if execution carries on,
                    // the method returns -1.
                    Trace.Assert(false);
                    break;
            }

            return rv;
        }

        /// <summary>
        /// Dispose of objects.
        /// </summary>
        public static void Dispose()
        {
            // The field is set to null after disposal, so a second call does nothing, and Show
            // returns false until Create builds a new menu.
            if (m_PopupMenu != null)
            {
                m_PopupMenu.Dispose();
                m_PopupMenu = null;
            }
        }

        /// <summary>
        /// Shows the Popup menu at the specified location provided the menu is not
        /// null. If there is no menu, the function returns false.
        /// </summary>
        /// <param name="parent">the Parent control of this menu</param>
        /// <param name="x">the X Location of the menu</param>
        /// <param name="y">the Y Location of the menu</param>
        /// <returns>true if the menu was successfully displayed else return false</returns>
        public static bool Show(Control parent, int x, int y)
        {
            // True before the first Create, after Dispose, or after Create failed on its very
            // first call.
            if (m_PopupMenu == null)
            {	// No menu
                return false;
            }

            // The same x and y set the control's Location and are passed to TrackPopupMenu, which
            // displays the menu relative to parent.
            m_PopupMenu.Location = new Point(x, y);
            m_PopupMenu.TrackPopupMenu(parent, x, y);
            return true;
        }


        /// <summary>
        /// The one menu shared by every caller; each successful Create replaces it, so only the
        /// most recently built menu can be shown.
        /// </summary>
        private static MenuControls.FlatPopupMenu m_PopupMenu = null; // My popup menu

        /// <summary>
        /// Create a popup menu.  Choices indicated by the passed string array.
        /// It's up to the caller to decode the output.
        /// </summary>
        /// <param name="sender">the control on which this menu is to be shown</param>
        /// <param name="astrMenuItems">array of strings to be used as menu items</param>
        /// <returns>true if the menu was successfully created else false </returns>
        public static bool Create(Object sender, ArrayList astrMenuItems)
        {
            // Checked before the old menu is disposed, so a failed call leaves the previous menu
            // intact and still showable.
            if (MenuItemClickHandler == null)
            {
                Trace.Assert(false);
                return false;
            }

            if (m_PopupMenu != null)
            {
                // Releasing the previous menu before replacing the reference keeps at most one
                // FlatPopupMenu alive at a time.
                m_PopupMenu.Dispose(); // get rid of last menu
                m_PopupMenu = null;
            }

            m_PopupMenu = new FlatPopupMenu();

            // initialize the context menu properties ...
            m_PopupMenu.BackGradientColor = new GradientColor(Color.FromArgb(73, 88, 108), Color.FromArgb(180, 195, 215), LinearGradientMode.Vertical);
            // With border drawing and hover background drawing turned off below, the FlatPopupMenu
            // decides whether these border and hover colors are ever painted.
            m_PopupMenu.BorderColor = Color.FromArgb(126, 167, 224);
            m_PopupMenu.TextColor = Color.Black;
            m_PopupMenu.HoverBackGradientColor = new GradientColor(Color.FromArgb(147, 176, 216));
            m_PopupMenu.HoverTextColor = Color.White;
            m_PopupMenu.HoverBorderColor = Color.Red;
            m_PopupMenu.EnableBorderDrawing = false;
            m_PopupMenu.EnableHoverBackDrawing = false;

            // The index counts every entry, separators included. With the list ["separator",
            // "Zoom"], "Zoom" gets index 1 and is not checked; only a non-separator first entry is
            // checked.
            int index = 0;
            // Each element is cast to string, so a non-string element throws InvalidCastException,
            // and a null element throws NullReferenceException at the Equals call.
            foreach (string item in astrMenuItems)
            {

                // Uses an ordinal, case-insensitive compare, so "Separator" and "SEPARATOR" also
                // become separators instead of items.
                if (item.Equals("separator", StringComparison.OrdinalIgnoreCase))
                {
                    m_PopupMenu.MenuItems.AddSeparator();
                }
                else
                {
                    FlatMenuItem menuItem = new FlatMenuItem();
                    // Storing the chart on each item lets one shared click handler tell which
                    // chart was clicked, for example by passing the item's Sender to GetPeObject.
                    menuItem.Sender = sender; // This is used to get Pe
                    menuItem.Text = item;

                    if (index == 0)
                    {	// Check the first item.
                        menuItem.Checked = true;
                    }

                    // The handler is attached before the item is added, so every item already has
                    // its Click wiring when the menu can first be shown.
                    AssociateHandlerWithItem_I(menuItem);
                    m_PopupMenu.MenuItems.Add(menuItem);
                }

                index++;
            }

            // Also returns true for an empty list, which yields a menu with no items that Show
            // will still display.
            return true;
        }


        /// <summary>
        /// Associate a delegator with a menu item's Click Event
        /// </summary>
        /// <param name="menuItem">Menu Item to associate with the delegator</param>
        private static void AssociateHandlerWithItem_I(FlatMenuItem menuItem)
        {
            // Create has already required a handler, so this check matters only if the method is
            // reached some other way.
            if (MenuItemClickHandler != null)
            {
                // Each item gets a new EventHandler wrapping the delegate held at this moment, so
                // changing MenuItemClickHandler later does not affect items already built.
                menuItem.Click += new EventHandler(MenuItemClickHandler);
            }
        }
 
        /// <summary>
        /// Singleton support.
        /// </summary>
        private static object syncRoot = new Object();
	}
}
