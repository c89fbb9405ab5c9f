/*
 * A NumericUpDown with the same Fixed3D-only border, border properties and hover/focus state
 * handling as the flat text box, but it hooks different window messages. The custom frame is drawn
 * after the base handles WM_NCPAINT rather than WM_PAINT. Hover is driven from raw messages: each
 * WM_MOUSEMOVE asks DrawingUtils.RequestMouseLeaveMessage for a leave notification and calls
 * OnMouseEnter, and MOUSELEAVE calls OnMouseLeave, so both reach the same drawState updates that
 * focus changes use.
 */
using System;
using Garvibex.General;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using System.Security.Permissions;

namespace Garvibex.Controls
{
    [ToolboxBitmap(typeof(AuFlatUpDownEdit))]
    public class AuFlatUpDownEdit : NumericUpDown
    {
        Color m_BorderColor;
        Color m_HotTrackColor;
        AnchorStyles m_Edges;
        DrawState drawState = DrawState.Normal;
        bool m_HotTrack = true;

        public AuFlatUpDownEdit()
        {
            BorderStyle = BorderStyle.Fixed3D;
            m_BorderColor = SystemColors.ControlDark;
            m_HotTrackColor = SystemColors.ControlDark;
        }

        /// <summary>
        /// Only defers to the base; the frame is drawn from WndProc, not from this override.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            drawState = DrawState.Hot;
            Invalidate();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            // Focus keeps the Hot state when the pointer leaves, matching the text box behaviour.
            if (!ContainsFocus)
            {
                drawState = DrawState.Normal;
                Invalidate();
            }
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            drawState = DrawState.Hot;
            Invalidate();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            drawState = DrawState.Normal;
            Invalidate();
        }


        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // The flag delays the custom drawing until after base.WndProc, so the native
            // non-client paint cannot overwrite the frame.
            bool forcingPaint = false;
            switch (m.Msg)
            {
                case (int)WindowMessage.WM_NCPAINT:
                    forcingPaint = true;
                    break;
                // This fires on every mouse move, not just on entry, so each move re-requests the
                // leave notification, sets Hot and invalidates again.
                case (int)WindowMessage.WM_MOUSEMOVE:
                    DrawingUtils.RequestMouseLeaveMessage(m.HWnd);
                    this.OnMouseEnter(new EventArgs());
                    break;
                case (int)WindowMessage.MOUSELEAVE:
                    this.OnMouseLeave(new EventArgs());
                    break;
            }

            // Every message, including the three inspected above, still reaches the base handler.
            base.WndProc(ref m);

            if (forcingPaint)
            {
                ForcePaint(ref m);
            }

        }

        public new BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                if (value != BorderStyle.Fixed3D)
                    throw new ArgumentException("BorderStyle can only be Fixed3D for this class", "BorderStyle");
                else
                    base.BorderStyle = value;
            }
        }

        [Category("Border")]
        public bool HotTrack
        {
            set
            {
                m_HotTrack = value;
                Invalidate();
            }
            get { return m_HotTrack; }
        }

        [Category("Border")]
        public Color BorderColor
        {
            set
            {
                m_BorderColor = value;
                Invalidate();
            }
            get { return m_BorderColor; }
        }

        [Category("Border")]
        public Color HotTrackBorderColor
        {
            set
            {
                m_HotTrackColor = value;
                Invalidate();
            }
            get { return m_HotTrackColor; }
        }

        [Category("Border")]
        public AnchorStyles Edges
        {
            set
            {
                m_Edges = value;
                Invalidate();
            }
            get { return m_Edges; }
        }


        /// <summary>
        /// Shadowed so the property shows in the designer under Appearance and so a change
        /// invalidates, since the frame drawing reads BackColor.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        public new Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; Invalidate(); }
        }

        #region Drawing Methods
        private void DrawTextBox(DrawState aDrawState)
        {
            // As in the text box, the first colour is the parent's background, or the control's
            // own BackColor when it has no parent.
            Color borderColor = (Parent != null) ? Parent.BackColor : this.BackColor;
            DrawingUtils.DrawTextBox(Handle, borderColor, BackColor, m_BorderColor, m_HotTrackColor, m_HotTrack, m_Edges, Font, Text, aDrawState);
        }

        private void ForcePaint(ref Message m)
        {
            // Draws with Disabled whenever the control is disabled, whatever drawState holds.
            DrawTextBox(Enabled ? drawState : DrawState.Disabled);
        }

        #endregion

    }



}
