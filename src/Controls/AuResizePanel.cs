using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;


namespace Garvibex.Controls
{
	public class CControlInfo
	{
		public AnchorStyles Anchor;
        /// <summary>
        /// Gaps from the control's edges to its column's left and right boundaries, measured when
        /// column resizing is switched on.
        /// </summary>
        public int LeftSpace;
        public int RightSpace;
				
		public CControlInfo()
		{}
	}
	
	[ProvideProperty( "Column", typeof(Control) ), ToolboxBitmap(typeof(AuResizePanel))]
	public class AuResizePanel : Panel, IExtenderProvider 
	{
		ArrayList ControlInfo;
		Hashtable columns;
		int columnCount = 1;
		/// <summary>
		/// While true, OnResize leaves child positions alone; it becomes false only through
		/// ColumnResize.
		/// </summary>
		bool NotInit = true;
		
		/// <summary>
		/// Create instance of class.
		/// </summary>
		public AuResizePanel() : base()
		{			
			ControlInfo = new ArrayList();
			NotInit = true;		
			columns = new Hashtable();
			this.ControlAdded += new ControlEventHandler(this.AddChild);
            this.ControlRemoved += new ControlEventHandler(this.RemoveChild);
		}
	
		/// <summary>
		/// Repaint client area.
		/// </summary>
		/// <param name="pe"> </param>
		protected override void OnPaint( PaintEventArgs pe )
		{
			base.OnPaint( pe );
		}
				
		/// <summary>
		/// Resize columns, if ColumnResize property is true.
		/// </summary>
		/// <param name="e"> </param>
		protected override void OnResize( EventArgs e )
		{			
			base.OnResize(e);
			
			if( NotInit ) return;
			if( columnCount < 2 ) return;
			
			// resize columns
			int partSize = this.Width / columnCount;
			
			for( int i = 0; i < this.Controls.Count; ++i )
			{
				Control ctrl = this.Controls[i];
				int columnNum = GetColumnNum( ctrl );						
				
				if( columnNum >= 0 )
				{
					// Assumes Controls and ControlInfo share the same indexes; adding or removing a
					// child measures the gaps afresh, but reordering children after Init breaks it.
					CControlInfo info = (CControlInfo)ControlInfo[i];
					if( ( info.Anchor & AnchorStyles.Left ) != 0 &&	( info.Anchor & AnchorStyles.Right ) != 0 )
					{
						ctrl.Left = info.LeftSpace + partSize * columnNum;
						// Anchored to both sides, the control is stretched so its original left
						// and right gaps inside the column are kept.
						ctrl.Width = partSize * (columnNum + 1) - info.RightSpace - ctrl.Left;
					}
					else if( ( info.Anchor & AnchorStyles.Left ) != 0 )
					
						ctrl.Left = info.LeftSpace + partSize * columnNum;
					

					else if( ( info.Anchor & AnchorStyles.Right ) != 0 )
					
						ctrl.Left = partSize * (columnNum + 1) - info.RightSpace - ctrl.Width;
					
				}
			}
		}

		private int GetColumnNum( Control control )
		// Get column number from control extended properties
		{
			try
			{
				// A null or non-numeric column gives -1, which excludes the control from column
				// layout.
				return Convert.ToInt32( this.GetColumn( control ) );
			}
			catch
			{
				return -1;
			}
		}
		
		private void Init()
		{			
			int step = this.Width / columnCount;
			for( int i = 0; i < this.Controls.Count; ++i )
			{
				Control c = this.Controls[i];
				
				int column = GetColumnNum( c );
				
				CControlInfo cinfo = new CControlInfo();
				cinfo.Anchor = c.Anchor;
				// Stores gaps relative to the current column width, so later resizes keep each
				// control's offset inside its column.
				cinfo.LeftSpace = c.Left - step * column;
				cinfo.RightSpace = step * (column + 1) - c.Left - c.Width;
				
				ControlInfo.Add( cinfo );
			}
			
			NotInit = false;
		}

		/// <summary>
		/// Columns count.
		/// </summary>
		public int ColumnCount
		{
			get { return columnCount; }
			set
			{
				// Clamped to 1 to 10; existing column assignments are not revalidated against a
				// smaller count.
				columnCount = value;
				if( columnCount <= 0 )
					columnCount = 1;
				
				if( columnCount > 10 )
					columnCount = 10;
			}
		}
		
		/// <summary>
		/// Turn resize of columns when control is resized.
		/// </summary>
		[Browsable(false)]
		public bool ColumnResize
		{
			get { return !NotInit; }
			set
			{
				// Clears the stored gaps before any rebuild, so switching on again measures the
				// current layout afresh.
				ControlInfo.Clear();
				NotInit = !value;
				
				if( value ) this.Init();
			}
		}
		
		#region IExtenderProvider Members

		bool IExtenderProvider.CanExtend(object target)
		{			
			if( target is Control && !(target is AuResizePanel) && ((Control)target).Parent == this ) 
				return true;
			else 
				return false;
		}

		#endregion
		
		[DefaultValue("0")]
		public string GetColumn( Control control )
		{
			if( columns.Contains( control ) ) return (string)columns[control];
			else return null;
		}
		
		public void SetColumn( Control control, string value )
		{
			// Only direct children of this panel are accepted; other controls are ignored.
			if( control == null || control.Parent != this ) return;
			
			if( value == null || value.Length == 0 ) value = "0";
			
			int column = 0;
			try
			{
				column = Convert.ToInt32( value ); // property validation
				if( column >= columnCount ) column = columnCount - 1;
				// Negative numbers become -1, meaning the control does not belong to any column.
				if( column < 0 ) column = -1; // property value WAS correct but column no. was wrong
				
				columns[control] = column.ToString();
				
			}
			catch
			{
				MessageBox.Show( "Invalid property value" );
			}
			
		}
		
		private void AddChild( object sender, ControlEventArgs e)
		// Add child control to hashtable
		{                        
            // Every new child starts in column 0.
            columns[e.Control] = "0";
            if( !NotInit ) ColumnResize = true;
		}
		
		private void RemoveChild( object sender, ControlEventArgs e )
		// Remove child control from hashtable
		{
            columns.Remove( e.Control );
            if( !NotInit ) ColumnResize = true;
		}

	}
}
