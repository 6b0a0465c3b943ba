/*
 * Extends the timeline cell style with a row height for one timescale tier. The constructor
 * replaces the base defaults through the property setters, giving a 16-pixel, left-aligned,
 * button-face tier with an 8-point font. Clone reuses the base copy, which creates this type
 * through its constructor, and then copies the height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrotor.PM.Controls.Timeline
{
    /// <summary>
    /// 表示时间刻度划分的显示格式。
    /// </summary>
    public class TimescaleTierStyle : TimelineCellStyle, System.ICloneable
    {
        public TimescaleTierStyle()
        {
            this.Align = ContentAlignment.MiddleLeft;
            this.BackColor = SystemBrushes.ButtonFace;
            this.ForeColor = SystemBrushes.ControlText;
            this.Height = 16;
            this.Padding = new Padding(0, 0, 1, 1);
            this.Border3D = Border3DStyle.Flat;
            this.Font = new Font("Arial", 8.0f);
        }

        int height;
        /// <summary>
        /// 获取或设置此梯次的高度
        /// </summary>
        public int Height
        {
            get { return height; }
            set
            {
                if (height != value)
                {
                    height = value;
                }
            }
        }

        /// <summary>
        /// 创建此实例的一个副本。
        /// </summary>
        /// <returns>与当前实例复制的新实例。</returns>
        public override object Clone()
        {
            // The base clone already has this runtime type, so the cast succeeds; height is the
            // one field the base does not copy.
            TimescaleTierStyle cloned = base.Clone() as TimescaleTierStyle;
            cloned.height = this.height;
            return cloned;
        }
    }
}
