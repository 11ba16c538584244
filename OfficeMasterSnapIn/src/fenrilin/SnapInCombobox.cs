/*
 * A user control that wraps an owner-drawn drop-down list whose entries are SnapInBoxItem objects,
 * each painted with its own font face, style, colour and optional ImageList picture. In
 * ComboboxEdit mode InitControl lays a borderless TextBox over the list so a value can be typed;
 * typing sets m_modified and raises OnModified, and losing focus writes the text into the slot at
 * MaxEntries - 1 or appends a new item, then selects it. Each selection change copies the chosen
 * item's font, colour and text into that edit box and rebuilds the tooltip from the item and the
 * label. The mode and image list must be set before InitControl, which reads them, and InitControl
 * must run before SetToolTip, which uses the ToolTip it creates.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace fenrilin
{
    public partial class SnapInCombobox : UserControl
    {
        /// <summary>
        /// Read by InitControl to decide whether the edit box is created, and by DrawItem when
        /// painting the closed box.
        /// </summary>
        private SnapInBoxMode m_SnapInboxMode = SnapInBoxMode.ComboboxEdit;

        /// <summary>
        /// DrawItem reads its ImageSize before anything else, so while this is null every item is
        /// painted by the plain-text fallback in DrawItem's catch block.
        /// </summary>
        private ImageList m_ImageList;
        /// <summary>
        /// Created only in ComboboxEdit mode and null otherwise; LimitText, SetToolTip and
        /// OnSelChange check for null before using it.
        /// </summary>
        private TextBox m_inplaceedit;
        private ToolTip m_tooltip;

        /// <summary>
        /// Face given to the edit box once the user types, and to items created from typed text.
        /// </summary>
        private String m_DefaultFont = "MS Sans Serif";
        /// <summary>
        /// Set by SetLabel and used in the tooltip title built by OnSelChange.
        /// </summary>
        private String m_label;

        /// <summary>
        /// 0 or 1; becomes 1 when the user types in the edit box, and is reset by InitControl and
        /// at the end of OnTextKillFocus.
        /// </summary>
        private int m_modified;
        /// <summary>
        /// MaxEntries - 1 is the index at which typed text is stored or expected to appear after it
        /// is appended.
        /// </summary>
        private int m_maxentries;
        private int m_defaultindex;
        /// <summary>
        /// Selected when the edit box is left empty; the ImageIndex of its item plus 1 becomes the
        /// image of items created from typed text.
        /// </summary>
        private int m_emptyindex;

        /// <summary>
        /// Raised while this class itself changes the edit text or selection, so OnTextChange and
        /// OnTextKeyDown do not count those changes as user edits.
        /// </summary>
        private bool m_init;

        private bool m_readonly;
        /// <summary>
        /// Set at the end of InitControl so callers can ask IsAlreadyInitialized before setting up
        /// the control a second time.
        /// </summary>
        private bool m_initialized;
        private bool m_short;

        public void InitControl()
        {
            m_init = true;

            // White pixels of the images become transparent, but only if an image list was already
            // set when this runs.
            if (m_ImageList != null)
                m_ImageList.TransparentColor = Color.White;

            m_tooltip = new ToolTip();
            m_tooltip.AutoPopDelay = 5000;
            m_tooltip.InitialDelay = 1000;
            m_tooltip.ReshowDelay = 1000;
            m_tooltip.ShowAlways = false;

            // The combo box carries an empty tooltip until a selection or a SetToolTip call
            // supplies text.
            m_tooltip.SetToolTip(m_combobox, "");

            if (this.m_SnapInboxMode == SnapInBoxMode.ComboboxEdit)
            {
                m_inplaceedit = new TextBox();
                m_inplaceedit.BorderStyle = BorderStyle.None;

                // Size and Point are value types, so changing the copies here leaves the combo box
                // untouched.
                Size l_size = new Size();
                l_size = m_combobox.Size;
                // The edit box is 40 pixels narrower than the combo box and shifted 20 right and 4
                // down; for a combo box 61 pixels wide it becomes 21 pixels wide at (20, 4).
                l_size.Width = l_size.Width - 40;

                Point l_location = new Point();
                l_location = this.m_combobox.Location;
                l_location.Y = l_location.Y + 4;
                l_location.X = l_location.X + 20;

                m_inplaceedit.Location = l_location;
                m_inplaceedit.Name = "m_inplaceedit";
                m_inplaceedit.Size = l_size;
                m_inplaceedit.Text = "";

                m_inplaceedit.TextChanged += OnTextChange;
                m_inplaceedit.MouseMove += OnTextMouseEvents;
                m_inplaceedit.MouseDown += OnTextMouseEvents;
                m_inplaceedit.MouseHover += OnTextMouseHover;
                m_inplaceedit.MouseUp += OnTextMouseEvents;
                m_inplaceedit.KeyDown += OnTextKeyDown;
                m_inplaceedit.LostFocus += OnTextKillFocus;

                m_inplaceedit.GotFocus += OnTextSetFocus;

                // Focus on the whole user control also selects all edit text; the handler touches
                // m_inplaceedit, which exists only in this mode, so it is attached only here.
                this.GotFocus += OnTextSetFocus;

                // As a child of the combo box, the edit box's location is measured from the combo
                // box's top-left corner.
                this.m_combobox.Controls.Add(m_inplaceedit);

                m_inplaceedit.Show();
            }

            m_init = false;
            m_modified = 0;

            m_initialized = true;
        }

        public bool IsAlreadyInitialized()
        {
            return m_initialized;
        }

        /// <summary>
        /// Raised with the combo box as sender after a selection change, and with the edit box as
        /// sender after typing, so subscribers can tell the two apart.
        /// </summary>
        public event EventHandler OnModified;

        public int Modified()
        {
            return m_modified;
        }

        public void ResetContent()
        {
            m_combobox.Items.Clear();
        }

        public int GetCount()
        {
            return m_combobox.Items.Count;
        }

        /// <summary>
        /// One ToolTip instance serves both the combo box and the edit box, so the Info icon and
        /// the title are shared by both.
        /// </summary>
        public void SetToolTip(String Text, String Headline)
        {
            m_tooltip.ToolTipIcon = ToolTipIcon.Info;
            m_tooltip.ToolTipTitle = Headline;

            m_tooltip.SetToolTip(m_combobox, Text);

            if (m_inplaceedit != null && m_tooltip != null)
                m_tooltip.SetToolTip(m_inplaceedit, Text);
        }

        /// <summary>
        /// An empty Display or Value leaves that field unchanged, while iValue is always written;
        /// the item is then stored back at its index. An out-of-range index throws in GetItem
        /// instead of returning false.
        /// </summary>
        public bool SetValue(int nIndex, String Display, String Value, int iValue)
        {
            SnapInBoxItem Item = GetItem(nIndex);
            if (Item != null)
            {
                if (Display.Length > 0)
                    Item.DisplayText = Display;

                if (Value.Length > 0)
                    Item.TextValue = Value;

                Item.IntegerValue = iValue;

                m_combobox.Items[nIndex] = Item;

                return true;
            }

            return false;
        }

        public void LimitText(int Limit)
        {
            if (m_inplaceedit != null)
                m_inplaceedit.MaxLength = Limit;
        }

        /// <summary>
        /// Scans from the first item and compares the whole DisplayText case-insensitively; "arial"
        /// matches "Arial" but not "Arial Black". Returns the first matching index or -1, and an
        /// entry that is not a SnapInBoxItem makes the loop throw.
        /// </summary>
        public int FindString(int Begin, String StringToFind)
        {
            int i = 0;
            foreach (SnapInBoxItem l_item in m_combobox.Items)
            {
                if (StringToFind.ToLower() == l_item.DisplayText.ToLower())
                    return i;

                i++;
            }

            return -1;
        }

        /// <summary>
        /// Setting SelectedIndex runs OnSelChange at once, which refreshes the edit box and raises
        /// OnModified; OnSelChange clears m_init itself, so the flag stays raised only until then.
        /// </summary>
        public void SetCurSel(int Item)
        {
            m_init = true;
            m_combobox.SelectedIndex = Item;
            m_init = false;
        }

        public int GetCurSel()
        {
            return m_combobox.SelectedIndex;
        }

        public bool Short
        {
            get { return m_short; }
            set { m_short = value; }
        }

        public int MaxEntries
        {
            get { return m_maxentries; }
            set { m_maxentries = value; }
        }

        public int DefaultIndex
        {
            get { return m_defaultindex; }
            set { m_defaultindex = value; }
        }

        public int EmptyIndex
        {
            get { return m_emptyindex; }
            set { m_emptyindex = value; }
        }

        /// <summary>
        /// Replaces any list given through SetImageList; it must run before
        /// AddBitmapToInternalImageList, which adds to whatever list is current.
        /// </summary>
        public void CreateOwnImageList()
        {
            m_ImageList = new ImageList();
        }

        public bool ReadOnly
        {
            get { return m_readonly; }
            set { m_readonly = value; }
        }

        public void AddBitmapToInternalImageList(Bitmap Picture)
        {
            m_ImageList.Images.Add(Picture);
        }

        public void SetLabel(String Label)
        {
            m_label = Label;
        }

        public void SetImageList(ImageList ImageList)
        {
            m_ImageList = ImageList;
        }

        public void SetSnapInBoxMode(SnapInBoxMode Mode)
        {
            m_SnapInboxMode = Mode;
        }

        /// <summary>
        /// Bold, Italic and Underline are compared with 1 in DrawItem and OnSelChange, so only the
        /// value 1 turns a style on; an ImageIndex of -1 means no picture is drawn.
        /// </summary>
        public void AddSnapInBoxItem(String DisplayText, String Fontface, int Bold, int Italic, int Underline, Color color, String ValueText, int IntValue, int ImageIndex, String ToolTipHeadline, String AdditionalInfoText)
        {
            SnapInBoxItem item = new SnapInBoxItem(DisplayText, Fontface, Bold, Italic, Underline, color, ValueText, IntValue, ImageIndex, ToolTipHeadline);
            item.AdditionalInfoText = AdditionalInfoText;

            m_combobox.Items.Add(item);
        }

        /// <summary>
        /// Invalidate marks the combo box for repainting and Update carries it out at once, which
        /// runs DrawItem for the visible entries.
        /// </summary>
        public void UpdateSnapInComboBox()
        {
            m_combobox.Invalidate();
            m_combobox.Update();
        }

        /// <summary>
        /// Runs once per painted entry because the designer sets OwnerDrawFixed. In the open list a
        /// selected entry gets the highlight background, focus rectangle and white text, and the
        /// others get the normal background and their own FontColor. The closed box shows gray text
        /// when disabled, plain coloured text without background in ComboboxEdit mode, and
        /// otherwise the same rules as the open list. Any exception, such as a null image list,
        /// index -1 or an entry that is not a SnapInBoxItem, falls through to the catch block.
        /// </summary>
        private void DrawItem(object sender, DrawItemEventArgs ea)
        {
            SnapInBoxItem Item;

            Rectangle l_rect = ea.Bounds;

            try
            {
                Size l_imagesize = m_ImageList.ImageSize;

                Item = (SnapInBoxItem)m_combobox.Items[ea.Index];

                FontStyle Style = FontStyle.Regular;

                StringFormat formatting = new StringFormat();

                String l_spaceindent = " ";

                if (Item.Bold == 1)
                    Style |= FontStyle.Bold;

                if (Item.Italic == 1)
                    Style |= FontStyle.Italic;

                if (Item.Underline == 1)
                    Style |= FontStyle.Underline;

                formatting.Alignment = StringAlignment.Near;
                formatting.FormatFlags = StringFormatFlags.NoWrap;
                formatting.FormatFlags = StringFormatFlags.NoClip;
                formatting.Trimming = StringTrimming.Character;

                // Item text is always 8.25 points in the item's own face, whatever the control's
                // Font is.
                Font DrawFont = new Font(Item.FontFace, 8.25f, Style, GraphicsUnit.Point);
                ea.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                
                if (m_combobox.DroppedDown)
                {
                    if ((ea.State & DrawItemState.Selected) == DrawItemState.Selected)
                    {
                        ea.DrawBackground();
                        ea.DrawFocusRectangle();

                        if (Item.ImageIndex != -1)
                        {
                            m_ImageList.Draw(ea.Graphics, l_rect.Left, l_rect.Top, Item.ImageIndex);
                            // With an image the text starts one image width further right and 1
                            // pixel lower; with the default 16 by 16 list it is drawn at Left +
                            // 16, Top + 1.
                            ea.Graphics.DrawString(Item.DisplayText + l_spaceindent, DrawFont, new SolidBrush(Color.White), l_rect.Left + l_imagesize.Width, l_rect.Top + 1, formatting);
                        }
                        else
                            ea.Graphics.DrawString(Item.DisplayText + l_spaceindent, DrawFont, new SolidBrush(Color.White), l_rect.Left, l_rect.Top, formatting);
                    }
                    else
                    {
                        ea.DrawBackground();

                        if (Item.ImageIndex != -1)
                        {
                            m_ImageList.Draw(ea.Graphics, l_rect.Left, l_rect.Top, Item.ImageIndex);
                            ea.Graphics.DrawString(Item.DisplayText + l_spaceindent, DrawFont, new SolidBrush(Item.FontColor), l_rect.Left + l_imagesize.Width, l_rect.Top + 1, formatting);
                        }
                        else
                            ea.Graphics.DrawString(Item.DisplayText + l_spaceindent, DrawFont, new SolidBrush(Item.FontColor), l_rect.Left, l_rect.Top, formatting);
                    }
                }
                else
                {
                    // A disabled, closed box paints no background and ignores the item's colour,
                    // drawing its text in gray.
                    if (m_combobox.Enabled == false)
                    {

                        if (Item.ImageIndex != -1)
                        {
                            m_ImageList.Draw(ea.Graphics, l_rect.Left, l_rect.Top, Item.ImageIndex);
                            ea.Graphics.DrawString(Item.DisplayText + l_spaceindent, DrawFont, new SolidBrush(Color.Gray), l_rect.Left + l_imagesize.Width, l_rect.Top + 1, formatting);
                        }
                        else
                            ea.Graphics.DrawString(Item.DisplayText + l_spaceindent, DrawFont, new SolidBrush(Color.Gray), l_rect.Left, l_rect.Top, formatting);

                    }
                    else
                    {
                        // In ComboboxEdit mode the closed box ignores the selection state and
                        // draws no background or focus rectangle.
                        if (m_SnapInboxMode == SnapInBoxMode.ComboboxEdit)
                        {
                            if (Item.ImageIndex != -1)
                            {
                                m_ImageList.Draw(ea.Graphics, l_rect.Left, l_rect.Top, Item.ImageIndex);
                                ea.Graphics.DrawString(Item.DisplayText + l_spaceindent, DrawFont, new SolidBrush(Item.FontColor), l_rect.Left + l_imagesize.Width, l_rect.Top + 1, formatting);
                            }
                            else
                                ea.Graphics.DrawString(Item.DisplayText + l_spaceindent, DrawFont, new SolidBrush(Item.FontColor), l_rect.Left, l_rect.Top, formatting);
                        }
                        else if ((ea.State & DrawItemState.Selected) == DrawItemState.Selected)
                        {
                            ea.DrawBackground();
                            ea.DrawFocusRectangle();

                            if (Item.ImageIndex != -1)
                            {
                                m_ImageList.Draw(ea.Graphics, l_rect.Left, l_rect.Top, Item.ImageIndex);
                                ea.Graphics.DrawString(Item.DisplayText + l_spaceindent, DrawFont, new SolidBrush(Color.White), l_rect.Left + l_imagesize.Width, l_rect.Top + 1, formatting);
                            }
                            else
                                ea.Graphics.DrawString(Item.DisplayText + l_spaceindent, DrawFont, new SolidBrush(Color.White), l_rect.Left, l_rect.Top, formatting);
                        }
                        else
                        {
                            ea.DrawBackground();

                            if (Item.ImageIndex != -1)
                            {
                                m_ImageList.Draw(ea.Graphics, l_rect.Left, l_rect.Top, Item.ImageIndex);
                                ea.Graphics.DrawString(Item.DisplayText + l_spaceindent, DrawFont, new SolidBrush(Item.FontColor), l_rect.Left + l_imagesize.Width, l_rect.Top + 1, formatting);
                            }
                            else
                                ea.Graphics.DrawString(Item.DisplayText + l_spaceindent, DrawFont, new SolidBrush(Item.FontColor), l_rect.Left, l_rect.Top, formatting);
                        }
                    }
                }
            }
            catch
            {
                // The fallback uses the entry's ToString and the font and colour passed in with
                // the event, without images or item styles.
                StringFormat formatting = new StringFormat();
                formatting.Alignment = StringAlignment.Near;
                formatting.FormatFlags = StringFormatFlags.NoWrap;
                formatting.FormatFlags = StringFormatFlags.NoClip;
                formatting.Trimming = StringTrimming.Character;

                // Index -1 occurs when the closed box has no selection; the control's own Text is
                // drawn then.
                if (ea.Index != -1)
                    ea.Graphics.DrawString(m_combobox.Items[ea.Index].ToString(), ea.Font, new SolidBrush(ea.ForeColor), l_rect.Left, l_rect.Top, formatting);
                else
                    ea.Graphics.DrawString(Text, ea.Font, new SolidBrush(ea.ForeColor), l_rect.Left, l_rect.Top, formatting);
            }
        }

        /// <summary>
        /// InitializeComponent builds the combo box and wires DrawItem and OnSelChange; the edit
        /// box and tooltip exist only after the owner calls InitControl.
        /// </summary>
        public SnapInCombobox()
        {
            m_modified = 0;
            m_maxentries = 0;
            m_defaultindex = 0;
            m_emptyindex = 0;

            InitializeComponent();
        }

        public SnapInBoxItem GetItem(int Index)
        {
            // The cast throws if the entry at Index is not a SnapInBoxItem, and the indexer throws
            // for an index outside 0 to Count - 1.
            return (SnapInBoxItem)m_combobox.Items[Index];
        }

        public void SetItem(SnapInBoxItem Item, int Index)
        {
            m_combobox.Items[Index] = Item;
        }

        /// <summary>
        /// Passing null arguments reapplies the current selection's font, edit text and tooltip and
        /// raises OnModified again without changing the selection.
        /// </summary>
        public void UpdateItem()
        {
            //fire off the selection change handler.
            OnSelChange(null, null);
        }

        /// <summary>
        /// Does nothing while the combo box is disabled. Otherwise it builds the item's font style,
        /// copies formatting and text into the edit box, rebuilds the tooltip and raises
        /// OnModified.
        /// </summary>
        private void OnSelChange(object sender, EventArgs e)
        {
            if (m_combobox.Enabled == true)
            {
                SnapInBoxItem item = (SnapInBoxItem)m_combobox.SelectedItem;
                FontStyle l_fontstyle = FontStyle.Regular;

                // SelectedItem is null when no entry is selected, so nothing is updated and
                // OnModified is not raised.
                if (item == null)
                    return;

                if (item.Bold == 1)
                    l_fontstyle = l_fontstyle | FontStyle.Bold;

                if (item.Italic == 1)
                    l_fontstyle = l_fontstyle | FontStyle.Italic;

                if (item.Underline == 1)
                    l_fontstyle = l_fontstyle | FontStyle.Underline;

                if (m_inplaceedit != null)
                {
                    // Without this flag, assigning Text below would run OnTextChange, which would
                    // reset the edit font to the default face and mark the value as modified.
                    m_init = true;

                    m_combobox.ForeColor = item.FontColor;
                    m_inplaceedit.ForeColor = item.FontColor;

                    m_inplaceedit.Font = new Font(item.FontFace, 8.25f, l_fontstyle);
                    m_inplaceedit.Text = item.DisplayText;
                    // Selecting all text and then focusing the box lets the next keystroke replace
                    // the whole entry.
                    m_inplaceedit.SelectAll();
                    m_inplaceedit.Select();
                    m_inplaceedit.Show();
                    m_inplaceedit.Update();

                    m_init = false;
                }

                //Set Tooltip for Combobox Selection.
                if (item.ToolTipHeadline.Length > 0)
                {
                    String l_newline = "";

                    if (item.AdditionalInfoText != "")
                        l_newline = "\r\n" + item.AdditionalInfoText;

                    // With a headline the title is "headline: label" and extra info follows on the
                    // next line; an item "Arial" with headline "Font", label "Face" and no extra
                    // info gives title "Font: Face" and body "Arial".
                    this.SetToolTip(item.DisplayText + l_newline, item.ToolTipHeadline + ": " + m_label);
                }
                else
                {
                    String l_newline = "";

                    if (item.AdditionalInfoText != "")
                        l_newline = "\r\n\r\n" + item.AdditionalInfoText;

                    // Without a headline the title is the label alone, and extra info is separated
                    // from the display text by a blank line.
                    this.SetToolTip(item.DisplayText + l_newline, m_label);
                }

                if (OnModified != null)
                    OnModified(m_combobox, new EventArgs());
            }
        }

        /// <summary>
        /// A user edit drops the selected item's styling, shows the default face, marks the value
        /// modified and raises OnModified; OnModified is invoked here without a null check.
        /// </summary>
        private void OnTextChange(object sender, EventArgs e)
        {
            if (m_init == false)
            {
                m_inplaceedit.Font = new Font(m_DefaultFont, 8.25f, FontStyle.Regular);

                m_modified = 1;

                OnModified(m_inplaceedit, new EventArgs());
            }
        }

        private void OnTextMouseHover(object sender, EventArgs e)
        {
        }

        private void OnTextMouseEvents(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// KeyDown fires for every key, navigation keys included, so any key press in the edit box
        /// marks the value as modified.
        /// </summary>
        private void OnTextKeyDown(object sender, KeyEventArgs e)
        {
            if (m_init == false)
            {
                m_modified = 1;
                OnModified(m_inplaceedit, new EventArgs());
            }
        }

        /// <summary>
        /// Commits typed text when the box was modified and the combo box is enabled. If an item
        /// exists at MaxEntries - 1, its display and value text are overwritten and it is selected;
        /// empty text selects EmptyIndex instead. If that index is out of range the indexer throws
        /// and the catch block appends a new item; with MaxEntries 5 and four items (0 to 3),
        /// Items[4] throws, the typed item is appended at index 4 and selected.
        /// </summary>
        private void OnTextKillFocus(object sender, EventArgs e)
        {
            if (m_modified == 1)
            {
                if (m_combobox.Enabled == true)
                {
                    try
                    {
                        SnapInBoxItem l_item = (SnapInBoxItem)m_combobox.Items[MaxEntries - 1];
                        if (l_item != null)
                        {
                            if (m_inplaceedit.Text.Length > 0)
                            {
                                l_item.DisplayText = m_inplaceedit.Text;
                                l_item.TextValue = m_inplaceedit.Text;

                                SetCurSel(MaxEntries - 1);
                            }
                            else
                            {
                                SetCurSel(EmptyIndex);
                            }
                        }
                        else
                        {
                            //if there is no item allocated in m_ComboBox.
                            //create a new one.

                            if (m_inplaceedit.Text.Length > 0)
                            {
                                // Reading Items[EmptyIndex] throws if that index is out of range;
                                // inside this try block the catch then handles it.
                                int l_imageindex = ((SnapInBoxItem)m_combobox.Items[EmptyIndex]).ImageIndex + 1;

                                AddSnapInBoxItem(m_inplaceedit.Text, m_DefaultFont, 0, 0, 0, Color.Black, m_inplaceedit.Text, 0, l_imageindex, "", "");

                                SetCurSel(MaxEntries - 1);
                            }
                            else
                            {
                                SetCurSel(EmptyIndex);
                            }
                        }
                    }
                    catch
                    {
                        //Not ComboBoxItem....
                        //Create New ComboBoxItem if Text is someone entered....

                        if (m_inplaceedit.Text.Length > 0)
                        {
                            // This line is in the catch block, so an EmptyIndex that is out of
                            // range here is not caught by this method.
                            int l_imageindex = ((SnapInBoxItem)m_combobox.Items[EmptyIndex]).ImageIndex + 1;

                            AddSnapInBoxItem(m_inplaceedit.Text, m_DefaultFont, 0, 0, 0, Color.Black, m_inplaceedit.Text, 0, l_imageindex, "", "");

                            SetCurSel(MaxEntries - 1);
                        }
                        else
                        {
                            SetCurSel(EmptyIndex);
                        }
                    }
                }

                // Cleared whether or not the combo box is enabled, so a disabled box drops the
                // pending edit instead of keeping it.
                m_modified = 0;
            }
        }

        /// <summary>
        /// Focusing the edit box or the control selects all of its text, so typing replaces the
        /// shown value.
        /// </summary>
        private void OnTextSetFocus(object sender, EventArgs e)
        {
            m_inplaceedit.SelectAll();
        }
    }
}
