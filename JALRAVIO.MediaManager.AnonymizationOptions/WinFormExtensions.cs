/*
 * Extension helpers for WinForms: running a delegate on a control's UI thread and applying a dark
 * skin to a form. UpdateSkin acts only when the static SkinName matches the skin name, ignoring
 * case. It then walks every nested control, recolouring it and attaching paint or owner-draw
 * handlers by control kind. Handlers are added on each call, so skinning the same form twice
 * attaches them twice.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
	public static class WinFormExtensions
	{
		/// <summary>
		/// From another thread this blocks until the delegate has run, because EndInvoke waits on
		/// BeginInvoke's result. On the UI thread it calls the delegate directly, since waiting on
		/// its own message loop would never return.
		/// </summary>
		public static void RunOnUIThread( this Control control, MethodInvoker code )
		{
			if( control.InvokeRequired )
			{
				control.EndInvoke( control.BeginInvoke( code ) );
			}
			else
			{
				code();
			}
		}

		public static string SkinName { get; set; }

		/// <summary>
		/// A null SkinName compares unequal, so the default look is kept.
		/// </summary>
		public static bool IsSolvimexDalrilio()
        {
			return string.Compare( SkinName, "solvimex", true ) == 0;
        }

		/// <summary>
		/// Shared skin colours: fill for backgrounds and drawn text boxes, normal text, and the
		/// text of disabled controls.
		/// </summary>
		static Color backgroundColor = Color.FromArgb( 68, 68, 68 );
		static Color foreColor = Color.FromArgb( 214, 214, 214 );
		static Color disabledTextColor = Color.FromArgb( 111, 111, 111 );

		public static void UpdateSkin( this Form form )
		{
			if( IsSolvimexDalrilio() )
			{
				form.RunOnUIThread( () =>
				{
					SetJapaneseSkin( form );
				} );
			}
		}

		/// <summary>
		/// Centres the text in the rectangle, fills only the text's own box with the background and
		/// draws it in the disabled colour. A 75x23 area with 30x13 text gives x = (75-30)/2 = 22
		/// and y = (23-13)/2 = 5.
		/// </summary>
		static void DrawText( Graphics graphics, string text, Font font, Rectangle clientRc )
		{
			Size textSize = TextRenderer.MeasureText( graphics, text, font );

			int x = clientRc.X + ( clientRc.Width - textSize.Width ) / 2,
					y = clientRc.Y + ( clientRc.Height - textSize.Height ) / 2;
			Rectangle textRect = new Rectangle( x, y, textSize.Width, textSize.Height );

			using( Brush textBackgroundBrush = new SolidBrush( backgroundColor ) )
				graphics.FillRectangle( textBackgroundBrush, textRect );

			TextFormatFlags textFormat =
					TextFormatFlags.HorizontalCenter |
					TextFormatFlags.NoClipping |
					TextFormatFlags.SingleLine |
					TextFormatFlags.VerticalCenter;
			TextRenderer.DrawText( graphics, text, font, textRect, disabledTextColor, textFormat );
		}

		/// <summary>
		/// Switches to flat style and, whenever the button is disabled, paints over its text with
		/// the centred disabled-colour text after normal painting.
		/// </summary>
		static void ProcessButton( Button it )
		{
			it.FlatStyle = FlatStyle.Flat;
			it.Paint += ( object obj, PaintEventArgs args ) =>
			{
				if( !it.Enabled )
					DrawText( args.Graphics, it.Text, it.Font, it.ClientRectangle );
			};
		}

		/// <summary>
		/// Owner-draws each tab header. The union of all tab rectangles gives the header strip, and
		/// the area to its right is filled with the background too. Tabs spanning 0 to 150 in a
		/// 400-wide control fill a 250-wide strip starting at 150.
		/// </summary>
		static void ProcessTab( TabControl it )
		{
			it.DrawMode = TabDrawMode.OwnerDrawFixed;
			it.DrawItem += ( object sender, DrawItemEventArgs e ) =>
			{
				Rectangle tabsRect = new Rectangle( 0, 0, 0, 0 );
				for( int i = 0; i < it.TabCount; i++ )
				{
					tabsRect = Rectangle.Union( tabsRect, it.GetTabRect( i ) );
				}
				Rectangle backgroundRect = new Rectangle( tabsRect.Right, tabsRect.Top, it.Bounds.Width - tabsRect.Width, tabsRect.Height );

				using( SolidBrush backgroundBrush = new SolidBrush( backgroundColor ) )
				{
					e.Graphics.FillRectangle( backgroundBrush, e.Bounds );
					e.Graphics.FillRectangle( backgroundBrush, backgroundRect );
				}
				using( StringFormat stringFormat = new StringFormat() )
				{
					stringFormat.Alignment = StringAlignment.Center;
					TabPage tabPage = it.TabPages[e.Index];
					using( SolidBrush textBrush = new SolidBrush( foreColor ) )
						e.Graphics.DrawString( tabPage.Text, it.Font, textBrush, e.Bounds, stringFormat );
				}
			};
			it.BackColor = backgroundColor;
		}

		/// <summary>
		/// Only Details view is skinned. Rows and cells keep default drawing, while headers get a
		/// background, a border one pixel shorter than the header, and text aligned by TextAlign,
		/// left when it is neither Center nor Right.
		/// </summary>
		static void ProcessListView( ListView it )
		{
			if( it.View == View.Details )
			{
				it.OwnerDraw = true;
				it.DrawItem += ( object sender, DrawListViewItemEventArgs e ) =>
				{
					e.DrawDefault = true;
				};
				it.DrawSubItem += ( object sender, DrawListViewSubItemEventArgs e ) =>
				{
					e.DrawDefault = true;
				};
				it.DrawColumnHeader += ( object sender, DrawListViewColumnHeaderEventArgs e ) =>
				{
					Rectangle backgroundRc = new Rectangle( e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height - 1 );
					using( Brush backgroundBrush = new SolidBrush( backgroundColor ) )
						e.Graphics.FillRectangle( backgroundBrush, backgroundRc );
					using( Pen borderPen = new Pen( foreColor ) )
						e.Graphics.DrawRectangle( borderPen, backgroundRc );
					using( var stringFormat = new StringFormat() )
					{
						switch( e.Header.TextAlign )
						{
							case HorizontalAlignment.Center:
								stringFormat.Alignment = StringAlignment.Center;
								break;
							case HorizontalAlignment.Right:
								stringFormat.Alignment = StringAlignment.Far;
								break;
						}
						using( Brush textBrush = new SolidBrush( foreColor ) )
							e.Graphics.DrawString( e.Header.Text, it.Font, textBrush, e.Bounds, stringFormat );
					}
				};
				it.BackColor = backgroundColor;
			}
		}

		/// <summary>
		/// Same disabled-text overpaint as buttons, applied after the label's normal painting.
		/// </summary>
		static void ProcessLabel( Control it )
        {
			it.Paint += ( object obj, PaintEventArgs args ) =>
			{
				if( !it.Enabled )
					DrawText( args.Graphics, it.Text, it.Font, it.ClientRectangle );
			};
		}

		/// <summary>
		/// Colours the form, then treats each descendant by kind: buttons, tabs, list views and
		/// labels get their handlers, other controls get the background colour, and all of them get
		/// the foreground colour.
		/// </summary>
		static void SetJapaneseSkin( Form f )
		{
			f.BackColor = backgroundColor;
			f.ForeColor = foreColor;
			foreach( var ctrl in GetAllControls( f.Controls ) )
			{
				// Remove Button & ListView panel coloration
				if( ctrl is Button )
				{
					ProcessButton( ctrl as Button );
				}
				else if( ctrl is TabControl )
				{
					ProcessTab( ctrl as TabControl );
				}
				else if( ctrl is ListView )
				{
					ProcessListView( ctrl as ListView );
				}
				else if( ctrl is Label )
                {
					ProcessLabel( ctrl as Label );
                }
				else
				{
					ctrl.BackColor = backgroundColor;
				}
				ctrl.ForeColor = foreColor;
			}
		}

		/// <summary>
		/// Depth-first and pre-order: each control comes before its own children in the returned
		/// list.
		/// </summary>
		static List<Control> GetAllControls( System.Collections.IList ctrls )
		{
			List<Control> results = new List<Control>();
			foreach( Control ctrl in ctrls )
			{
				results.Add( ctrl );
				List<Control> children = GetAllControls( ctrl.Controls );
				results.AddRange( children );
			}
			return results;
		}

	}
}
