/*
 * Hands out the standard Windows Forms wait cursor through one property.
 */
using System.Windows.Forms;

namespace Devart.Common
{
	public static class SqlCursors
	{
		public static Cursor WaitCursor
		{
			get { return Cursors.WaitCursor; }
		}
	}
}
