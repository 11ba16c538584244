/*
 * Holds one list entry's display text, font settings, colour, tooltip headline, text and integer
 * values and image index. The four constructors fill the same eleven fields and differ only in
 * which values the caller supplies. Each property reads or writes one field with no checks.
 * ToString returns the display text, so a control that shows objects by their string form lists
 * the item by that text.
 */
using System.Drawing;

/// <summary>
/// List item with display text, font settings, values and an image index.
/// </summary>
public class SnapInBoxItem
{
    /// <summary>
    /// Defaults are empty strings, the Tahoma font, 0 for the three style flags, and -1 for both
    /// the integer value and the image index.
    /// </summary>
    public SnapInBoxItem() {
        // FromArgb(0) packs alpha 0 with red, green and blue 0, so the default colour is fully
        // transparent black rather than opaque black.
        m_color = Color.FromArgb(0);
        m_DisplayText = "";
        m_Fontface = "Tahoma";
        m_ToolTipHeadline = "";
        m_TextValue = "";
        m_additionalInfoText = "";
        m_Bold = 0;
        m_Italic = 0;
        m_Underline = 0;
        m_IntValue = -1;
        m_iImage = -1;
    }

    public SnapInBoxItem(string ItemText) {
        m_color = Color.FromArgb(0);
        m_DisplayText = ItemText;
        m_Fontface = "Tahoma";
        m_ToolTipHeadline = "";
        m_TextValue = "";
        m_additionalInfoText = "";
        m_Bold = 0;
        m_Italic = 0;
        m_Underline = 0;
        m_IntValue = -1;
        m_iImage = -1;
    }

    /// <summary>
    /// Same defaults as the text-only constructor, except that the image index comes from the
    /// caller instead of staying -1.
    /// </summary>
    public SnapInBoxItem(string ItemText, int ImageIndex) {
        m_color = Color.FromArgb(0);
        m_DisplayText = ItemText;
        m_Fontface = "Tahoma";
        m_ToolTipHeadline = "";
        m_TextValue = "";
        m_additionalInfoText = "";
        m_Bold = 0;
        m_Italic = 0;
        m_Underline = 0;
        m_IntValue = -1;
        m_iImage = ImageIndex;
    }

    /// <summary>
    /// Only this constructor takes font, style, colour, values and tooltip from the caller. The
    /// additional info text still starts empty, and null strings are stored as given.
    /// </summary>
    public SnapInBoxItem(string DisplayText, string Fontface, int Bold, int Italic, int Underline, Color color, string ValueText, int IntValue, int ImageIndex, string ToolTipHeadline) {
        m_color = color;
        m_DisplayText = DisplayText;
        m_Fontface = Fontface;
        m_ToolTipHeadline = ToolTipHeadline;
        m_TextValue = ValueText;
        m_additionalInfoText = "";
        m_Bold = Bold;
        m_Italic = Italic;
        m_Underline = Underline;
        m_IntValue = IntValue;
        m_iImage = ImageIndex;
    }

    public string AdditionalInfoText {
        get {
            return m_additionalInfoText;
        }
        set {
            m_additionalInfoText = value;
        }
    }

    public string DisplayText {
        get {
            return m_DisplayText;
        }
        set {
            m_DisplayText = value;
        }
    }

    public int ImageIndex {
        get {
            return m_iImage;
        }
        set {
            m_iImage = value;
        }
    }

    public Color FontColor {
        get {
            return m_color;
        }
        set {
            m_color = value;
        }
    }

    public string FontFace {
        get {
            return m_Fontface;
        }
        set {
            m_Fontface = value;
        }
    }

    public string ToolTipHeadline {
        get {
            return m_ToolTipHeadline;
        }
        set {
            m_ToolTipHeadline = value;
        }
    }

    public string TextValue {
        get {
            return m_TextValue;
        }
        set {
            m_TextValue = value;
        }
    }

    public int IntegerValue {
        get {
            return m_IntValue;
        }
        set {
            m_IntValue = value;
        }
    }

    /// <summary>
    /// Bold, Italic and Underline are ints with no range check. The first three constructors set
    /// them to 0.
    /// </summary>
    public int Bold {
        get {
            return m_Bold;
        }
        set {
            m_Bold = value;
        }
    }

    public int Italic {
        get {
            return m_Italic;
        }
        set {
            m_Italic = value;
        }
    }

    public int Underline {
        get {
            return m_Underline;
        }
        set {
            m_Underline = value;
        }
    }

    private Color m_color;
    private string m_DisplayText;
    private string m_Fontface;
    private string m_ToolTipHeadline;
    private string m_TextValue;
    private string m_additionalInfoText;
    private int m_Bold;
    private int m_Italic;
    private int m_Underline;
    private int m_IntValue;
    private int m_iImage;

    /// <summary>
    /// Only the display text is returned; font, colour and values play no part in the string form.
    /// </summary>
    public override string ToString() {
        return m_DisplayText;
    }
}
