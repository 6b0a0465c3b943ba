using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls
{
	/// <summary>
	/// Looks of the collapse button of a GCollapsibleSplitter.
	/// </summary>
	public enum VisualStyles
	{
		/// <summary>A flat button with a row of dots between two arrows.</summary>
		Encarta
	}

	/// <summary>
	/// A splitter with a button in its middle that hides ControlToHide and shows it again.
	/// While the control is hidden the splitter cannot be dragged. With UseAnimations the
	/// control slides in and out AnimationStep pixels every AnimationDelay milliseconds.
	/// </summary>
	public class GCollapsibleSplitter : Splitter
	{
		private const int buttonLength = 115;

		#region Fields

		private System.ComponentModel.IContainer components;

		private Control controlToHide;
		private VisualStyles visualStyle;
		private Border3DStyle borderStyle3D;
		private bool expandParentForm;
		private bool useAnimations;
		private int animationDelay;
		private int animationStep;

		private bool hot;
		private Timer animationTimer;
		private bool collapsing;
		/// <summary>
		/// The size (height for a horizontal splitter, width for a vertical one) the control had
		/// before it was hidden.
		/// </summary>
		private int savedSize;

		#endregion

		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			animationTimer = new Timer(components);
			animationTimer.Tick += new EventHandler(animationTimer_Tick);
		}
		#endregion

		public GCollapsibleSplitter() : base()
		{
			InitializeComponent();

			visualStyle = VisualStyles.Encarta;
			borderStyle3D = Border3DStyle.Flat;
			useAnimations = false;
			animationDelay = 20;
			animationStep = 20;

			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// Thick enough for the button's arrows and dots.
		/// </summary>
		protected override Size DefaultSize
		{
			get { return new Size(8, 8); }
		}

		#region Properties

		public int AnimationDelay
		{
			get { return animationDelay; }
			set { animationDelay = value; }
		}

		public int AnimationStep
		{
			get { return animationStep; }
			set { animationStep = value; }
		}

		public bool UseAnimations
		{
			get { return useAnimations; }
			set { useAnimations = value; }
		}

		public Border3DStyle BorderStyle3D
		{
			get { return borderStyle3D; }
			set
			{
				borderStyle3D = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The control hidden by the button, normally the one docked next to the splitter.
		/// </summary>
		public Control ControlToHide
		{
			get { return controlToHide; }
			set { controlToHide = value; }
		}

		/// <summary>
		/// When set, the parent form shrinks by the control's size on collapse and grows back on
		/// expand, instead of the other docked controls taking the room.
		/// </summary>
		public bool ExpandParentForm
		{
			get { return expandParentForm; }
			set { expandParentForm = value; }
		}

		public VisualStyles VisualStyle
		{
			get { return visualStyle; }
			set
			{
				visualStyle = value;
				Invalidate();
			}
		}

		private bool IsHorizontal
		{
			get { return Dock == DockStyle.Top || Dock == DockStyle.Bottom; }
		}

		private bool IsCollapsed
		{
			get { return controlToHide != null && !controlToHide.Visible; }
		}

		#endregion

		#region Collapsing

		private int GetControlSize()
		{
			return IsHorizontal ? controlToHide.Height : controlToHide.Width;
		}

		private void SetControlSize(int size)
		{
			if (IsHorizontal)
				controlToHide.Height = size;
			else
				controlToHide.Width = size;
		}

		private void ResizeParentForm(int delta)
		{
			Form form = FindForm();
			if (!expandParentForm || form == null)
				return;

			if (IsHorizontal)
				form.Height += delta;
			else
				form.Width += delta;
		}

		/// <summary>
		/// Hides a shown control and shows a hidden one.
		/// </summary>
		private void ToggleState()
		{
			if (controlToHide == null || animationTimer.Enabled)
				return;

			if (IsCollapsed)
			{
				ResizeParentForm(savedSize);
				if (useAnimations)
				{
					collapsing = false;
					SetControlSize(0);
					controlToHide.Visible = true;
					StartAnimation();
				}
				else
				{
					controlToHide.Visible = true;
				}
			}
			else
			{
				savedSize = GetControlSize();
				if (useAnimations)
				{
					collapsing = true;
					StartAnimation();
				}
				else
				{
					controlToHide.Visible = false;
					ResizeParentForm(-savedSize);
				}
			}
			Invalidate();
		}

		private void StartAnimation()
		{
			animationTimer.Interval = Math.Max(1, animationDelay);
			animationTimer.Start();
		}

		/// <summary>
		/// Each tick moves the control AnimationStep pixels. A collapsed control gets its size
		/// back while hidden, so it reappears at that size when shown without animation.
		/// </summary>
		private void animationTimer_Tick(object sender, EventArgs e)
		{
			int step = Math.Max(1, animationStep);
			int size = GetControlSize();
			if (collapsing)
			{
				if (size - step > 0)
				{
					SetControlSize(size - step);
					return;
				}
				animationTimer.Stop();
				controlToHide.Visible = false;
				SetControlSize(savedSize);
				ResizeParentForm(-savedSize);
			}
			else
			{
				if (size + step < savedSize)
				{
					SetControlSize(size + step);
					return;
				}
				animationTimer.Stop();
				SetControlSize(savedSize);
			}
			Invalidate();
		}

		#endregion

		#region Mouse

		/// <summary>
		/// The button lies in the middle of the splitter, buttonLength pixels long.
		/// </summary>
		private Rectangle GetButtonRectangle()
		{
			if (IsHorizontal)
				return new Rectangle((Width - buttonLength) / 2, 0, buttonLength, Height);
			return new Rectangle(0, (Height - buttonLength) / 2, Width, buttonLength);
		}

		/// <summary>
		/// A press on the button toggles; elsewhere it starts a drag unless the control is
		/// hidden.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (controlToHide != null && GetButtonRectangle().Contains(e.Location))
			{
				if (e.Button == MouseButtons.Left)
					ToggleState();
				// Mono captures the mouse on every press, and its Splitter ends a drag on the
				// release of a captured press: it would size the control from a drag never begun.
				if (Type.GetType("Mono.Runtime") != null)
					Capture = false;
				return;
			}
			if (!IsCollapsed)
				base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			bool overButton = GetButtonRectangle().Contains(e.Location);
			if (overButton != hot)
			{
				hot = overButton;
				Invalidate();
			}

			if (overButton)
				Cursor = Cursors.Hand;
			else if (IsCollapsed)
				Cursor = Cursors.Default;
			else
				Cursor = IsHorizontal ? Cursors.HSplit : Cursors.VSplit;

			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			hot = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics g = e.Graphics;
			Rectangle r = ClientRectangle;
			g.FillRectangle(SystemBrushes.Control, r);

			Rectangle button = GetButtonRectangle();
			DrawEncartaButton(g, button);

			ControlPaint.DrawBorder3D(g, r, borderStyle3D);
		}

		/// <summary>
		/// An arrow at each end points where the control goes on a click, with dots between.
		/// </summary>
		private void DrawEncartaButton(Graphics g, Rectangle button)
		{
			g.FillRectangle(hot ? SystemBrushes.ControlLight : SystemBrushes.ControlDark, button);

			Brush arrowBrush = hot ? SystemBrushes.ControlDarkDark : SystemBrushes.ControlLightLight;
			bool pointsOut = IsCollapsed;
			if (IsHorizontal)
			{
				int cy = button.Y + button.Height / 2;
				g.FillPolygon(arrowBrush, GetArrow(button.X + 8, cy, pointsOut));
				g.FillPolygon(arrowBrush, GetArrow(button.Right - 9, cy, pointsOut));
				for (int x = button.X + 16; x < button.Right - 16; x += 3)
					g.FillRectangle(arrowBrush, x, cy - 1, 2, 2);
			}
			else
			{
				int cx = button.X + button.Width / 2;
				g.FillPolygon(arrowBrush, GetArrow(cx, button.Y + 8, pointsOut));
				g.FillPolygon(arrowBrush, GetArrow(cx, button.Bottom - 9, pointsOut));
				for (int y = button.Y + 16; y < button.Bottom - 16; y += 3)
					g.FillRectangle(arrowBrush, cx - 1, y, 2, 2);
			}
		}

		/// <summary>
		/// A small triangle centred on (x, y). It points toward the hidden control's side when
		/// pointsOut is false (collapse) and away from it when true (expand).
		/// </summary>
		private Point[] GetArrow(int x, int y, bool pointsOut)
		{
			// The side of the splitter the control is docked on.
			DockStyle side = Dock;
			if (pointsOut)
			{
				switch (side)
				{
					case DockStyle.Top: side = DockStyle.Bottom; break;
					case DockStyle.Bottom: side = DockStyle.Top; break;
					case DockStyle.Left: side = DockStyle.Right; break;
					default: side = DockStyle.Left; break;
				}
			}

			switch (side)
			{
				case DockStyle.Top:
					return new Point[] { new Point(x - 3, y + 2), new Point(x + 4, y + 2), new Point(x, y - 2) };
				case DockStyle.Bottom:
					return new Point[] { new Point(x - 3, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) };
				case DockStyle.Left:
					return new Point[] { new Point(x + 2, y - 3), new Point(x + 2, y + 4), new Point(x - 2, y) };
				default:
					return new Point[] { new Point(x - 2, y - 3), new Point(x - 2, y + 4), new Point(x + 2, y) };
			}
		}

		#endregion
	}
}
