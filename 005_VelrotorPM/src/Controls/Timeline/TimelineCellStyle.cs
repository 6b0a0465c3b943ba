/*
 * Carries the drawing settings for one kind of timeline cell: text alignment, background and text
 * brushes, font, padding and 3D border style. Setters store the value directly, comparing brushes
 * and fonts by reference only. Default builds a fresh, fully set instance on each read, and Clone
 * copies every field into a new instance of the runtime type, duplicating brushes and fonts so the
 * copy holds its own drawing objects.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Velrotor.PM.Controls.Timeline
{
    /// <summary>
    /// Implements a basic style for cells.
    /// </summary>
    public class TimelineCellStyle : System.ICloneable
    {
        ContentAlignment align;

        /// <summary>
        /// 获取或设置文本对齐方式
        /// </summary>
        public ContentAlignment Align
        {
            get { return align; }
            set
            {
                if (align != value)
                {
                    align = value;
                }
            }
        }

        Brush backColor;

        /// <summary>
        /// 获取或设置颜色。
        /// </summary>
        public Brush BackColor
        {
            get { return backColor; }
            set
            {
                if (backColor != value)
                {
                    backColor = value;
                }
            }
        }

        Font font;

        /// <summary>
        /// 获取或设置字体。
        /// </summary>
        public Font Font
        {
            get { return font; }
            set
            {
                if (font != value)
                {
                    font = value;
                }
            }
        }

        Brush foreColor;

        /// <summary>
        /// 获取或设置文本的颜色。
        /// </summary>
        public Brush ForeColor
        {
            get { return foreColor; }
            set { if (foreColor != value) foreColor = value; }
        }

        Padding padding;

        /// <summary>
        /// 获取或设置内边距
        /// </summary>
        public Padding Padding
        {
            get { return padding; }
            set
            {
                if (padding != value)
                {
                    padding = value;
                }
            }
        }

        Border3DStyle border3D;

        /// <summary>
        /// 获取或设置边框样式
        /// </summary>
        public Border3DStyle Border3D
        {
            get { return border3D; }
            set { border3D = value; }
        }

        /// <summary>
        /// 获取默认样式实例。
        /// </summary>
        public static TimelineCellStyle Default
        {
            // Each read creates a new instance with its own SolidBrush and Font, so changing one
            // returned style does not affect the next read.
            get
            {
                TimelineCellStyle style = new TimelineCellStyle();
                style.align = ContentAlignment.MiddleCenter;
                style.backColor = new SolidBrush(Color.White);
                style.font = new Font("Tahoma", 7.9f);
                style.foreColor = SystemBrushes.ControlText;
                style.padding = new Padding(2, 2, 2, 2);
                style.border3D = Border3DStyle.Flat;
                return style;
            }
        }

        /// <summary>
        /// 创建此实例的一个副本。
        /// </summary>
        /// <returns>与当前实例复制的新实例。</returns>
        public virtual object Clone()
        {
            // Created through the runtime type's public parameterless constructor, so a subclass
            // clone comes back as that subclass and can then copy its own extra fields; a type
            // without such a constructor cannot be cloned here.
            TimelineCellStyle cloned = this.GetType().GetConstructor(new System.Type[] { }).Invoke(new object[] { }) as TimelineCellStyle;
            cloned.align = this.align;
            // Null brushes and fonts stay null; others are duplicated with their own Clone.
            cloned.backColor = this.backColor == null ? null : this.backColor.Clone() as Brush;
            cloned.border3D = this.border3D;
            cloned.font = this.font == null ? null : this.font.Clone() as Font;
            cloned.foreColor = this.foreColor == null ? null : this.foreColor.Clone() as Brush;
            cloned.padding = this.padding;
            return cloned;
        }
    }
}
