/*
 * A text box that lets the native control paint and then draws a custom frame over it, with
 * colours chosen by the current hover/focus state. The mouse and focus overrides update the shared
 * drawState field and call Invalidate. WndProc then draws using that state after the base WM_PAINT
 * handling, or uses Disabled when the control is disabled. Each border property stores its value
 * and invalidates so the next paint reflects it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;

using Garvibex.General;

namespace Garvibex.Controls
{
    public class AuFlatTextBox : TextBox
    {
        Color m_BorderColor;
        Color m_HotTrackColor;
        AnchorStyles m_Edges;
        /// <summary>
        /// Hot while the pointer is over the control or it has focus, Normal otherwise; Disabled is
        /// never stored here but substituted at paint time.
        /// </summary>
        DrawState drawState = DrawState.Normal;
        bool m_HotTrack = true;

        public AuFlatTextBox()
        {
            BorderStyle = BorderStyle.Fixed3D;
            m_BorderColor = SystemColors.ControlDark;
            m_HotTrackColor = SystemColors.ControlDark;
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
            // A focused box keeps its Hot look when the pointer leaves; only losing focus resets
            // it to Normal whatever the pointer's position.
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
            switch (m.Msg)
            {
                case (int)WindowMessage.WM_PAINT:
                    // The base paint runs first so the custom frame is drawn on top of the native
                    // output instead of being painted over by it.
                    base.WndProc(ref m);
                    DrawTextBox(Enabled ? drawState : DrawState.Disabled);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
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
                // Any value other than Fixed3D throws ArgumentException, so the constructor's
                // assignment through this setter is the only style the control ever has.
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


        #region Drawing Methods
        private void DrawTextBox(DrawState aDrawState)
        {
            // Despite its name, this colour is the parent's background, falling back to the
            // control's own BackColor when there is no parent yet; it is passed alongside the
            // border and hot-track colours, the edges, font, text and state.
            Color borderColor = (Parent != null) ? Parent.BackColor : BackColor;
            DrawingUtils.DrawTextBox(Handle,borderColor,BackColor,m_BorderColor,m_HotTrackColor,m_HotTrack, m_Edges,Font,Text,aDrawState);
        }
        #endregion


    }


    
}
