/*
 * Paints tool strip buttons, and the strip itself when FillBackGround is set, with vertical
 * gradients on top of the default rendering. Each brush is made once, on the first paint that
 * needs it, and then reused. The other overrides only pass through to the base renderer.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster;

internal class SpecialToolStripRenderer : ToolStripRenderer
{
	private Brush backgroundBrush;

	private Brush button_backgroundBrush;

	private Brush button_click_backgroundBrush;

	private bool m_background_flag;

	public bool FillBackGround
	{
		get
		{
			return m_background_flag;
		}
		set
		{
			m_background_flag = value;
		}
	}

	public SpecialToolStripRenderer()
	{
		m_background_flag = false;
	}

	protected override void Initialize(ToolStrip ts)
	{
		base.Initialize(ts);
	}

	protected override void InitializeItem(ToolStripItem item)
	{
		base.InitializeItem(item);
	}

	protected override void OnRenderItemBackground(ToolStripItemRenderEventArgs e)
	{
		base.OnRenderItemBackground(e);
	}

	protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
	{
		base.OnRenderButtonBackground(e);
		// The gradient spans the strip's client rectangle as it was at the first paint; later
		// resizes don't rebuild the brush.
		if (button_backgroundBrush == null)
		{
			button_backgroundBrush = new LinearGradientBrush(e.ToolStrip.ClientRectangle, SystemColors.Control, SystemColors.ControlLightLight, 90f, true);
		}
		if (button_click_backgroundBrush == null)
		{
			button_click_backgroundBrush = new LinearGradientBrush(e.ToolStrip.ClientRectangle, Color.Wheat, SystemColors.ControlLightLight, 90f, true);
		}
		// Pressed takes precedence over selected, and a button that is neither keeps only the base
		// rendering.
		if (e.Item.Pressed)
		{
			e.Graphics.FillRectangle(button_click_backgroundBrush, 0, 0, e.Item.Width, e.Item.Height);
		}
		else if (e.Item.Selected)
		{
			e.Graphics.FillRectangle(button_backgroundBrush, 0, 0, e.Item.Width, e.Item.Height);
		}
	}

	protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
	{
		base.OnRenderToolStripBackground(e);
		if (backgroundBrush == null)
		{
			backgroundBrush = new LinearGradientBrush(e.ToolStrip.ClientRectangle, SystemColors.ControlLightLight, SystemColors.ControlLight, 90f, true);
		}
		// The default background is drawn above either way; this flag only adds the gradient over
		// the affected bounds.
		if (m_background_flag)
		{
			e.Graphics.FillRectangle(backgroundBrush, e.AffectedBounds);
		}
	}
}
